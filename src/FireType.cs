using UnityEngine;

/// <summary>
/// 射击类型
/// </summary>
public enum FireType
{
    HandGun,
    Ak,
    M4,
    MG3,
    SfGun,
    Blt,
    Trg,
    M249
}
