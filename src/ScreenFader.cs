/*
 * Fades the screen to or from a solid color by drawing a screen-sized quad in front of a dedicated
 * child camera and animating the alpha of its material's _Color. Awake sizes the quad to the
 * orthographic view and hides both the quad and the camera. FadeInFromColor and FadeOutToColor set
 * the start and end colors, then call Fade, which shows the overlay and, for a positive duration,
 * enables this component so Update interpolates until done. A fade-in hides the overlay when it
 * ends, while a fade-out leaves it covering the screen.
 */
using UnityEngine;

public class ScreenFader : MonoBehaviour {
    public static ScreenFader Instance;
    private bool isFadingIn;
    private Camera thisCamera;
    private Color beginColor;
    private Color deltaColor;
    private Color endColor;
    private float timer;
    private float duration;
    private MeshRenderer meshRenderer;

    public bool isFading {
        // Update only runs while a timed fade is in progress, so the component's enabled flag
        // doubles as the fading state.
        get { return enabled; }
    }

    public void FadeInFromColor(Color targetColor, float duration) {
        beginColor = new Color(targetColor.r, targetColor.g, targetColor.b, 1.0f);
        endColor = new Color(targetColor.r, targetColor.g, targetColor.b, 0.0f);
        isFadingIn = true;
        Fade(duration);
    }

    public void FadeOutToColor(Color targetColor, float duration = 1.0f) {
        beginColor = new Color(targetColor.r, targetColor.g, targetColor.b, 0.0f);
        endColor = new Color(targetColor.r, targetColor.g, targetColor.b, 1.0f);
        isFadingIn = false;
        Fade(duration);
    }

    private void Awake() {
        Instance = this;
        thisCamera = transform.GetComponentInChildren<Camera>();
        meshRenderer = transform.GetComponentInChildren<MeshRenderer>();
        // Sizes the quad to fill the view: with orthographicSize 5 on a 1920x1080 screen, height
        // is 10 and width is 10 × 1920 / 1080 ≈ 17.8 world units.
        float screenHeight = thisCamera.orthographicSize * 2.0f;
        float screenWidth = screenHeight * Screen.width / Screen.height;
        meshRenderer.transform.localScale = new Vector3(screenWidth, screenHeight, 1.0f);
        // Stays disabled until Fade starts a timed fade, which also keeps Update from ever
        // dividing by a zero duration.
        enabled = false;
        meshRenderer.enabled = false;
        thisCamera.gameObject.SetActive(false);
    }

    private void Fade(float duration) {
        meshRenderer.enabled = true;
        thisCamera.gameObject.SetActive(true);

        // A zero or negative duration applies the end color at once and stops any running fade's
        // Update, so the quad and camera stay active, at alpha 0 after an instant fade-in.
        if (duration <= 0.0f) {
            meshRenderer.material.SetColor("_Color", endColor);
            enabled = false;
        } else {
            meshRenderer.material.SetColor("_Color", beginColor);
            deltaColor = endColor - beginColor;
            this.duration = duration;
            timer = 0.0f;
            enabled = true;
        }
    }

    private void Update() {
        // The clamp makes delta end at exactly 1; e.g. duration 0.3 and timer 0.15 give delta 0.5,
        // halfway between the begin and end alpha.
        timer = Mathf.Clamp(timer + Time.deltaTime, 0.0f, duration);
        float delta = timer / duration;
        Color newColor = beginColor + delta * deltaColor;
        meshRenderer.material.SetColor("_Color", newColor);
        if (delta >= 1.0f) {
            if (isFadingIn) {
                meshRenderer.enabled = false;
                thisCamera.gameObject.SetActive(false);
            }
            enabled = false;
        }
    }
}
