/*
 * Keeps a static flag raised from Awake until destruction, which comes once the shared liveTime
 * runs out during play.
 */
using UnityEngine;

// 诱饵: 存在时僵尸去攻击它, 时间到了消失
public class Egg : MonoBehaviour
{
	public static bool bHasEgg = false;
	public static float liveTime = 10;

	void Awake()
	{
		bHasEgg = true;
	}

	void Update()
	{
		if (GameR.gameState != GameState.GAMEPLAY)
		{
			return;
		}
		liveTime -= Time.deltaTime;
		if (liveTime <= 0)
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		bHasEgg = false;
	}
}
