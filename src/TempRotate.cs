/*
 * Lerps this object's rotation from begin to end over duration seconds along curve while the
 * component is enabled. StartRotating restarts from zero, and StopRotating pauses by disabling
 * Update.
 */
using UnityEngine;

public class TempRotate : MonoBehaviour {
    public AnimationCurve curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    public Transform begin;
    public Transform end;
    public float duration;
    public bool moveOnAwake;

    float timer;





    //Start the process of lerping
    public void StartRotating() {
        timer = 0f;
        enabled = true;
    }


    //Stop the process of lerping
    public void StopRotating() {
        enabled = false;
    }











    void Awake() {
        // The component is disabled unless moveOnAwake is set, so Update does nothing until
        // StartRotating is called.
        enabled = moveOnAwake;
    }

    void Update() {
        timer += Time.deltaTime;
        // After duration, the rotation holds at end every frame until the component is stopped.
        float percent = Mathf.Clamp01(timer / duration);
        percent = curve.Evaluate(percent);
        transform.rotation = Quaternion.Lerp(begin.rotation, end.rotation, percent);
    }
}
