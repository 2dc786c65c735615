/*
 * Setting the static isshakeCamera starts a shake that the next Update consumes. For duration
 * seconds, each frame replaces the previous random x/y offset of up to amount, and once time runs
 * out the last offset is removed.
 */
using UnityEngine;
/// <summary>
/// 手枪射击时抖动一次 (只叠加偏移)
/// </summary>
public class CameraShake2 : MonoBehaviour {

	public static bool isshakeCamera = false;

	public float amount = 0.05f;
	public float duration = 0.1f;

	private Vector3 offset = Vector3.zero;
	private float shakeTime;

	void Update()
	{
		transform.localPosition = transform.localPosition - offset;
		offset = Vector3.zero;
		if (isshakeCamera)
		{
			isshakeCamera = false;
			shakeTime = duration;
		}
		if (shakeTime > 0f)
		{
			shakeTime -= Time.deltaTime;
			offset = new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
			transform.localPosition = transform.localPosition + offset;
		}
	}
}
