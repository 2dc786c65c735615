/*
 * Four weapon categories, All first, so default(TypeGun) is All.
 */
using UnityEngine;

public enum TypeGun
{
	All,
	GUN,
	SNIPE,
	ITEM
}
