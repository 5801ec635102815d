/*
 * Moves a target in a straight line, after a delay, from where it stood at Awake to a fixed world
 * position. Progress is shaped by motionCurve and comes from the event's fraction, or from this
 * action's own timer when duration is positive.
 */
using UnityEngine;

namespace Bralerix.Cinematics {
    public class SimpleMoveAction : CinematicAction {
        public float delay;
        [Tooltip("Leave empty if you want to move the object this component is attached to")]
        public GameObject targetObject;
        public Vector3 endPosition;
        [Tooltip("Leave as zero if you want the object to move over the duration of the event")]
        public float duration;

        float countdown;
        float timer;
        Vector3 beginPosition;

        public AnimationCurve motionCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);





        protected override void OnAwake() {
            if (targetObject == null) {
                targetObject = gameObject;
            }

            // The start is captured once at Awake, not on entry, so every entry starts again from
            // this same point rather than from wherever the object is at the time.
            beginPosition = targetObject.transform.position;
        }
	
	
	
	
        protected override void OnEnter() {
            timer = 0f;
            countdown = delay;
        }




        protected override void OnProcess(float percentComplete) {
            //Countdown delay for completion, otherwise move smoothly to destination
            countdown -= Time.deltaTime;
            if (countdown <= 0f) {
                // Without a duration, the event's fraction is used. That fraction counts from the
                // event's start, so time spent in the delay is already part of it.
                float percent = motionCurve.Evaluate(percentComplete);
                if (duration > 0f) {
                    timer += Time.deltaTime;
                    percent = motionCurve.Evaluate(Mathf.Clamp01(timer / duration));
                }

                // endPosition is in world space. For example, a curve value of 0.5 puts the object
                // midway.
                targetObject.transform.position = Vector3.Lerp(beginPosition, endPosition, percent);
            }
        }
	
	
	
	
	
        protected override void OnExit() {
	
        }
    }
}
