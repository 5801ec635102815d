/*
 * Hides each child mesh that is closer to the main camera than the world origin is, so parts on
 * the camera's side of the centre drop out.
 */
using UnityEngine;

public class HideWhenBlockingCamera : MonoBehaviour
{
	private MeshRenderer[] renderers;

	private void Start()
	{
		renderers = GetComponentsInChildren<MeshRenderer>();
	}

	private void Update()
	{
		bool hideEnabled = false;
		if (ViewManager.Instance == null)
		{
			// Without a ViewManager the hiding stays on.
			hideEnabled = true;
		}
		else
		{
			hideEnabled = ViewManager.Instance.hideWhenBlockingCamera;
		}
		if (hideEnabled)
		{
			float centreDistance = Vector3.Distance(Camera.main.transform.position, Vector3.zero);
			for (int i = 0; i < renderers.Length; i++)
			{
				float rendererDistance = Vector3.Distance(Camera.main.transform.position, renderers[i].transform.position);
				renderers[i].enabled = rendererDistance > centreDistance;
			}
		}
	}
}
