/*
 * Plays audioClip once per event entry, after delay, on this object's AudioSource. Awake adds an
 * AudioSource if none exists.
 */
using UnityEngine;

namespace Bralerix.Cinematics {
    public class SoundAction : CinematicAction {
        public float delay;
        public AudioClip audioClip;

        AudioSource audioSource;
        bool isPlaying;
        float countdown;






        protected override void OnAwake() {
            audioSource = GetComponent<AudioSource>();
            if (audioSource == null) {
                audioSource = gameObject.AddComponent<AudioSource>();
            }
        }

	
	
	
	
        protected override void OnEnter() {
            isPlaying = false;
            countdown = delay;
        }




        protected override void OnProcess(float percentComplete) {
            // The flag keeps later frames from restarting the clip, and OnEnter clears it so that
            // a re-entry plays the clip again. Exit leaves the sound playing.
            if (isPlaying) {
                return;
            }

            //Countdown for delay
            countdown -= Time.deltaTime;
            if (countdown <= 0f) {
                audioSource.clip = audioClip;
                audioSource.Play();
                isPlaying = true;
            }
        }
	
	
	
	
	
        protected override void OnExit() {
	
        }
    }
}
