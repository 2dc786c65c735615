/*
 * Returns kill progress as a fraction capped at 1, where each headshot counts 1.5 (total
 * truncated) toward a goal of 7 + exp. For example, 4 kills, 2 headshots and exp 3 give 7/10 =
 * 0.7.
 */
using UnityEngine;

public class NumericalExp
{
    //击杀数量
    //大头
    //经验
    //百分比
    /// <summary>
    /// 经验， 当前击杀数系数，、大头系数，已经通关经验
    /// </summary>
    public static float getExp(int kills, int headshots, float exp)
    {
        float allExp = 7 + exp;
        int ckills = kills + (int)(headshots * 1.5);
        if (ckills >= allExp)
        {
            return 1;
        }
        else
        {
            return ckills / allExp;
        }
    }
}
