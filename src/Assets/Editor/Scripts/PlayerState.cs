/*
 * Player states, valued 0 (IDLE) to 7 (DIE) in declaration order.
 */
using UnityEngine;

//主角状态
public enum PlayerState {
	IDLE,
	SHOOT,
	RUN,
	RELOAD,
	RUNRELOAD,
	INSERT,
	IDLECROUCH,
	DIE
}
