/*
 * Opening screen: fades in from black, then waits for a click, Space, Return or a countdown before
 * opening. Open runs once; it requests the main menu with a long view transition and schedules
 * music. Update then slides the two doors apart along a curve and fades the welcome text out. The
 * menu destroys itself once the view transition ends.
 */
using UnityEngine;
using System.Collections;

public class GameLaunchMenu : Menu {
	public GameObject doorLeftObject;
	public GameObject doorRightObject;
	public GameObject txtWelcomeObject;
	public AnimationCurve animationCurve;

	private bool isOpening;
	private float timer;
	private Material fontMaterial;

	public float openDuration					= 2;
	public float doorMoveDistance				= 0.75f;
	public float timeToMainMenu					= 4;
	public float autoContinueCountdown			= 1;

	private float fadeInTime					= 2;
	private float fontFadeCountdown				= 1f;
	private float fontFadeDuration				= 1f;

	private Vector3 doorLeftBasePosition;
	private Vector3 doorRightBasePosition;

	protected override void OnOpenMenu() {
		ScreenFader.Instance.FadeInFromColor(Color.black, fadeInTime);
		txtWelcomeObject.SetActive(false);
	}

	protected override void OnCloseMenu() {
		StartCoroutine("DieWhenReady");
	}

	private void Awake() {
		doorLeftBasePosition				= doorLeftObject.transform.position;
		doorRightBasePosition				= doorRightObject.transform.position;
		fontMaterial						= txtWelcomeObject.GetComponent<Renderer>().material;
	}

	/// <summary>
	/// The first yield moves the check to the next frame. GoToMenu closes this menu before the next
	/// menu's OpenMenu asks for its view, so an immediate check would run before that request.
	/// </summary>
	private IEnumerator DieWhenReady() {
		yield return null;
		while (ViewManager.Instance.isTransitioning) {
			yield return null;
		}
		Destroy(gameObject);
	}

	private void Open() {
		if (!isOpening) {
			SoundManager.Instance.PlaySound(ESoundType.Env_GateOpen, Vector3.zero);
			isOpening = true;
			MenuManager.Instance.GoToMenu(EMenuType.Main, timeToMainMenu);
			txtWelcomeObject.SetActive(false);
			Invoke("StartMusic", 1.5f);
		}
	}

	private void StartMusic() {
		SoundManager.Instance.PlaySound(ESoundType.Menu_LogoTheme, Vector3.zero);
	}

	private void Update() {
		if (!isOpening) {
			autoContinueCountdown -= Time.deltaTime;
			// With the default values, the auto-open at 1 s happens before fadeInTime reaches 0.5
			// (at 1.5 s), so the welcome text is only shown if the countdown is set longer in the
			// Inspector.
			if (autoContinueCountdown <= 0) {
				Open();
			}
			if (Input.GetMouseButtonDown(0)) {
				Open();
			}
			if (Input.GetKeyDown(KeyCode.Space)) {
				Open();
			}
			if (Input.GetKeyDown(KeyCode.Return)) {
				Open();
			}
			fadeInTime						-= Time.deltaTime;
			if (fadeInTime <= 0.5f) {
				txtWelcomeObject.SetActive(true);
			}
		} else {
			// Timer is clamped so the doors stop at full travel; for example, at timer 1 of 2 the
			// curve is evaluated at 0.5.
			timer = Mathf.Clamp(timer + Time.deltaTime, 0, openDuration);
			float openPercent = timer / openDuration;
			openPercent = animationCurve.Evaluate(openPercent);

			doorLeftObject.transform.position = doorLeftBasePosition - Vector3.right * openPercent * doorMoveDistance;
			doorRightObject.transform.position = doorRightBasePosition + Vector3.right * openPercent * doorMoveDistance;

			fontFadeCountdown					-= Time.deltaTime;
			if (fontFadeCountdown < 0) {
				fontFadeCountdown				= 0;
			}
			// Alpha falls from 1 to 0 as the countdown goes from fontFadeDuration to 0.
			fontMaterial.SetColor("_Color", new Color(1, 1, 1, fontFadeCountdown / fontFadeDuration));
		}
	}
}
