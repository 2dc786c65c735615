/*
 * Six prop categories, held in PropR.pc to tell item kinds apart.
 */
using System;

public enum PropsClassify {
	Gloves, Armor, Medical, Grenade, Decoy, Radar
}
