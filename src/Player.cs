/*
 * Holds the player's hp, power and defence in public fields that Unity serializes, and exposes
 * each through a property that reads and writes the same field with no validation.
 */
using UnityEngine;
/// <summary>
/// 玩家的基本属性
/// </summary>
public class Player : MonoBehaviour {

    public int hp;
    public int power;
    public int defence;

    public int HP
    {
        get
        {
            return hp;
        }
        set
        {
            hp = value;
        }
    }

    public int Power
    {
        get
        {
            return power;
        }
        set
        {
            power = value;
        }
    }

    public int Defence
    {
        get
        {
            return defence;
        }
        set
        {
            defence = value;
        }
    }

}
