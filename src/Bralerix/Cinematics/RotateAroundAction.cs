/*
 * Orbits a target around a pivot by angleDistance degrees in total. Speed ramps up linearly over
 * accelerationDuration and then holds at maxSpeed, and the rotation stops once the full angle is
 * covered or duration has elapsed. The event's percentComplete is ignored.
 */
using UnityEngine;


namespace Bralerix.Cinematics {
    public class RotateAroundAction : CinematicAction {
        public float delay;
        public Transform targetObject;
        public Transform pivot;
        public Vector3 axis;
        public float duration;
        public float angleDistance;
        public float accelerationDuration;


        float countdown;
        float maxSpeed;
        float timer;
        float rotationCounter;

        Quaternion beginRotation;
        Quaternion endRotation;
        Vector3 beginPosition;
        Vector3 endPosition;



        protected override void OnAwake() {
            // The speed is chosen so that a linear ramp followed by constant speed covers
            // angleDistance in duration, with the ramp counting as half its length at full speed.
            // For example, 90 degrees, duration 5 and acceleration 2 give 90 / 4 = 22.5 degrees
            // per second. It is computed once, so later field changes do not affect it.
            maxSpeed = angleDistance / (duration - accelerationDuration * 0.5f);
        }




        protected override void OnEnter() {
            countdown = delay;
            timer = 0f;
            rotationCounter = 0f;
        }
	
	
	
	
	
        protected override void OnProcess(float percentComplete) {
            // Rotation stops for good once the full angle is covered.
            if (rotationCounter >= angleDistance) {
                return;
            }

            countdown -= Time.deltaTime;
            if (countdown > 0f) {
                return;
            }

            if (timer >= duration) {
                return;
            }

            timer += Time.deltaTime;

            float amount = maxSpeed * Mathf.Clamp01(timer / accelerationDuration) * Time.deltaTime;
            // The step is clamped so that frame-sized steps never rotate past angleDistance.
            if (rotationCounter + amount > angleDistance) {
                amount = angleDistance - rotationCounter;
            }
            rotationCounter += amount;
            // RotateAround changes both the position and the rotation of the target.
            targetObject.transform.RotateAround(pivot.position, axis, amount);
        }





        protected override void OnExit() {
	
        }
    }
}
