/*
 * Animates a camera's field of view from beginFOV to endFOV over duration seconds, starting after
 * delay. The timing runs on its own clock and ignores the event's percentComplete.
 */
using UnityEngine;


namespace Bralerix.Cinematics {
    public class CameraFovAction : CinematicAction {
        public float delay;
        public Camera targetCamera;
        public float duration;
        [Tooltip("Leave at 0 to use existing FOV")]
        public float beginFOV;
        public float endFOV;
	
        float countdown;
        float timer;



        protected override void OnAwake() {

        }




        protected override void OnEnter() {
            countdown = delay;
            timer = 0f;

            // A zero or negative beginFOV is replaced by the camera's current FOV. The field
            // itself is overwritten, so later entries reuse that captured value instead of reading
            // the camera again.
            if (beginFOV <= 0f) {
                beginFOV = targetCamera.fieldOfView;
            }
        }
	
	
	
	
	
        protected override void OnProcess(float percentComplete) {
            countdown -= Time.deltaTime;
            if (countdown > 0f) {
                return;
            }

            timer += Time.deltaTime;
            // The value is clamped, so the FOV holds at endFOV once duration is reached. For
            // example, duration 2 and timer 3 give 1.
            float percent = Mathf.Clamp01(timer / duration);

            targetCamera.fieldOfView = Mathf.Lerp(beginFOV, endFOV, percent);

        }





        protected override void OnExit() {

        }
    }
}
