/*
 * Shows a set of mesh renderers for a time after a delay, optionally fading their material alpha
 * in and out, using a state machine stepped by OnProcess. OnAwake records each renderer's color at
 * full and zero alpha and hides the renderers. OnEnter resets the countdown, timer and state. Each
 * frame then moves through Transparent, FadingIn, Opaque, FadingOut and Finished, skipping a fade
 * state when fadeIn or fadeOut is off. The event's percentComplete is ignored, so all timing comes
 * from delay, fadeDuration and visibleDuration.
 */
using UnityEngine;


namespace Bralerix.Cinematics {
    public class MaterialFadeAction : CinematicAction {
        public float delay;
        public MeshRenderer[] meshRenderers;
        public bool fadeIn = true;
        public bool fadeOut = true;
        public float fadeDuration = 1f;
        public float visibleDuration = 5f;
	
        /// <summary>
        /// These arrays are indexed like meshRenderers. The two arrays differ only in alpha and are
        /// taken from each material's color at Awake.
        /// </summary>
        Color[] opaqueColors;
        Color[] transparentColors;

        float countdown;
        float timer;
        State state;





        protected override void OnAwake() {
            opaqueColors = new Color[meshRenderers.Length];
            transparentColors = new Color[meshRenderers.Length];

            for (int i = 0; i < meshRenderers.Length; i++) {
                // Reading .material gives the renderer its own material instance, so fading one
                // renderer leaves others that share the material unchanged.
                Color color = meshRenderers[i].material.color;
                opaqueColors[i] = new Color(color.r, color.g, color.b, 1f);
                transparentColors[i] = new Color(color.r, color.g, color.b, 0f);
            }

            for (int i = 0; i < meshRenderers.Length; i++) {
                // The renderers stay hidden until the delay in the Transparent state runs out.
                meshRenderers[i].enabled = false;
            }
        }






        protected override void OnEnter() {
            countdown = delay;
            timer = 0f;
            // Each entry restarts at Transparent. The timer is shared by the fade-in and fade-out
            // phases.
            state = State.Transparent;
        }
	
	
	
	
	
        protected override void OnProcess(float percentComplete) {
            float percent = 0f;
            switch (state) {
                //Transparent, countdown to fade in
                case State.Transparent:
                    countdown -= Time.deltaTime;
                    // The renderers are enabled whether or not fadeIn is set. Without fadeIn they
                    // appear at once with their material's current color.
                    if (countdown <= 0f) {
                        for (int i = 0; i < meshRenderers.Length; i++) {
                            meshRenderers[i].enabled = true;
                        }

                        if (fadeIn == true) {
                            for (int i = 0; i < meshRenderers.Length; i++) {
                                // Alpha is set to zero before the first visible frame, so the fade
                                // starts from fully transparent.
                                meshRenderers[i].material.SetColor("_Color", transparentColors[i]);
                            }
                            state = State.FadingIn;
                        } else {
                            // visibleDuration covers the opaque hold plus the fade-out, so the
                            // fade time is taken off the hold. For example, visibleDuration 5 and
                            // fadeDuration 1 hold opaque for 4 seconds and then fade for 1.
                            countdown = visibleDuration;
                            if (fadeOut == true) {
                                countdown -= fadeDuration;
                            }
                            state = State.Opaque;
                        }
                    }

                    break;

                //Fade in to opaque
                case State.FadingIn:
                    timer += Time.deltaTime;
                    // For example, fadeDuration 1 and timer 0.25 give alpha 0.25.
                    percent = Mathf.Clamp01(timer / fadeDuration);
                    for (int i = 0; i < meshRenderers.Length; i++) {
                        meshRenderers[i].material.SetColor("_Color", Color.Lerp(transparentColors[i], opaqueColors[i], percent));
                    }

                    if (percent >= 1f) {
                        // This uses the same hold calculation as the branch without fadeIn.
                        countdown = visibleDuration;
                        if (fadeOut == true) {
                            countdown -= fadeDuration;
                        }
                        state = State.Opaque;
                    }

                    break;

                //Opaque, countdown to start to fade out
                case State.Opaque:
                    countdown -= Time.deltaTime;
                    if (countdown <= 0f) {
                        if (fadeOut == true) {
                            for (int i = 0; i < meshRenderers.Length; i++) {
                                // Full alpha is set before fading out because the path without
                                // fadeIn never set the color. The timer is reset because FadingIn
                                // left it at or past fadeDuration.
                                meshRenderers[i].material.SetColor("_Color", opaqueColors[i]);
                            }
                            timer = 0f;
                            state = State.FadingOut;
                        } else {
                            for (int i = 0; i < meshRenderers.Length; i++) {
                                meshRenderers[i].enabled = false;
                            }
                            state = State.Finished;
                        }
                    }

                    break;

                //Fade out to transparent
                case State.FadingOut:
                    timer += Time.deltaTime;
                    percent = Mathf.Clamp01(timer / fadeDuration);
                    if (percent < 1f) {
                        for (int i = 0; i < meshRenderers.Length; i++) {
                            meshRenderers[i].material.SetColor("_Color", Color.Lerp(opaqueColors[i], transparentColors[i], percent));
                        }
                    } else {
                        // On the frame the fade completes, the renderers are hidden instead of
                        // being drawn at zero alpha.
                        for (int i = 0; i < meshRenderers.Length; i++) {
                            meshRenderers[i].enabled = false;
                        }
                        state = State.Finished;
                    }

                    break;
            }
        }
	
	
	
	



        protected override void OnExit() {
	
        }










        /// <summary>
        /// Finished has no case in OnProcess, so the action stays idle with its renderers hidden
        /// until OnEnter resets the state.
        /// </summary>
        enum State {
            Transparent,
            FadingIn,
            Opaque,
            FadingOut,
            Finished
        }
    }
}
