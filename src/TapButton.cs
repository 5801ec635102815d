/*
 * Base for buttons that react to cursor hover and a left-mouse tap: hover arrives through
 * OnCursorOver and OnCursorAway, and Update turns a press and release made while hovered into Tap.
 * Subclasses supply Dim, Highlight and OnTap, and may hook OnUpdateEnd, which runs every frame.
 */
using UnityEngine;

abstract public class TapButton : MonoBehaviour {
    const float tapDuration = 0.2f;
    public GameObject imgSelected;

    private bool isCursorOver;
    private bool primaryButtonHasBeenPressed;
    private float buttonPressTimer;

    abstract public void Dim();

    abstract public void Highlight();

    abstract protected void OnTap();

    public void OnCursorAway() {
        Dim();
        isCursorOver = false;
    }

    public void OnCursorOver() {
        Highlight();
        isCursorOver = true;
    }

    public void Tap() {
        if (imgSelected != null) {
            imgSelected.SetActive(true);
        }
        OnTap();
    }

    virtual protected void OnUpdateEnd() { }

    private void Awake() {
        if (imgSelected != null) {
          imgSelected.SetActive(false);
        }
    }

    private void Update() {
        if (isCursorOver) {
            // A press is only tracked while the cursor is over the button; each frame's delta time
            // is added to the timer while it is held, and Tap runs on release only if the timer
            // stays below tapDuration.
            if (primaryButtonHasBeenPressed) {
                buttonPressTimer += Time.deltaTime;
                if (Input.GetMouseButtonUp(0)) {
                    primaryButtonHasBeenPressed = false;
                    if (buttonPressTimer < tapDuration) {
                        Tap();
                    }
                }
            } else if (Input.GetMouseButtonDown(0)) {
                primaryButtonHasBeenPressed = true;
                buttonPressTimer = 0.0f;
            }
        }

        OnUpdateEnd();
    }
}
