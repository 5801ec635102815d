/*
 * Scene camera controller reached through a static Instance. It offers instant or timed changes of
 * field of view, position and rotation, fades through a CameraFader, and optional shake. A timed
 * change stores start and target settings, and Update interpolates between them until the timer
 * reaches the duration.
 */
using UnityEngine;

public class WorldCamera : MonoBehaviour
{
	public static WorldCamera Instance;

	public bool isTransitioning { get; private set; }

	public Cursor cameraCursor { get; private set; }

	private Camera myCamera;

	private CameraFader cameraFader;

	private CameraSettings beginCameraSettings;

	private CameraSettings endCameraSettings;

	private CameraShake cameraShake;

	private float transitionDuration;

	private float transitionTimer;

	public void ChangeCameraSettings(CameraSettings newCameraSettings, float transitionDuration = 0f)
	{
		// A zero or negative duration applies at once and also cancels any transition in progress.
		if (transitionDuration <= 0f)
		{
			myCamera.fieldOfView = newCameraSettings.fieldOfView;
			base.transform.position = newCameraSettings.position;
			base.transform.rotation = Quaternion.Euler(newCameraSettings.rotation);
			isTransitioning = false;
		}
		else
		{
			// Start values are captured from the camera's current state, so a transition can begin
			// midway through another.
			beginCameraSettings = new CameraSettings();
			beginCameraSettings.fieldOfView = myCamera.fieldOfView;
			beginCameraSettings.position = base.transform.position;
			beginCameraSettings.rotation = base.transform.rotation.eulerAngles;
			endCameraSettings = new CameraSettings();
			endCameraSettings.fieldOfView = newCameraSettings.fieldOfView;
			endCameraSettings.position = newCameraSettings.position;
			endCameraSettings.rotation = newCameraSettings.rotation;
			this.transitionDuration = transitionDuration;
			transitionTimer = 0f;
			isTransitioning = true;
		}
	}

	public void FadeIn(Color color, float time)
	{
		cameraFader.Fade(time, color, fadeIn: true);
	}

	public void FadeOut(Color color, float time)
	{
		cameraFader.Fade(time, color, fadeIn: false);
	}

	public void Shake()
	{
		if (cameraShake == null)
		{
			// Added on the first call even when shaking is turned off in App.
			cameraShake = base.gameObject.AddComponent<CameraShake>();
		}
		if (App.Instance.isScreenShakeEnabled)
		{
			cameraShake.Shake();
		}
	}

	private void Awake()
	{
		// The most recently awakened WorldCamera becomes Instance.
		Instance = this;
		myCamera = GetComponent<Camera>();
		cameraCursor = GetComponent<Cursor>();
		cameraFader = GetComponent<CameraFader>();
	}

	private void Update()
	{
		if (isTransitioning && transitionDuration > 0f)
		{
			// Clamping lands t exactly on 1 to end the transition, e.g. 2 s total at 1 s gives t =
			// 0.5.
			transitionTimer = Mathf.Clamp(transitionTimer + Time.deltaTime, 0f, transitionDuration);
			float t = transitionTimer / transitionDuration;
			myCamera.fieldOfView = Mathf.Lerp(beginCameraSettings.fieldOfView, endCameraSettings.fieldOfView, t);
			base.transform.position = Vector3.Lerp(beginCameraSettings.position, endCameraSettings.position, t);
			base.transform.rotation = Quaternion.Lerp(beginCameraSettings.rotationAsQuaternion, endCameraSettings.rotationAsQuaternion, t);
			if (t >= 1f)
			{
				isTransitioning = false;
			}
		}
	}
}
