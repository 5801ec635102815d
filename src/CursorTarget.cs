/*
 * Base class whose empty virtual handlers match the message names Cursor broadcasts; subclasses
 * override only the ones they need.
 */
using UnityEngine;

public class CursorTarget : MonoBehaviour {

	public virtual void OnCursorAway() {
		// intentionally left blank
	}

	/// <summary>
	/// Receives the mouse movement in pixels since the previous frame.
	/// </summary>
	public virtual void OnCursorDrag(Vector3 deltaCursorPosition) {
		// intentionally left blank
	}

	public virtual void OnCursorDown() {
		// intentionally left blank
	}

	public virtual void OnCursorOver() {
		// intentionally left blank
	}

	public virtual void OnCursorRelease() {
		// intentionally left blank
	}

	public virtual void OnCursorTap() {
		// intentionally left blank
	}
}
