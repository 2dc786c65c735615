/*
 * Removes last frame's offset before adding a new random one of up to shake on x and y. With
 * decrease 0.5, a shake of 0.2 fades out in 0.4 s.
 */
using UnityEngine;
/// <summary>
/// 连射时镜头抖动, shake 逐渐衰减 (只叠加偏移, 不影响相机本身的移动)
/// </summary>
public class CameraShake : MonoBehaviour {

	public float shake = 0f;
	public float decrease = 0.5f;

	private Vector3 offset = Vector3.zero;

	void Update()
	{
		transform.localPosition = transform.localPosition - offset;
		offset = Vector3.zero;
		if (shake > 0f)
		{
			offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * shake;
			transform.localPosition = transform.localPosition + offset;
			shake -= Time.deltaTime * decrease;
		}
		else
		{
			shake = 0f;
		}
	}
}
