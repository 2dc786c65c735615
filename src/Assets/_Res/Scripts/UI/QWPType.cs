/*
 * Weapon page filters, valued 0 (ALLWP) to 7 (SUBGUN) in declaration order.
 */
using UnityEngine;

//武器界面的分类
public enum QWPType {
	ALLWP,
	HeavyMachineGun,
	RIFLEWP,
	SHOTGUN,
	SNIPERWP,
	HANDGUN,
	MAINGUN,
	SUBGUN
}
