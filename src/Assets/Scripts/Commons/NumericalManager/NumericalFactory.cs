/*
 * Sets a gangster's or zombie's combat stats for the level in
 * BFAndZombieModeManager.curSelectLevel, using the competitive-mode tables. Blood and full blood
 * get the same value, so the unit starts at full health. Gangsters pick attack and interval by gun
 * type. Zombies scale the gangster hp and AK attack.
 */
using UnityEngine;

public class NumericalFactory
{
	/// <summary>
	/// 匪徒数值: 血量、攻击力、攻击间隔、命中率、防御
	/// </summary>
	public static void EquipGNumerical(Gangster g)
	{
		int level = BFAndZombieModeManager.curSelectLevel;
		float hp = NumericalCompetitiveModeManager.getGangsterHp(level);
		g.SetBlood(hp);
		g.SetFullBlood(hp);
		if (g.gtType == GType.GHANDGUN)
		{
			g.SetAttackforce(NumericalCompetitiveModeManager.getGangsterHGAtk(level));
			g.SetAttackTimeInterval(NumericalCompetitiveModeManager.getHandGunAttackTimeInterval());
		}
		else
		{
			g.SetAttackforce(NumericalCompetitiveModeManager.getGangsterAKAtk(level));
			g.SetAttackTimeInterval(NumericalCompetitiveModeManager.getAK47AttackTimeInterval());
		}
		g.SetHitPlayRandom(NumericalCompetitiveModeManager.getHitRate(g.roleAi));
		g.SetDefense(NumericalCompetitiveModeManager.getDefense());
	}

	/// <summary>
	/// 僵尸数值, Boss更强
	/// </summary>
	public static void EquipZNumerical(Zombie z)
	{
		int level = BFAndZombieModeManager.curSelectLevel;
		float hp = NumericalCompetitiveModeManager.getGangsterHp(level);
		float atk = NumericalCompetitiveModeManager.getGangsterAKAtk(level);
		// For example, base hp 100 and attack 10 give a boss 500 hp and 20 attack every 2.5 s, and
		// a normal zombie 80 hp and 5 attack every 2 s.
		if (z.zmb == ZMB.Boss)
		{
			hp *= 5;
			atk *= 2;
			z.SetAttackTimeInterval(2.5f);
		}
		else
		{
			hp *= 0.8f;
			atk *= 0.5f;
			z.SetAttackTimeInterval(2f);
		}
		z.SetBlood(hp);
		z.SetFullBlood(hp);
		z.SetAttackforce(atk);
		z.SetHitPlayRandom(0.8f);
		z.SetDefense(NumericalCompetitiveModeManager.getDefense());
	}
}
