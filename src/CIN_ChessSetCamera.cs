/*
 * Rotates two camera transforms about their local up axis from a begin to an end angle, starting
 * both when Space is first pressed.
 */
using UnityEngine;

public class CIN_ChessSetCamera : MonoBehaviour
{
	[System.Serializable]
	public class CamTransform
	{
		public Transform targetTransform;

		public float begin;

		public float end;

		public AnimationCurve animCurve;

		private float timer;

		private Vector3 axis = Vector3.up;

		public void Process(bool isMoving, float duration)
		{
			if (isMoving)
			{
				timer += Time.deltaTime;
			}
			// Applied every frame even before moving, so the target holds the curve's start angle;
			// e.g. 2.5 s into 5 s gives time 0.5.
			float time = Mathf.Clamp01(timer / duration);
			float angle = Mathf.Lerp(begin, end, animCurve.Evaluate(time));
			targetTransform.localRotation = Quaternion.Euler(axis * angle);
		}
	}

	public CamTransform pivot;

	public CamTransform holder;

	private bool isMoving;

	public float duration = 5f;

	public float pivotBegin = -20f;

	public float pivotEnd = -144f;

	public float holderBegin = 144f;

	public float holderEnd = 126f;

	private void Update()
	{
		if (!isMoving && Input.GetKeyDown(KeyCode.Space))
		{
			isMoving = true;
		}
		pivot.Process(isMoving, duration);
		holder.Process(isMoving, duration);
	}
}
