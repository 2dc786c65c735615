/*
 * Returns the horizontal distance between two points, ignoring height; for example, (0,5,0) and
 * (3,-2,4) give 5.
 */
using UnityEngine;

public class ToolsR {

	public static  float Distance2Pos(Vector3 pos1,Vector3 pos2) {
		pos1.y=pos2.y=0;
		return Vector3.Distance(pos1,pos2);
	}
}
