/*
 * Names three guns; by default their underlying values are 0, 1 and 2.
 */
using UnityEngine;

//匪徒持枪类型
public enum GType {
	GTAK47,
	GHANDGUN,
	GTM4
}
