/*
 * Destroys each assigned GameObject when its event is entered. Null slots are skipped, and the
 * other hooks do nothing.
 */
using UnityEngine;


namespace Bralerix.Cinematics {
    public class DestroyObjectsAction : CinematicAction {
        public GameObject[] targetObjects;






        protected override void OnAwake() {
	
        }




        protected override void OnEnter() {
            for (int i = 0; i < targetObjects.Length; i++) {
                if (targetObjects[i] != null) {
                    // Unity defers Destroy to the end of the frame, so the objects still exist for
                    // the rest of this frame.
                    Destroy(targetObjects[i]);
                }
            }
        }
	
	
	
	
	
        protected override void OnProcess(float percentComplete) {
	
        }





        protected override void OnExit() {
	
        }
    }
}
