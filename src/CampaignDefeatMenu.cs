/*
 * Runs the campaign defeat screen. Opening it marks the current campaign scenario complete when a
 * saved profile exists, clears the scenario id on App, and starts a rising banner and a message
 * text that fades and shrinks in. When the text finishes, or on an earlier click, JumpToEnd stops
 * the animations, snaps everything to its final state and shows the two buttons. The menu button
 * fades to black and leaves through the battle state machine. The restart button restarts the
 * battle. After either tap, further taps are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Campaign defeat screen.
/// 
/// Note:
/// I'm intentionally steering away from forcing position/size on X,Y axis via inspector.
/// Named object position values and prefab scale values mean a lot based on desired layout.
/// </summary>
public class CampaignDefeatMenu : Menu {
	#region Vars: Prefab objects
	public GameObject bannerObject;

	public GameObject textObject;
	public TextMesh messageTextMesh;
	#endregion

	public GameObject btnMenu;
	public GameObject btnRestart;

	public AnimationCurve bannerCurve;
	/// <summary>
	/// The banner travels from y -17 up to y 5 in world space. ProcessBanner and JumpToEnd both
	/// read these values, so changing them moves the start and the resting place together.
	/// </summary>
	private Vector3 bannerBeginPosition = new Vector3(0f, -17f, 0f);
	private Vector3 bannerEndPosition = new Vector3(0f, 5f, 0f);
	private float bannerDuration = 1f;
	private bool isFadingOut = false;
	private bool isFinishedMoving = false;
	private float bannerTimer = 0f;

	public AnimationCurve textCurve;
	private float textDuration = 1f;
	private float textDelay = 0.5f;
	private float textScalar = 3f;
	private EBattleState nextState;

	/// <summary>
	/// Captured by ProcessText before it enlarges the text, then used by JumpToEnd to restore the
	/// resting size.
	/// </summary>
	private Vector3 textEndScale;
	private Vector3[] ringEndPositions;
	private Vector3[] coinEndScales;

	public void OnButtonTap( GameObject buttonObject )
	{
		if (isFadingOut)
			return;

		if (buttonObject.Equals(btnMenu))
		{
			nextState = EBattleState.Exit;
			ScreenFader.Instance.FadeOutToColor( Color.black );
			// GoToNextView runs two seconds after the fade-out starts and fades back in from
			// black.
			Invoke("GoToNextView", 2f);
		}
		else if (buttonObject.Equals(btnRestart))
		{
			App.Instance.RestartBattle();
		}

		btnMenu.SetActive(false);
		btnRestart.SetActive(false);
		isFadingOut = true;
	}

	protected override void OnCloseMenu()
	{
		Destroy(gameObject);
	}

	private void GoToNextView(){
		ScreenFader.Instance.FadeInFromColor(Color.black, 0.5f);

		if (nextState == EBattleState.WatchBoardSetup){
			// Restart mode
			App.Instance.BeginBattle();
		}
		else {
			// Exit mode
			BattleFSM.Instance.GoToState(nextState);
		}
	}
	

	protected override void OnOpenMenu()
	{
		// Conclude the level scenario
		if ((App.Instance)){
			// A fresh ProfileData is read here. The scenario is marked complete only if it has
			// saved data, while the App's campaign scenario id is cleared either way.
			ProfileData profileData = new ProfileData(App.Instance.isDemo,false);
			if (profileData.hasSavedData){
				profileData.SetScenarioIdComplete( App.Instance.GetCampaignScenarioId() );
			}
			App.Instance.ClearCampaignScenarioId();
		}
		
		// Move in
		StartCoroutine("ProcessBanner");
		// StartCoroutine runs ProcessText up to its first yield immediately, so textEndScale is
		// set before any click can reach JumpToEnd.
		StartCoroutine("ProcessText");
		messageTextMesh.text = string.Empty;
		
		btnMenu.SetActive(false);
		btnRestart.SetActive(false);
	}
	
	void Update()
	{
		if (!isFinishedMoving && Input.GetMouseButtonDown(0))
		{
			JumpToEnd();
		}
	}

	private void JumpToEnd(){
		// Stopping the coroutines first keeps an unfinished banner or text animation from
		// overwriting the snapped values on the next frame.
		StopAllCoroutines();
		bannerObject.transform.position = bannerEndPosition;
		textObject.SetActive(true);
		textObject.transform.localScale = textEndScale;
		Material mat = textObject.GetComponent<MeshRenderer>().material;
		mat.SetColor("_Color", Color.white);
		SetMessageText();
		
		btnMenu.SetActive(true);
		btnRestart.SetActive(true);
		isFinishedMoving = true;
	}

	private void SetMessageText()
	{
	}
		
	IEnumerator ProcessBanner()
	{
		bannerObject.transform.position = bannerBeginPosition;
		Vector3 deltaPosition = bannerEndPosition - bannerBeginPosition;
		
		float timer = 0f;
		// On the last pass t is clamped to 1. As a worked value, a curve result of 0.5 gives y =
		// -17 + 22 * 0.5 = -6.
		while (timer < bannerDuration)
		{
			timer += Time.deltaTime;
			float t = Mathf.Clamp01(timer / bannerDuration);
			
			bannerObject.transform.position = bannerBeginPosition + deltaPosition * bannerCurve.Evaluate(t);
			yield return null;
		}
	}
	
	IEnumerator ProcessText()
	{
		Color beginColor = new Color(1f, 1f, 1f, 0f);
		Color endColor = Color.white;
		textEndScale = textObject.transform.localScale;
		// The text starts at three times its resting size and fully transparent. It stays hidden
		// for textDelay (0.5 s), then shrinks and fades in over textDuration (1 s).
		Vector3 beginScale = textEndScale * textScalar;

		MeshRenderer meshRenderer = textObject.GetComponent<MeshRenderer>();
		Material mat = meshRenderer.material;
		mat.SetColor("_Color", beginColor);
		textObject.transform.localScale = beginScale;

		
		float countdown = textDelay;
		textObject.SetActive(false);
		
		while (countdown > 0f){
			countdown -= Time.deltaTime;
			yield return null;
		}
		
		textObject.SetActive(true);
		
		float timer = 0f;
		
		float t = 0f;
		while (t < 1f)
		{
			timer += Time.deltaTime;
			t = Mathf.Clamp01(timer / textDuration);
			
			mat.SetColor("_Color", Color.Lerp(beginColor, endColor, t));
			textObject.transform.localScale = Vector3.Slerp(beginScale, textEndScale, textCurve.Evaluate(t));
			
			yield return null;
		}
		
		// Finishing the text animation is what normally reveals the buttons on this screen.
		JumpToEnd();
	}
}
