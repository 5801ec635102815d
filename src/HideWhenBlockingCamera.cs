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
		bool flag = false;
		if (ViewManager.Instance == null)
		{
			flag = true;
		}
		else
		{
			flag = ViewManager.Instance.hideWhenBlockingCamera;
		}
		if (flag)
		{
			float num = Vector3.Distance(Camera.main.transform.position, Vector3.zero);
			for (int i = 0; i < renderers.Length; i++)
			{
				float num2 = Vector3.Distance(Camera.main.transform.position, renderers[i].transform.position);
				renderers[i].enabled = num2 > num;
			}
		}
	}
}
