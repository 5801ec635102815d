/*
 * Singleton for the UI camera: it makes sure a Cursor component exists, answers whether a given
 * object is the cursor's highlighted object, and maps screen fractions to world positions on the
 * orthographic view.
 */
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static UICamera Instance;
    public Cursor cameraCursor { get; private set; }

    /// <summary>
    /// pctX and pctY run from 0 to 1, starting at the left and the top; e.g. orthographicSize 5 and
    /// pctY 0.25 give (0.25 − 0.5) × 10 = −2.5, so y = camera y + 2.5. X is centered on world 0,
    /// not on the camera's x.
    /// </summary>
    public Vector3 GetScreenPosition(float pctX, float pctY) {
        float screenHeight = gameObject.GetComponent<Camera>().orthographicSize * 2.0f;
        float screenWidth = screenHeight * ((float)Screen.width / Screen.height);
        Vector3 camBaseWorld = new Vector3(0.0f, transform.position.y, 0.0f);
        float pressAmountHorizontal = (pctX - 0.5f) * screenWidth;
        float pressAmountVertical = (pctY - 0.5f) * screenHeight;
        return new Vector3(
                camBaseWorld.x + pressAmountHorizontal,
                camBaseWorld.y - pressAmountVertical,
                0.0f);
    }

    public bool IsGameObjectHighlighted(GameObject targetObject) {
        if (cameraCursor.highlightedObject == null) {
            return false;
        }
        return cameraCursor.highlightedObject.Equals(targetObject);
    }

    public void SetVisible(bool isVisible) {
        GetComponent<Camera>().enabled = isVisible;
    }

    private void Awake() {
        Instance = this;
        if (GetComponent<Cursor>()) {
            cameraCursor = GetComponent<Cursor>();
        } else {
            cameraCursor = gameObject.AddComponent<Cursor>();
        }
    }
}
