/*
 * Three named states, with default underlying values 0, 1 and 2.
 */
using UnityEngine;

//匪徒所处的状态
public enum GGameState {
	Safe,
	Fight,
	Hide
}
