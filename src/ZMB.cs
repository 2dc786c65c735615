/*
 * Zombie, the default, versus Boss; Zombie.Killed counts and checks each kind separately.
 */
using UnityEngine;

//僵尸类型
public enum ZMB {
	Zombie,
	Boss
}
