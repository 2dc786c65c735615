/*
 * Weapon indices run from an94 at 0 to xm2010 at 24, so BOMB at 25 follows on directly; NULL is
 * -1.
 */
using UnityEngine;

//武器索引 与Weapons.xml顺序一致, 名字即spriteName
public enum GUNS {
	NULL = -1,
	an94,
	m4a1,
	awp,
	m24,
	svd,
	trg42,
	ak,
	blt,
	as50g,
	m82a1,
	qbu88,
	awm,
	m200,
	wa2000,
	awpaj,
	ak47_gold,
	m249,
	dsr50,
	spas12ex2,
	m4hero,
	sfgun,
	awmglod,
	akhero,
	bltgold,
	xm2010,
	BOMB = 25
}
