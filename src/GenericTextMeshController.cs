/*
 * Sets the text of one mesh in an Inspector-assigned array by index, logging instead of throwing
 * for out-of-range ids.
 */
using UnityEngine;

public class GenericTextMeshController : MonoBehaviour {

	public TextMesh[] textMeshes;

	public void SetText(int textMeshId, string text) {
		if (textMeshId < 0 || textMeshId >= textMeshes.Length) {
			Debug.LogError(gameObject.name + " does not have text mesh id matching " + textMeshId);
			return;
		}

		textMeshes[textMeshId].text = text;
	}
}
