/*
 * A tap button that only relays taps, broadcasting SelectBroadcast to SelectObject and its
 * children. Dim and Highlight do nothing here, and DimWhenTapped replays the cursor leaving after
 * each tap.
 */
using UnityEngine;

public class GenericTapButton : TapButton {

	public GameObject SelectObject;
	public string SelectBroadcast;
	public bool DimWhenTapped;

	public override void Dim() {
		// ignore
	}

	public override void Highlight() {
		// ignore
	}

	protected override void OnTap() {
		if(this.SelectObject != null) {
			this.SelectObject.BroadcastMessage(this.SelectBroadcast,SendMessageOptions.DontRequireReceiver);
		}

		if(this.DimWhenTapped) {
			// so not amazingly graceful, when dimming initially
			// in case it's this button that's locked, we want to treat it like we
			// moved away so it doesn't get stuck in a dimmed state
			this.OnCursorAway();
		}
	}
}
