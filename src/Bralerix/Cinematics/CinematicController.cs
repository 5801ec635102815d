/*
 * Plays the CinematicEvent children one at a time, in order of their GameObject names. Start
 * collects and sorts the events, the spacebar calls Begin, and each Update processes the active
 * event and advances once that event reports it is finished. activeEventId is 0 by default. Begin
 * sets it to -1 so that the first GoToNextEvent lands on 0, and it ends equal to the event count
 * after the last event exits, which stops playback.
 */
using System.Linq;
using UnityEngine;


namespace Bralerix.Cinematics {
    public class CinematicController: MonoBehaviour {
        public bool showControlsText = true;
        public bool showDebugText;
        public TextMesh txtEvent;
        public TextMesh txtSubtitles;
	
        bool isPlaying;
        CinematicEvent[] cinematicEvents;
        int activeEventId;





        /// <summary>
        /// Setting -1 means GoToNextEvent has no event to exit and enters event 0.
        /// </summary>
        void Begin() {
            activeEventId = -1;
            isPlaying = true;

            if (txtSubtitles != null) {
                txtSubtitles.text = string.Empty;
            }

            GoToNextEvent();
        }


		
        /// <summary>
        /// The current event exits before the next one enters, so its actions see Exit before the
        /// next event's Enter. Running past the last event clears isPlaying and leaves
        /// activeEventId at the array length.
        /// </summary>
        void GoToNextEvent() {
            //Exit current event
            if (activeEventId >= 0) {
                cinematicEvents[activeEventId].Exit();
            }

            //Find next event id
            activeEventId++;
            if (activeEventId >= cinematicEvents.Length) {
                isPlaying = false;
                return;
            }

            //Enter new event
            cinematicEvents[activeEventId].Enter();
        }


		
        void Start() {
            // Sorting by name lets child naming control playback order. Because the comparison is
            // on strings, a name starting with 10 sorts before one starting with 2 unless the
            // numbers are zero-padded.
            cinematicEvents = GetComponentsInChildren<CinematicEvent>().OrderBy(go => go.name).ToArray();

            if (showControlsText == false) {
                if (txtSubtitles != null) {
                    txtSubtitles.gameObject.SetActive(false);
                }

                if (txtEvent != null) {
                    txtEvent.gameObject.SetActive(false);
                }
            }
        }


		
        void Update() {
            //Press spacebar to begin / end
            if (isPlaying == false) {
                if (txtSubtitles != null) {
                    // The id is 0 before any playback and equals the array length after the last
                    // event.
                    if (activeEventId == 0) {
                        txtSubtitles.text = "TAP SPACEBAR TO BEGIN";
                    } else if (activeEventId >= cinematicEvents.Length) {
                        txtSubtitles.text = "THE END";
                    } else {
                        txtSubtitles.text = "TAP SPACEBAR TO CONTINUE";
                    }
                }

                // Pressing space after THE END calls Begin again, which replays the sequence from
                // the first event. Playback then falls through and processes the event in the same
                // frame.
                if (Input.GetKeyDown(KeyCode.Space)) {
                    Begin();
                } else {
                    return;
                }
            }

            //Update any debug text
            if (txtEvent != null) {
                // Visibility is reapplied every frame, so changing showDebugText at runtime takes
                // effect at once. When txtEvent is set, this also overrides the hiding done in
                // Start.
                txtEvent.gameObject.SetActive(showDebugText);
                if (txtSubtitles != null) {
                    txtSubtitles.gameObject.SetActive(showDebugText);
                }
                txtEvent.text = cinematicEvents[activeEventId].eventName + "\n" + cinematicEvents[activeEventId].TimeRemaining().ToString("F2");
            }

            //Process current event
            cinematicEvents[activeEventId].Process();







            //Check if current event is complete
            if (cinematicEvents[activeEventId].IsFinished() == true) {
                GoToNextEvent();
            }
        }
    }
}
