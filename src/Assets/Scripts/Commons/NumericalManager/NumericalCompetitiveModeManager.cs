/*
 * Static formulas for competitive mode: player defense, the end-of-level coin reward, enemy hit
 * chance, attack power, fire intervals and enemy health, most of them scaled by a level number.
 */
using UnityEngine;

public class NumericalCompetitiveModeManager
{
	

    /// <summary>
    /// 玩家防御力
    /// </summary>
	public static float getDefense()
	{
		return 1; 
	}

    /// <summary>
    /// 通关后奖励金币
    /// </summary>
    public static int rewardCoins(int kill, int headkill, float ai)
    {
        // With no kills of either kind the reward is 0, and the flat ai bonus is skipped. For kill
        // 3, headkill 2 and ai 10: 21 + 16.8 + 10 + 25 = 72.8, truncated to 72.
        if (kill + headkill == 0)
        {
            return 0;
        }
        return (int)(kill * 7 + headkill * 7 * 1.2f + ai + 5 * (kill + headkill));
    }
    /// <summary>
    /// 命中几率
    /// </summary>
    public static float getHitRate(float ai)
    {
        // The level wraps every 6, and temp is capped at 0.4, which applies from remainder 4
        // (0.41) onward. Level 8 gives remainder 2 and temp 0.21, so the rate lies between 0.15
        // and 0.36.
        float temp = 0.01f + 0.1f * (BFAndZombieModeManager.curSelectLevel % 6);
        if (temp >= 0.4f)
        {
            temp = 0.4f;
        }
        return 0.15f + UnityEngine.Random.Range(0f, temp);
    }

    public static float getPlayerAtk(int wpIndex)
    {
        return GameR.weaponManager.GetWeapon(wpIndex).attackPower;
    }

    public static float getPlayerDefense(int plevel)
    {
        return 0f;
    }

    /// <summary>
    /// 射击间隔时间
    /// </summary>
    public static float getAK47AttackTimeInterval()
    {
        return 0.1173333f;
    }

    /// <summary>
    /// 关卡难度
    /// </summary>
    public static float getGangsterAKAtk(int level)
    {
        // Simplifies to 6 + 0.18 * level, so level 10 gives 7.8.
        return 6 + 3 * ((float)level + 0.2f * level) / 2 * 0.1f;
    }

    public static float getM4AttackTimeInterval()
    {
        return 0.066f;
    }

    public static float getHandGunAttackTimeInterval()
    {
        return 1;
    }

    public static float getGangsterHGAtk(int level)
    {
        // Simplifies to 18 + 0.18 * level.
        return 18 + 3 * ((float)level + 0.2f * level) / 2 * 0.1f;
    }

    /// <summary>
    /// 怪物血量
    /// </summary>
    public static float getGangsterHp(int level)
    {
        if (level >= 20)
        {
            level = 20;
        }
        // Simplifies to 60 + 33 * level, so level 5 gives 225. Levels from 20 up are clamped to
        // 720 and then randomised between 576 and 864.
        float hp = 60 + 30 * ((float)level + 0.1f * level) / 1;
        if (level >= 20)
        {
            hp = UnityEngine.Random.Range(0.8f * hp, 1.2f * hp);
        }
        return hp;
    }
}
