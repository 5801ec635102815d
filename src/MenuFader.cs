/*
 * A full-screen fade: a plane in front of its own camera whose colour Update blends while this
 * component is enabled. Each public fade sets a start and end colour and then calls Fade. Fade-ins
 * hide the plane and camera when they finish, while fade-outs leave them showing the end colour.
 * Instance points to the last fader to wake.
 */
using UnityEngine;

public class MenuFader : MonoBehaviour {
	public static MenuFader Instance;

	bool isFadingIn;
	Camera thisCamera;
	Color beginColor;		// begin and end colors are not the same as the alpha - but represent ending in a color vs nothing
	Color deltaColor;
	Color endColor;
	float timer;
	float duration;
	MeshRenderer meshRenderer;

	/// <summary>
	/// True while the fade plane is drawn, whether it is fading or holding a colour.
	/// </summary>
	public bool isActive {
		get { return meshRenderer.enabled; }
	}

	/// <summary>
	/// True only while a timed fade is running.
	/// </summary>
	public bool isFading {
		get { return this.enabled; }
	}

	public void FadeInFromColor(Color targetColor, float duration) {
		// fade from target color toward clear - when done hide self
		this.beginColor = new Color(targetColor.r,targetColor.g,targetColor.b,1);
		this.endColor = new Color(targetColor.r,targetColor.g,targetColor.b,0);
		this.isFadingIn = true;

		this.Fade(duration);
	}

	public void FadeInFromTransparentColor(Color targetColor, float duration) {
		// fade from target color toward clear - when done hide self
		this.beginColor = targetColor;
		this.endColor = new Color(targetColor.r,targetColor.g,targetColor.b,0);
		this.isFadingIn = true;

		this.Fade(duration);
	}
		
	public void FadeOutToColor(Color targetColor, float duration) {
		// fade from clear color toward target - stop when hit target
		this.beginColor = new Color(targetColor.r,targetColor.g,targetColor.b,0);
		this.endColor = new Color(targetColor.r,targetColor.g,targetColor.b,1);
		this.isFadingIn = false;

		this.Fade(duration);
	}

	public void FadeOutToTransparentColor(Color targetColor, float duration) {
		// fade from clear color toward target - stop when hit target
		this.beginColor = new Color(targetColor.r,targetColor.g,targetColor.b,0);
		this.endColor = targetColor;
		this.isFadingIn = false;

		this.Fade(duration);
	}

	void Awake() {
		Instance = this;
		thisCamera = transform.GetComponentInChildren<Camera>();
		meshRenderer = transform.GetComponentInChildren<MeshRenderer>();

		// ensure fade plane always fits
		float height = (float)(thisCamera.orthographicSize * 2.0);
		float width = height * Screen.width / Screen.height;
		meshRenderer.transform.localScale = new Vector3(width,height,1);

		// start inactive
		this.enabled = false;
		meshRenderer.enabled = false;
		thisCamera.gameObject.SetActive(false);
	}

	void Fade(float duration) {
		this.meshRenderer.enabled = true;
		this.thisCamera.gameObject.SetActive(true);

		// A duration of zero or less sets the end colour at once, stops any running fade's Update
		// and, for a fade-in, hides the plane and camera.
		if(duration <= 0) {
			// instant fades
			meshRenderer.material.SetColor("_Color",endColor);
			this.enabled = false;
			if(isFadingIn == true) {
				meshRenderer.enabled = false;
				thisCamera.gameObject.SetActive(false);
			}
		} else {
			// over time fades
			meshRenderer.material.SetColor("_Color",beginColor);
			deltaColor = endColor - beginColor;
			this.duration = duration;
			timer = 0;
			this.enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// A linear blend: with a duration of 0.5, after 0.25 s pct is 0.5 and the colour is
		// halfway from begin to end.
		timer = Mathf.Clamp(timer + Time.deltaTime,0,duration);
		float pct = timer / duration;

		Color currentColor = beginColor + (pct*deltaColor);
		meshRenderer.material.SetColor("_Color",currentColor);

		if(pct >= 1) {
			// if we were fading in, turn off when done
			if(isFadingIn == true) {
				meshRenderer.enabled = false;
				thisCamera.gameObject.SetActive(false);
			}

			this.enabled = false;
		}
	}
}
