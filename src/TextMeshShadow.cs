/*
 * Gives a TextMesh a drop shadow by creating a child copy in the shadow color, placed slightly
 * behind the original and offset from it.
 */
using UnityEngine;

public class TextMeshShadow : MonoBehaviour {
    public Vector2 offset;
    public Color shadowColor = Color.black;
    private TextMesh parentTextMesh;
    private TextMesh shadowTextMesh;

    /// <summary>
    /// The shadow does not follow text changes on its own; call this after changing the parent's
    /// text.
    /// </summary>
    public void UpdateTextMeshShadow() {
        if (shadowTextMesh) {
            shadowTextMesh.text = parentTextMesh.text;
        }
    }

    /// <summary>
    /// Does nothing without a TextMesh on this object. The copy sits 0.1 units further along world
    /// z and is moved offset.x right and offset.y down, so offset (0.05, 0.05) puts it 0.05 right
    /// and 0.05 below. It reuses this renderer's material and copies the font and layout settings.
    /// </summary>
    private void Awake() {
        if (GetComponent<TextMesh>()) {
            parentTextMesh = GetComponent<TextMesh>();
            GameObject textObj = new GameObject("shadow");
            textObj.layer = gameObject.layer;
            textObj.transform.position = gameObject.transform.position + Vector3.forward * 0.1f + Vector3.down * offset.y + Vector3.right * offset.x;
            textObj.transform.parent = transform;
            MeshRenderer renderer = textObj.AddComponent<MeshRenderer>();
            renderer.material = GetComponent<MeshRenderer>().material;
            shadowTextMesh = textObj.AddComponent<TextMesh>();
            shadowTextMesh.text = parentTextMesh.text;
            shadowTextMesh.font = parentTextMesh.font;
            shadowTextMesh.fontSize = parentTextMesh.fontSize;
            shadowTextMesh.fontStyle = parentTextMesh.fontStyle;
            shadowTextMesh.characterSize = parentTextMesh.characterSize;
            shadowTextMesh.color = shadowColor;
            shadowTextMesh.anchor = parentTextMesh.anchor;
            shadowTextMesh.alignment = parentTextMesh.alignment;
        }
    }
}
