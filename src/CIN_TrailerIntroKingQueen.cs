/*
 * Walks two characters through a fixed animation sequence once a delay has passed. Each one moves
 * to a marker while a walk clip crossfades in, plays a stop clip and waits, then plays a look
 * clip. Each Actor tracks its own stage and raises isReadyForNextStage from Process, and OnProcess
 * advances whichever actor is ready, so the king and queen progress independently. OnAwake must
 * call Init first, because Init caches the Animation component and the start position.
 */
using UnityEngine;
using Bralerix.Cinematics;





public class CIN_TrailerIntroKingQueen : CinematicAction {

    /// <summary>
    /// The stage runs from -1 (after Init) through 0 move, 1 stop and 2 look. At 3 the actor is
    /// finished, and Process does nothing more.
    /// </summary>
    [System.Serializable]
    public class Actor {
        public Transform transform;
        public AnimationClip idleClip;
        public AnimationClip moveClip;
        public float moveDuration;
        public Transform endTransform;
        public AnimationClip stopClip;
        public float delayAfterStop;
        public AnimationClip lookClip;
        public AnimationCurve moveCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

        /// <summary>
        /// Found on the actor or its children; every stage relies on it.
        /// </summary>
        Animation animation;
        float timer;
        int stage;
        Vector3 beginPosition;

        public bool isReadyForNextStage { get; set; }
        public bool isFinished { get; set; }




        public void Init() {
            animation = transform.GetComponentInChildren<Animation>();
            // Starting at -1 means the first GoToNextStage enters the move stage.
            stage = -1;
            // This is captured at Awake, so re-entering the event does not refresh it.
            beginPosition = transform.position;
        }



        public void Process() {
            switch (stage) {
                case 0: //move
                    timer += Time.deltaTime;
                    // For example, moveDuration 2 and timer 1 place the actor at moveCurve(0.5) of
                    // the way to the marker.
                    float percent = Mathf.Clamp01(timer / moveDuration);
                    transform.position = Vector3.Lerp(beginPosition, endTransform.position, moveCurve.Evaluate(percent));
                    if (percent >= 1f) {
                        isReadyForNextStage = true;
                    }
                    break;
                case 1: //stop
                    // This decrements the serialized field itself, so the wait is spent only once.
                    // Both the wait and the stop clip must end before the actor moves on.
                    delayAfterStop -= Time.deltaTime;
                    if (delayAfterStop <= 0f && animation.isPlaying == false) {
                        isReadyForNextStage = true;
                    }
                    break;
                case 2: //look
                    if (animation.isPlaying == false) {
                        isReadyForNextStage = true;
                    }
                    break;
                default:
                    break;
            }
        }



        public void GoToNextStage() {
            stage++;
            isReadyForNextStage = false;
            if (stage >= 3) {
                isFinished = true;
            }
            switch (stage) {
                case 0: //move
                    // CrossFade blends from whatever is playing over half a second, looking the
                    // clip up by name in the Animation component.
                    animation.CrossFade(moveClip.name, 0.5f);
                    break;
                case 1: //stop
                    // Play() with no argument plays the default clip, which is the one just
                    // assigned.
                    animation.clip = stopClip;
                    animation.Play();
                    break;
                case 2: //look
                    animation.clip = lookClip;
                    animation.Play();
                    break;
            }
        }
    } //End class Actor









    public Actor king;
    public Actor queen;
    public float delay;












    protected override void OnAwake() {
        king.Init();
        queen.Init();
    }

    protected override void OnEnter() {
        // With no delay, both actors start moving as soon as the event is entered; otherwise
        // OnProcess starts them when the countdown reaches zero.
        if (delay <= 0f) {
            king.GoToNextStage();
            queen.GoToNextStage();
        }
    }
	
    protected override void OnProcess(float percentComplete) {
        //Countdown any delay first
        if (delay > 0f) {
            // The serialized delay is consumed, so a later entry starts without waiting.
            delay -= Time.deltaTime;
            //Trigger animations once delay countdown completes
            if (delay <= 0f) {
                king.GoToNextStage();
                queen.GoToNextStage();
            }
            // This also returns on the trigger frame, so the first Process call happens on the
            // next frame.
            return;
        }

        //King
        king.Process();
        // Advancing right after Process lets a finished stage hand over within the same frame.
        if (king.isReadyForNextStage) {
            king.GoToNextStage();
        }

        //Queen
        queen.Process();
        if (queen.isReadyForNextStage) {
            queen.GoToNextStage();
        }
    }

    protected override void OnExit() {
	
    }
}
