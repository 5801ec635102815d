/*
 * Jitters this object's position and rotation with an intensity that fades linearly to zero over
 * the shake, disabling itself when done.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	private const float baseIntensity = 0.025f;

	private const float standardDuration = 0.5f;

	private float shakeTimer;

	private float shakeDuration;

	public void Shake(float duration = standardDuration)
	{
		shakeTimer = duration;
		shakeDuration = duration;
		base.enabled = true;
	}

	private void Awake()
	{
		// Starts disabled so LateUpdate only runs after Shake enables it.
		base.enabled = false;
	}

	private void LateUpdate()
	{
		shakeTimer -= Time.deltaTime;
		if (shakeTimer < 0f)
		{
			shakeTimer = 0f;
		}
		// For example, 0.25 s left of 0.5 s gives 0.5 × 0.025 = 0.0125.
		float intensity = (shakeTimer / shakeDuration) * baseIntensity;
		base.transform.position += Random.insideUnitSphere * intensity;
		base.transform.rotation = new Quaternion(base.transform.rotation.x + Random.Range(0f - intensity, intensity) * 0.2f, base.transform.rotation.y + Random.Range(0f - intensity, intensity) * 0.2f, base.transform.rotation.z + Random.Range(0f - intensity, intensity) * 0.2f, base.transform.rotation.w + Random.Range(0f - intensity, intensity) * 0.2f);
		// Clamping the timer to zero above lets this test hit exactly.
		if (shakeTimer == 0f)
		{
			base.enabled = false;
		}
	}
}
