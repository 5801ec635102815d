/*
 * Shows a label above a world point: a line rises lineHeight units from this object, with the
 * background and text at its top. Every frame the object turns to match the main camera's yaw so
 * the label faces the viewer.
 */
using UnityEngine;

public class BattleActionDisplay : MonoBehaviour {

	public GameObject bkgHolder;
	public LineRenderer line;
	public TextMesh txtDescription;
	public float lineHeight;

	public void SetDescription(string text)
	{
		txtDescription.text = text;
		// The background is scaled to the rendered text's bounds plus padding (0.4 wide, 0.2
		// tall), so a 2 x 0.5 text gives a 2.4 x 0.7 background.
		MeshRenderer mr = txtDescription.GetComponent<MeshRenderer>();
		bkgHolder.transform.localScale = new Vector3(mr.bounds.size.x + 0.4f, mr.bounds.size.y + 0.2f, 1.0f);
	}

	void Start () {
		bkgHolder.transform.position = transform.position + Vector3.up * lineHeight;
		txtDescription.transform.position = transform.position + Vector3.up * (lineHeight + 0.1f);
		line.SetPosition(0, transform.position);
		line.SetPosition(1, transform.position + Vector3.up * lineHeight);
		transform.rotation = Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
	}
}
