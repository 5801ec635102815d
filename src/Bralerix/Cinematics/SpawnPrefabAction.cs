/*
 * Instantiates prefab at targetTransform's position once per entry after delay. It can optionally
 * use the target's rotation, add an offset, and parent the instance to the target.
 */
using UnityEngine;


namespace Bralerix.Cinematics {
    public class SpawnPrefabAction : CinematicAction {
        public float delay;
        public GameObject prefab;
        public Transform targetTransform;
        public Vector3 localOffset;
        public bool useTransformRotation = false;
        public bool setTargetAsParent;
	
        bool isComplete;
        float countdown;



        protected override void OnAwake() {

        }




        protected override void OnEnter() {
            isComplete = false;
            countdown = delay;
        }




        protected override void OnProcess(float percentComplete) {
            if (isComplete == true) {
                return;
            }

            countdown -= Time.deltaTime;
            if (countdown <= 0f) {
                // By default the instance uses the prefab asset's own rotation.
                Quaternion rotation = prefab.transform.rotation;
                if(useTransformRotation) {
                    rotation = targetTransform.rotation;
                }
                GameObject instance = Instantiate(prefab, targetTransform.position, rotation);
                // The instance has no parent yet, so localPosition equals its world position. The
                // offset is therefore in world axes and is not rotated by the target.
                instance.transform.localPosition += localOffset;
                if (setTargetAsParent) {
                    // Assigning a parent this way keeps the world pose, so the offset is not
                    // reapplied in the target's space.
                    instance.transform.parent = targetTransform;
                }
                isComplete = true;
            }
        }





        protected override void OnExit() {

        }
    }
}
