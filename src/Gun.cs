/*
 * Holds one gun's id, display name, sprite name, purchase flag, level, damage, bullet count, fire
 * rate and reload value. Each value is exposed through a get/set property that stores it as given,
 * with no range checks or side effects.
 */
using UnityEngine;

/// <summary>
/// 枪的属性
/// </summary>
public class Gun{
    
    private int id;
    private string name;
    private string spriteName;
    private bool isBuy;
    private int level;
    private int damage;
    private int bullet;
    private float rate;
    private float reload;

    public int ID
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public string SpriteName
    {
        get
        {
            return spriteName;
        }
        set
        {
            spriteName = value;
        }
    }

    /// <summary>
    /// Only stores the purchase flag; nothing in this class saves it or reacts when it changes.
    /// </summary>
    public bool IsBuy
    {
        get
        {
            return isBuy;
        }
        set
        {
            isBuy = value;
        }
    }

    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
        }
    }

    /// <summary>
    /// Reads and writes the damage field; callers must use the property's spelling as written.
    /// </summary>
    public int Damege
    {
        get
        {
            return damage;
        }
        set
        {
            damage = value;
        }
    }

    public int Bullet
    {
        get
        {
            return bullet;
        }
        set
        {
            bullet = value;
        }
    }

    /// <summary>
    /// Rate and Reload are plain floats; this class fixes neither their units nor their ranges.
    /// </summary>
    public float Rate
    {
        get
        {
            return rate;
        }
        set
        {
            rate = value;
        }
    }

    public float Reload
    {
        get
        {
            return reload;
        }
        set
        {
            reload = value;
        }
    }
}
