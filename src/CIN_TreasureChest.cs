/*
 * Waits for the spacebar, then opens the chest, plays the king's clip, and swings the camera
 * pivot's yaw from beginRotation to endRotation over pivotDuration along pivotCurve.
 */
using UnityEngine;

public class CIN_TreasureChest : MonoBehaviour {
    public Animation kingAnimation;
    public AnimationClip kingClip;
    public PropTreasureChest treasureChest;
    public Transform cameraPivot;
    public float beginRotation = 35f;
    public float pivotDuration = 5f;
    public AnimationCurve pivotCurve;
    public float endRotation;

    bool isRunning;
    float timer;

    void Update() {
        if (isRunning) {
            timer += Time.deltaTime;
        } else if (Input.GetKeyDown(KeyCode.Space)) {
            treasureChest.Open();
            kingAnimation.clip = kingClip;
            kingAnimation.Play();
            isRunning = true;
        }

        // This runs every frame, including before the start, holding the pivot at pivotCurve(0).
        // For example, timer 2.5 with pivotDuration 5 evaluates the curve at 0.5. X and Z rotation
        // are always zero.
        float percent = pivotCurve.Evaluate(Mathf.Clamp01(timer / pivotDuration));
        Vector3 euler = new Vector3(0f, Mathf.Lerp(beginRotation, endRotation, percent), 0f);
        cameraPivot.rotation = Quaternion.Euler(euler);
    }
}
