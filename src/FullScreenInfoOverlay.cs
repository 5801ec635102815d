/*
 * Shows a message and keeps its OK button hidden for countdownToShowButtons seconds. Tapping OK
 * hides the button and broadcasts readyMessage to the object passed to Initialize, so Initialize
 * must be called first.
 */
using UnityEngine;

// overlay should either be a 1:1 square or have the same width / height ratio as full screen
public class FullScreenInfoOverlay : MonoBehaviour {
	public static string readyMessage = "FullScreenInfoOverlayReady";

	public TextMesh txtMain;
	public GameObject btnOK;
	public float countdownToShowButtons;

	GameObject broadcastTargetObject;

	public void Initialize(string text, GameObject broadcastTarget) {
		txtMain.text = text;
		this.broadcastTargetObject = broadcastTarget;
	}

	public void OnButtonTap(GameObject buttonObject) {
		if(buttonObject.Equals(this.btnOK)) {
			this.btnOK.SetActive(false);
			this.broadcastTargetObject.BroadcastMessage(readyMessage,SendMessageOptions.DontRequireReceiver);
		}
	}

	void Awake() {
		if(this.countdownToShowButtons > 0) {
			this.btnOK.SetActive(false);
		}
	}

	void Update() {
		// Counts down, then shows the button once and disables itself; a countdown of zero or less
		// shows the button on the first frame.
		if(this.countdownToShowButtons > 0) {
			this.countdownToShowButtons -= Time.deltaTime;
		}
		if(this.countdownToShowButtons <= 0) {
			this.btnOK.SetActive(true);
			this.enabled = false;
		}
	}
}
