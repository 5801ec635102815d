/*
 * While the cursor highlights this object and the left mouse button is held, sets the linked text
 * to a fixed label every frame.
 */
using UnityEngine;

public class SetPlayerTypeBtn : MonoBehaviour {

    public TextMesh playerType;

    private void Update() {
        if (UICamera.Instance.IsGameObjectHighlighted(gameObject)) {
            if (Input.GetMouseButton(0)) {
                playerType.text = "Clicked";
            }
        }
    }
}
