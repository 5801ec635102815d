/*
 * Moves Camera.main to match the field of view, rotation and position of one of six reference
 * cameras, which Awake disables so they only supply poses. A transition tweens linearly from the
 * current pose over the given duration. Afterwards it broadcasts a completion message to an
 * optional target object. Awake snaps to the AppStart view and starts a one-second move to
 * Activities, and number keys 1–5 trigger the other views.
 */
using UnityEngine;
using System.Collections;

public class MainMenuCamera : MonoBehaviour
{
	public static MainMenuCamera Instance = null;

	public Camera ActivitiesCamera;
	public Camera AdventureCamera;
	public Camera AppStartCamera;
	public Camera MatchCamera;
	public Camera TreasureCamera;
	public Camera TroopsCamera;

	/// <summary>
	/// Tween endpoints, captured afresh at the start of each transition.
	/// </summary>
	private float beginFOV;
	private float endFOV;

	private Quaternion beginRotation;
	private Quaternion endRotation;

	private Vector3 beginPosition;
	private Vector3 endPosition;

	/// <summary>
	/// Read when a transition ends; a new request replaces it along with the running transition.
	/// </summary>
	private GameObject broadcastTargetObject;


	#region Public Methods
	public void TransitionToCamera(MainMenuStateType state, float duration)
	{
		TransitionToCamera(state, duration, null);
	}

	public void TransitionToCamera(MainMenuStateType state, float duration, GameObject broadcastTargetObject)
	{
		this.broadcastTargetObject = broadcastTargetObject;
		Camera targetCamera = null;
		switch (state)
		{
			case MainMenuStateType.Activities:
				targetCamera = ActivitiesCamera;
				break;
			case MainMenuStateType.Adventure:
				targetCamera = AdventureCamera;
				break;
			case MainMenuStateType.AppStart:
				targetCamera = AppStartCamera;
				break;
			case MainMenuStateType.Match:
				targetCamera = MatchCamera;
				break;
			case MainMenuStateType.Treasure:
				targetCamera = TreasureCamera;
				break;
			case MainMenuStateType.Troops:
				targetCamera = TroopsCamera;
				break;
			default:
				Debug.LogError("MainMenuCamera did not recognize MainMenuStateType." + state.ToString());
				break;
		}
		if (targetCamera == null)
		{
			return;
		}
		// Stopping first lets a new request cut off an unfinished one, which then continues from
		// wherever the camera stopped.
		StopAllCoroutines();
		StartCoroutine(TransitionToCameraCoroutine(targetCamera, duration));
	}
	#endregion

	#region MonoBehaviour
	private void Awake()
	{
		Instance = this;
		TransitionToCamera(MainMenuStateType.AppStart, 0f);
		TransitionToCamera(MainMenuStateType.Activities, 1f);
		// The reference cameras only supply poses and field of view, so none of them renders.
		ActivitiesCamera.enabled = false;
		AdventureCamera.enabled = false;
		AppStartCamera.enabled = false;
		MatchCamera.enabled = false;
		TreasureCamera.enabled = false;
		TroopsCamera.enabled = false;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			TransitionToCamera(MainMenuStateType.Activities, 1f);
		}
		if (Input.GetKeyDown(KeyCode.Alpha2))
		{
			TransitionToCamera(MainMenuStateType.Adventure, 1f);
		}
		if (Input.GetKeyDown(KeyCode.Alpha3))
		{
			TransitionToCamera(MainMenuStateType.Match, 1f);
		}
		if (Input.GetKeyDown(KeyCode.Alpha4))
		{
			TransitionToCamera(MainMenuStateType.Treasure, 1f);
		}
		if (Input.GetKeyDown(KeyCode.Alpha5))
		{
			TransitionToCamera(MainMenuStateType.Troops, 1f);
		}
	}
	#endregion

	#region Private Methods
	private IEnumerator TransitionToCameraCoroutine(Camera targetCamera, float duration)
	{
		endFOV = targetCamera.fieldOfView;
		endRotation = targetCamera.transform.rotation;
		endPosition = targetCamera.transform.position;
		// A zero or negative duration sets the end pose at once; because a coroutine runs up to
		// its first yield when started, this happens inside the calling TransitionToCamera.
		if (duration <= 0f)
		{
			Camera.main.fieldOfView = endFOV;
			Camera.main.transform.rotation = endRotation;
			Camera.main.transform.position = endPosition;
		}
		else
		{
			beginFOV = Camera.main.fieldOfView;
			beginRotation = Camera.main.transform.rotation;
			beginPosition = Camera.main.transform.position;
			float deltaFOV = endFOV - beginFOV;
			float timer = 0f;
			while (timer < duration)
			{
				timer += Time.deltaTime;
				// Clamping makes the last frame land exactly on the target; with duration 1 and a
				// timer of 1.02, the timer becomes 1 and the percentage 1.
				if (timer > duration)
				{
					timer = duration;
				}
				float percentComplete = timer / duration;
				// At 0.5 s of a 1 s move, field of view and position are halfway, and rotation
				// uses Quaternion.Lerp.
				Camera.main.fieldOfView = beginFOV + (deltaFOV * percentComplete);
				Camera.main.transform.rotation = Quaternion.Lerp(beginRotation, endRotation, percentComplete);
				Camera.main.transform.position = Vector3.Lerp(beginPosition, endPosition, percentComplete);
				yield return null;
			}
		}
		if (broadcastTargetObject != null)
		{
			// Reaches the target and all its children; a missing receiver is not an error.
			broadcastTargetObject.BroadcastMessage("MainMenuCameraTransitionComplete", SendMessageOptions.DontRequireReceiver);
		}
	}
	#endregion
}
