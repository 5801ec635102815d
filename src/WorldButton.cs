/*
 * A world-space button that, when tapped through CursorTarget, broadcasts OnButtonTap with itself
 * to menuObject and its children, and can be shown as selected by moving it and changing its
 * material.
 */
using UnityEngine;

public class WorldButton : CursorTarget
{
    public GameObject menuObject;
    public Vector3 selectedOffset;
    public bool isSelected { get; private set; }
    private Material baseMaterial;
    private Vector3 basePosition;

    public override void OnCursorTap() {
        // RequireReceiver makes Unity log an error if no receiver handles OnButtonTap.
        menuObject.BroadcastMessage("OnButtonTap", gameObject, SendMessageOptions.RequireReceiver);
    }

    /// <summary>
    /// The offset is applied to the position captured in Awake, so repeated calls never add up; a
    /// null material keeps the current one, and deselecting restores the material captured in
    /// Awake.
    /// </summary>
    public void SetSelected(bool isSelected, Material buttonMaterial = null) {
        this.isSelected = isSelected;
        if (isSelected) {
            transform.localPosition = basePosition + selectedOffset;
            if (buttonMaterial != null) {
                GetComponent<MeshRenderer>().material = buttonMaterial;
            }
        } else {
            transform.localPosition = basePosition;
            GetComponent<MeshRenderer>().material = baseMaterial;
        }
    }

    private void Awake() {
        basePosition = transform.localPosition;
        if (GetComponent<MeshRenderer>()) {
            baseMaterial = GetComponent<MeshRenderer>().material;
        }
    }
}
