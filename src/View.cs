/*
 * Base for game views: EnterView starts a camera move to this view's cameraSettings through
 * WorldCamera, or jumps there with a fade from black. Update lets a left click skip a running
 * transition, raises the static OnEnterViewComplete once the camera settles, and then hands every
 * frame to OnProcessView. ExitView runs the subclass's exit hook and destroys the view object.
 */
using UnityEngine;

public abstract class View : MonoBehaviour {
    public CameraSettings cameraSettings;
    [Tooltip("Set to true when another script controls the camera.")]
    public bool ignoreCameraSettings;
    private bool isEnteringView;

    protected abstract void OnEnterView();
    protected abstract void OnProcessView();
    protected abstract void OnExitView();

    public delegate void EnterViewComplete();
    public static event EnterViewComplete OnEnterViewComplete;

    public bool IsTransitioning() {
        return WorldCamera.Instance.isTransitioning;
    }

    /// <summary>
    /// A zero or negative duration jumps straight to the camera settings; with ignoreCameraSettings
    /// the camera is left alone, and the complete event comes from Update on the first frame
    /// WorldCamera is not transitioning.
    /// </summary>
    public void EnterView(float transitionDuration) {
        isEnteringView = true;
        if (!ignoreCameraSettings) {
            if (transitionDuration <= 0.0f) {
                SkipTransition();
            } else {
                WorldCamera.Instance.ChangeCameraSettings(cameraSettings, transitionDuration);
            }
        }
        OnEnterView();
    }

    public void ExitView() {
        OnExitView();
        Destroy(gameObject);
    }

    protected void SkipTransition() {
        ScreenFader.Instance.FadeInFromColor(Color.black, 0.3f);
        WorldCamera.Instance.ChangeCameraSettings(cameraSettings, 0.0f);
        isEnteringView = false;
        if (OnEnterViewComplete != null) {
            OnEnterViewComplete();
        }
    }

    private void Update() {
        if (IsTransitioning()) {
            if (Input.GetMouseButtonDown(0)) {
                SkipTransition();
            }
        } else if (isEnteringView) {
            if (OnEnterViewComplete != null) {
                OnEnterViewComplete();
            }
            isEnteringView = false;
        }

        OnProcessView();
    }
}
