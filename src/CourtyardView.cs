/*
 * Courtyard view: on enter it saves its camera settings' rotation in camRotation; on exit it
 * disables itself, sets the main camera's rotation to camRotation and destroys its own object.
 */
using UnityEngine;

public class CourtyardView : View
{
    public GameObject TitleMenuPrefab;
    private GameObject titleMenuObject;
    private Quaternion camRotation;

    protected override void OnEnterView() {
        camRotation = cameraSettings.rotationAsQuaternion;
    }

    protected override void OnProcessView() {
    }

    protected override void OnExitView() {
        enabled = false;
        Camera.main.transform.rotation = camRotation;
        Destroy(gameObject);
    }

    private void Start() {
    }
}
