/*
 * Moves and rotates a target from a start pose to the pose of the end transform after a delay,
 * with progress shaped by motionCurve. The start pose is captured on each OnEnter, from begin if
 * it is set and otherwise from the target's current transform. Progress follows the event's
 * percentComplete unless duration is positive, in which case this action's own timer drives it.
 */
using UnityEngine;


namespace Bralerix.Cinematics {
    public class MoveAction : CinematicAction {
        public float delay;
        [Tooltip("Leave empty if you want to move the object this component is attached to")]
        public GameObject targetObject;
        [Tooltip("Leave empty if you want the object to begin from its current position")]
        public Transform begin;
        public Transform end;
        [Tooltip("Leave as zero if you want the object to move over the duration of the event")]
        public float duration;

        float countdown;
        float timer;
        Vector3 beginPosition;
        Quaternion beginRotation;

        public AnimationCurve motionCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	


	
        protected override void OnAwake() {
            if (targetObject == null) {
                // With no target assigned, the object that holds this component is moved.
                targetObject = gameObject;
            }
        }




        protected override void OnEnter() {
            if (begin == null) {
                // The pose is read on entry rather than at Awake, so a previous move's end pose
                // becomes the next start.
                beginPosition = targetObject.transform.position;
                beginRotation = targetObject.transform.rotation;
            } else {
                beginPosition = begin.position;
                beginRotation = begin.rotation;
            }

            countdown = delay;
            timer = 0f;
        }
	
	
	
	
	
        protected override void OnProcess(float percentComplete) {
            //Countdown delay
            countdown -= Time.deltaTime;
            if (countdown > 0f) {
                return;
            }

            //Move smoothly to destination
            float percent = motionCurve.Evaluate(percentComplete);
            if (duration > 0f) {
                timer += Time.deltaTime;
                percent = motionCurve.Evaluate(Mathf.Clamp01(timer / duration));
            }
            // end.position is read every frame, so an end transform that moves is tracked.
            targetObject.transform.position = Vector3.Lerp(beginPosition, end.position, percent);
            targetObject.transform.rotation = Quaternion.Lerp(beginRotation, end.rotation, percent);




        }





        protected override void OnExit() {
	
        }
    }
}
