/*
 * Game modes, valued 0 (CompetitiveMode) to 4 (KnifeMode) in declaration order.
 */
using UnityEngine;

//游戏模式
public enum GameMode {
	CompetitiveMode,
	EliteMode,
	ZombieMode,
	SniperMode,
	KnifeMode
}
