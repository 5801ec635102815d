using UnityEngine;


namespace Bralerix.Cinematics {
    public abstract class CinematicAction : MonoBehaviour {
        public bool continueOnExit;

        protected abstract void OnAwake();
        protected abstract void OnEnter();
        protected abstract void OnProcess(float percentComplete); //PercentComplete refers to the % of the event's duration that has elapsed
        protected abstract void OnExit();





        public void Enter() {
            OnEnter();
        }
	
        public void Process(float percentComplete) {
            OnProcess(percentComplete);
        }
	
        public void Exit() {
            OnExit();

            //Allow this cinematic action to continue running after this event,
            //so that it can perform animations, etc. after the current event completes.
            if (continueOnExit) {
                enabled = true;
            }
        }




        void Awake() {
            OnAwake();
            enabled = false;
        }
	
        void Update() {
            Process(1f);
        }
    }
}
