using UnityEngine;

public class NumericalZombieModeManager
{
	/// <summary>
	/// 是否Boss关 (每页6关，最后一关是Boss)
	/// </summary>
	private static bool isBossLevel(int level)
	{
		return level % 6 == 0;
	}

	/// <summary>
	/// 匪徒数量 (每页第2、4关)
	/// </summary>
	public static int getEnemyCountGangster(int level)
	{
		if (level % 6 != 2 && level % 6 != 4)
		{
			return 0;
		}
		int count = 3 + level / 3;
		if (count >= 12)
		{
			count = 12;
		}
		return count;
	}

	/// <summary>
	/// 僵尸数量 (非Boss)
	/// </summary>
	public static int getEnemyCountUnBoss(int level)
	{
		if (level % 6 == 2)
		{
			return 0;
		}
		int count = 6 + level;
		if (count >= 40)
		{
			count = 40;
		}
		return count;
	}

	/// <summary>
	/// 中等Boss数量 (在Boss关的Boss波里出现, 算在getEnemyCountBoss中)
	/// </summary>
	public static int getEnemyCountMediumBoss(int level)
	{
		if (!isBossLevel(level))
		{
			return 0;
		}
		int count = level / 12;
		if (count >= 3)
		{
			count = 3;
		}
		return count;
	}

	/// <summary>
	/// Boss数量 (终极Boss 1个 + 中等Boss)
	/// </summary>
	public static int getEnemyCountBoss(int level)
	{
		if (!isBossLevel(level))
		{
			return 0;
		}
		return 1 + getEnemyCountMediumBoss(level);
	}

	/// <summary>
	/// 每一波出现的数量
	/// </summary>
	public static int getZombieCount(int wave, ZMB zmb, int level)
	{
		int count = 2 + wave / 2 + level / 10;
		if (count >= 5)
		{
			count = 5;
		}
		return count;
	}

	/// <summary>
	/// 防御等级增加的血量 (超过关卡等级的部分减半)
	/// </summary>
	public static float getPlayerDefense(int defLevel, int level)
	{
		if (defLevel > level)
		{
			return level * 10f + (defLevel - level) * 5f;
		}
		return defLevel * 10f;
	}

	/// <summary>
	/// 升级到该防御等级需要的金币
	/// </summary>
	public static int needCoinsUpgrade(int toDefLevel)
	{
		return 300 + 200 * toDefLevel;
	}

	/// <summary>
	/// 击杀一个敌人的奖励金币 (中弹越少奖励越多)
	/// </summary>
	public static int rewardCoins(int hitedCount)
	{
		int coins = 10 - hitedCount;
		if (coins <= 3)
		{
			coins = 3;
		}
		return coins;
	}
}
