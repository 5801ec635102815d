/*
 * A tap button that fades its material's alpha: Highlight moves it to 1 over 0.5 s, Dim moves it
 * to 0 over 0.25 s, and a tap broadcasts broadcastMessage to broadcastTargetOnTap.
 */
using UnityEngine;

public class ReactiveTapButton : TapButton {

	public GameObject broadcastTargetOnTap;
	public string broadcastMessage;

	bool isDimming;
	bool isHighlighting;

	float timer;
	float duration;
	Color baseColor;
	float beginAlpha;
	float deltaAlpha;

	Material m;	// saved for efficiency

	public override void Dim() {
		// Repeat calls do not restart a fade already heading the same way; calling the other
		// method restarts from the current alpha.
		if(this.isDimming) return;
		this.isDimming = true;
		this.isHighlighting = false;
		this.SetMaterialAlpha(0,0.25f);
	}

	public override void Highlight() {
		if(this.isHighlighting) return;
		this.isHighlighting = true;
		this.isDimming = false;
		this.SetMaterialAlpha(1,0.5f);
	}

	protected override void OnTap() {
		if(this.broadcastTargetOnTap != null) {
			this.broadcastTargetOnTap.BroadcastMessage(this.broadcastMessage,SendMessageOptions.DontRequireReceiver);
		}
	}

	void Awake() {
		// Renderer.material gives this object its own copy of the material, so fades do not affect
		// other buttons; alpha starts at 0.
		m = this.GetComponent<MeshRenderer>().material;
		this.SetMaterialAlpha(0,0);
	}

	protected override void OnUpdateEnd() {
		if(this.isDimming == false && this.isHighlighting == false) {
			return;
		}

		// Starting from alpha 0, Highlight sets deltaAlpha to 1, so after 0.25 s the alpha is 0.5.
		// When the fade ends, both flags clear.
		timer = Mathf.Clamp(timer + Time.deltaTime,0,duration);
		float pct = timer / duration;

		Color currentColor = new Color(this.baseColor.r,this.baseColor.g,this.baseColor.b,this.baseColor.a + pct * deltaAlpha);
		m.SetColor("_Color",currentColor);

		if(pct >= 1) {
			isDimming = false;
			isHighlighting = false;
		}
	}

	void SetMaterialAlpha(float targetAlpha, float duration) {
		if(duration <= 0) {
			Color color = m.GetColor("_Color");
			color = new Color(color.r,color.g,color.b,targetAlpha);
			m.SetColor("_Color",color);
			return;
		} else {
			this.baseColor = m.GetColor("_Color");
			this.deltaAlpha = targetAlpha - this.baseColor.a;
			this.duration = duration;
			this.timer = 0;
		}
	}
}
