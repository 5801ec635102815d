/*
 * Drives the CinematicAction components under one object as a unit. Enter and Exit forward to
 * every action; Process advances the event timer and passes each action the elapsed fraction of
 * duration; IsFinished compares the timer with duration. Awake gathers the actions, so it must run
 * before the controller calls Enter.
 */
using System.Linq;
using UnityEngine;

namespace Bralerix.Cinematics {
    [System.Serializable]
    public class CinematicEvent : MonoBehaviour {
        public string eventName;
        public float duration;

        float timer;
        CinematicAction[] cinematicActions;



        public void Enter() {
            for (int i = 0; i < cinematicActions.Length; i++) {
                cinematicActions[i].Enter();
            }
            timer = 0f;
        }
	
        public void Exit() {
            for (int i = 0; i < cinematicActions.Length; i++) {
                cinematicActions[i].Exit();
            }
        }
	
	
	
	
	
        public bool IsFinished() {
            // A zero or negative duration makes the event report finished right after its first
            // Process call.
            if (duration <= 0f) {
                return true;
            }

            if (timer >= duration) {
                return true;
            }

            return false;
        }
	
	
	
	
	
        public void Process() {
            // With no positive duration, actions receive 1 every frame. Otherwise, for example,
            // duration 4 and timer 1 give 0.25.
            float percent = 1f;
            if (duration > 0f) {
                timer += Time.deltaTime;
                percent = Mathf.Clamp01(timer / duration);
            }

            for (int i = 0; i < cinematicActions.Length; i++) {
                cinematicActions[i].Process(percent);
            }
        }
	
	
	
	
	
        public float TimeRemaining() {
            return (duration - timer);
        }
	
	
	
	
        void Awake() {
            // Gathers actions from this object and its active descendants.
            cinematicActions = GetComponentsInChildren<CinematicAction>().ToArray();
        }
    }
}
