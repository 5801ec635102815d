/*
 * Both Unity callbacks are empty, so this component has no effect.
 */
using UnityEngine;

public class ScreenshotCamera : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
