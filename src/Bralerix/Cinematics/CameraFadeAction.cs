/*
 * Starts a single camera fade once a delay has passed after its event is entered. OnEnter resets
 * the countdown, and OnProcess counts it down each frame and then issues one FadeOut or FadeIn
 * call to the world camera.
 */
using UnityEngine;


namespace Bralerix.Cinematics {
    public class CameraFadeAction : CinematicAction {
        public WorldCamera worldCamera;
        public bool isFadingToColor;
        public Color color;
        public float time;
        public float delay;

        bool hasStartedFade;
        float countdownToFade;



        protected override void OnAwake() {
	
        }




        protected override void OnEnter() {
            countdownToFade = delay;
            hasStartedFade = false;
        }
	
	
	
	
	
        protected override void OnProcess(float percentComplete) {
            // The flag makes the fade start once per entry, even though OnProcess keeps running
            // every frame.
            if (hasStartedFade == false) {
                countdownToFade -= Time.deltaTime;
                if (countdownToFade <= 0f) {
                    // When no camera is assigned, the code falls back to the shared WorldCamera
                    // instance. That assignment is kept for later entries.
                    if (worldCamera == null) {
                        worldCamera = WorldCamera.Instance;
                    }
                    // When isFadingToColor is true the code calls FadeOut; otherwise it calls
                    // FadeIn. Both calls use the same color and time.
                    if (isFadingToColor) {
                        worldCamera.FadeOut(color, time);
                    } else {
                        worldCamera.FadeIn(color, time);
                    }
                    hasStartedFade = true;
                }
            }
        }





        protected override void OnExit() {
	
        }
    }
}
