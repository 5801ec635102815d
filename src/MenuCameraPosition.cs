/*
 * Places this object once, at start, at a screen point given as fractions of the screen. It then
 * shifts the object by half its size so that the chosen anchor, rather than its centre, sits on
 * that point.
 */
using UnityEngine;

public class MenuCameraPosition : MonoBehaviour {

	public TextAnchor origin;
	public float pctScreenX;
	public float pctScreenY;
	public float positionZ;

	public bool useBoundingBox;

	void Start() {
		transform.position = UICamera.Instance.GetScreenPosition(pctScreenX,pctScreenY) + Vector3.forward * positionZ;

		// Half-size comes from the local scale, or, with useBoundingBox, from half the world-space
		// size of the renderer bounds.
		float xMod = this.transform.localScale.x * 0.5f;
		float yMod = this.transform.localScale.y * 0.5f;
		if(useBoundingBox) {
			xMod = this.GetComponent<Renderer>().bounds.size.x * 0.5f;
			yMod = this.GetComponent<Renderer>().bounds.size.y * 0.5f;
		}

		switch(origin) {
		case TextAnchor.LowerCenter: transform.position = this.transform.position + (Vector3.up * yMod); break;
		// For example, LowerLeft with a scale of (2, 1) moves right 1 and up 0.5, putting the
		// lower-left corner on the point.
		case TextAnchor.LowerLeft: transform.position = this.transform.position + (Vector3.right * xMod); transform.position = this.transform.position + (Vector3.up * yMod); break;
		case TextAnchor.LowerRight: transform.position = this.transform.position + (Vector3.left * xMod); transform.position = this.transform.position + (Vector3.up * yMod); break;

		// MiddleCenter leaves the centre on the point.
		case TextAnchor.MiddleCenter: break;
		case TextAnchor.MiddleLeft: transform.position = this.transform.position + (Vector3.right * xMod); break;
		case TextAnchor.MiddleRight: transform.position = this.transform.position + (Vector3.left * xMod); break;

		case TextAnchor.UpperCenter: transform.position = this.transform.position + (Vector3.down * yMod); break;
		case TextAnchor.UpperLeft: transform.position = this.transform.position + (Vector3.right * xMod); transform.position = this.transform.position + (Vector3.down * yMod); break;
		case TextAnchor.UpperRight: transform.position = this.transform.position + (Vector3.left * xMod); transform.position = this.transform.position + (Vector3.down * yMod); break;
		}

	}
}
