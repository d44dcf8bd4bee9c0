/*
 * Jitters the object in x and y around the position it held when a shake began, shrinking the
 * jitter to nothing over shakeTime before putting it back; SetShake during a shake only restarts
 * the timer.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraShake : MonoBehaviour
{
	public float shakeTime = 0.3f;
	public float shakeAmount = 0.2f;
	private float localTime;
	private bool bShake;
	private Vector3 originalPos;

	public virtual void SetShake()
	{
		if (!bShake)
			originalPos = transform.position;
		bShake = true;
		localTime = shakeTime;
	}

	public virtual void Update()
	{
		if (!bShake) return;

		localTime -= Time.deltaTime;
		if (localTime <= 0)
		{
			bShake = false;
			transform.position = originalPos;
			return;
		}
		// offsets get smaller as the shake ends
		float amount = shakeAmount * localTime / shakeTime;
		transform.position = originalPos + new Vector3(UnityEngine.Random.Range(-amount, amount), UnityEngine.Random.Range(-amount, amount), 0);
	}
}
