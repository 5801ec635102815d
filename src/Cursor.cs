/*
 * Every frame, casts a ray from the mouse through this camera and tracks which collider is under
 * it. It broadcasts hover, press, drag, tap and release messages to that object and its children.
 * A press only counts while the same object stays under the cursor, and the drag delta relies on
 * LateUpdate saving the mouse position after Update has read it.
 */
using UnityEngine;

public class Cursor : MonoBehaviour {

	const float tapDuration = 0.3f;		// max time to hold button before this is a tap event

	public GameObject highlightedObject;

	bool broadcastCursorEvents;
	bool isButtonDown;
	Camera thisCamera;
	float heldTimer;
	Vector3 previousMousePosition;

public bool IsGameObjectHighlighted(GameObject targetObject) {
	if(highlightedObject == null) return false;
	return highlightedObject.Equals(targetObject);
}

void Awake() {
		thisCamera = this.GetComponent<Camera>();
		broadcastCursorEvents = true;
	}

/// <summary>
/// When this is off, hover and press state still update, but no messages are sent.
/// </summary>
public void SetBroadcastCursorEvents(bool isActive) {
	broadcastCursorEvents = isActive;
}

	// Use this for initialization
	void Start () {
		previousMousePosition = Input.mousePosition;
	}
	
	// Update is called once per frame
	void Update () {
		Ray mouseRay = thisCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		GameObject hitObject = null;

		// Only objects on layers this camera draws, and within its far clip plane plus one unit,
		// can be hit.
		if(Physics.Raycast(mouseRay, out hit, thisCamera.farClipPlane+1, thisCamera.cullingMask)) {
			hitObject = hit.collider.gameObject;
		}

		// Changing the target ends any press, so pressing on one object and releasing over another
		// sends nothing to either.
		if(hitObject != highlightedObject) {
			if(highlightedObject != null && broadcastCursorEvents) highlightedObject.BroadcastMessage("OnCursorAway",SendMessageOptions.DontRequireReceiver);

			if(hitObject != null) {
				if(broadcastCursorEvents) hitObject.BroadcastMessage("OnCursorOver",SendMessageOptions.DontRequireReceiver);
				heldTimer = 0;
			}
			highlightedObject = hitObject;
			isButtonDown = false;
		}

		if(highlightedObject != null) {
			if(isButtonDown) {
				// determine if taps or drags happened
				heldTimer += Time.deltaTime;
				if(Input.GetMouseButtonUp(0)) {
					// A release within 0.3 s of the press counts as a tap; if held longer, it
					// counts as a release.
					if(heldTimer <= tapDuration) {
						if(broadcastCursorEvents) highlightedObject.BroadcastMessage("OnCursorTap",SendMessageOptions.DontRequireReceiver);
					} else {
						if(broadcastCursorEvents) highlightedObject.BroadcastMessage("OnCursorRelease",SendMessageOptions.DontRequireReceiver);	
					}
					isButtonDown = false;
				} else {
					// Sent on every held frame, including frames with no movement, as the change
					// since the previous frame.
					Vector3 deltaMousePosition = Input.mousePosition - previousMousePosition;
					if(broadcastCursorEvents) highlightedObject.BroadcastMessage("OnCursorDrag",deltaMousePosition,SendMessageOptions.DontRequireReceiver);
				}
			} else {
				// bool for knowing if the mouse was pressed over this object
				// avoids cases where you click outside, drag over an object, then release
				if(Input.GetMouseButtonDown(0)) {
					isButtonDown = true;
					heldTimer = 0;
					if(broadcastCursorEvents) highlightedObject.BroadcastMessage("OnCursorDown",SendMessageOptions.DontRequireReceiver);
				}
			}
		} 
	}

	void LateUpdate() {
		previousMousePosition = Input.mousePosition;
	}
}
