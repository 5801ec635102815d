/*
 * Moves a tray between fixed spots derived from its starting local position: High, Medium and Low
 * below it, and offscreen copies of Medium and Low. Each Enter or Exit call snaps the tray to a
 * start spot and queues target spots. The owner must call Process every frame, which eases toward
 * the first target over moveDuration and then pops it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiageticInfoTray : MonoBehaviour {

	[Tooltip("This should only be X and/or Z")]
	public Vector3 offscreenOffset;
	public float moveDuration					= 0.5f;
	public float downDistanceLower;
	public float downDistanceHigher;

	private float timer;
	/// <summary>
	/// Queue of targets still to reach; an empty queue means the tray is at rest. Read before any
	/// Enter or Exit call, it is null.
	/// </summary>
	private List<Location> locationTargets;
	private Vector3 highPosition;
	private Vector3 medPosition;
	private Vector3 medOffscreenPosition;
	private Vector3 lowPosition;
	private Vector3 lowOffscreenPosition;
	private Vector3 beginPosition;

	AnimationCurve motionCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
	//						 X0 Y0 X1 Y1

	private enum Location {
		None,
		High,
		Medium,
		MediumOffscreen,
		Low,
		LowOffscreen,
	}

	public void Awake() {
		highPosition = transform.localPosition;
		medPosition = highPosition + (Vector3.down) * downDistanceHigher;
		medOffscreenPosition = medPosition + offscreenOffset;
		lowPosition = highPosition + (Vector3.down) * downDistanceLower;
		lowOffscreenPosition = lowPosition + offscreenOffset;
	}

	/// <summary>
	/// The two Low targets hold the tray in place for two moveDurations (1 s at the default 0.5)
	/// before it rises to High.
	/// </summary>
	public void EnterLow() {
		transform.localPosition = GetPositionForLocation(Location.Low);
		locationTargets = new List<Location>();
		locationTargets.Add(Location.Low);
		locationTargets.Add(Location.Low);
		locationTargets.Add(Location.High);
		BeginMove();
	}

	public void EnterMedium() {
		transform.localPosition = GetPositionForLocation(Location.MediumOffscreen);
		locationTargets = new List<Location>();
		// The first target equals the start spot, which gives a one-moveDuration pause before the
		// slide in and the rise.
		locationTargets.Add(Location.MediumOffscreen);
		locationTargets.Add(Location.Medium);
		locationTargets.Add(Location.High);
		BeginMove();
	}

	public void ExitLow() {
		transform.localPosition = GetPositionForLocation(Location.High);
		locationTargets = new List<Location>();
		locationTargets.Add(Location.Low);
		BeginMove();
	}

	public void ExitMedium() {
		transform.localPosition = GetPositionForLocation(Location.High);
		locationTargets = new List<Location>();
		locationTargets.Add(Location.Medium);
		locationTargets.Add(Location.MediumOffscreen);
		BeginMove();
	}

	public bool IsMoving() {
		return locationTargets.Count > 0;
	}

	public void Process() {
		if (!IsMoving()) {
			return;
		}

		timer += Time.deltaTime;

		float actualPercent = motionCurve.Evaluate(Mathf.Clamp01(timer / moveDuration));
		Vector3 endPosition = GetPositionForLocation(locationTargets[0]);

		transform.localPosition = Vector3.Lerp(beginPosition, endPosition, actualPercent);

		// Any overshoot in timer is dropped, and each step starts from the tray's actual position.
		if (timer >= moveDuration) {
			locationTargets.RemoveAt(0);
			if (locationTargets.Count > 0) {
				BeginMove();
			}
		}
	}

	public void SnapToLowPosition() {
		transform.localPosition = GetPositionForLocation(Location.Low);
	}

	private void BeginMove() {
		beginPosition = transform.localPosition;
		timer = 0;
	}

	private Vector3 GetPositionForLocation(Location location) {
		Vector3 retValue = Vector3.zero;

		switch (location) {
		case Location.High:
			retValue = highPosition;
			break;
		case Location.Low:
			retValue = lowPosition;
			break;
		case Location.LowOffscreen:
			retValue = lowOffscreenPosition;
			break;
		case Location.Medium:
			retValue = medPosition;
			break;
		case Location.MediumOffscreen:
			retValue = medOffscreenPosition;
			break;
		default:
			break;
		}

		return retValue;
	}
}
