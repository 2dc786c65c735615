/*
 * Picks a random gun the player has not activated, trying the easy tier list first and falling
 * back to the harder one. Indices refer to positions in the weapon manager's list. The shared wrAl
 * list collects candidates and is emptied at the start of each public call.
 */
using System;
using UnityEngine;
using System.Collections;

public class WeaponRecommend {
	
	//推荐武器类 用来给予玩家推荐它没有的武器
	
	public static int[] WR1 = new int[]{1, 22,2,5,10,16,19};//第一难度推荐枪支列表索引
	public static int[] WR2 = new int[]{7,8,9,11,12,13,14,15,17,18,20,21,23,24,0,4};//第二难度推荐枪支列表
	
	public static ArrayList wrAl=new ArrayList();
	//返回给玩家推荐任意一把没有的武器的WEAPONS中的索引值
	public static int getRecommendWeaponIndex() {
		wrAl.Clear();//避免因为多次访问该方法导致列表空间过大, 每次重新获取都要先清空,保证节省空间
		int index=getRecommendWeaponIndex(WeaponRecommend.WR1);
		if(index>=0) {
			return index;
		}else {
			return getRecommendWeaponIndex(WeaponRecommend.WR2);
		}
	}
	
	/// <summary>
	/// Collects every inactive gun from the given list and returns one of them at random.
	/// Random.Range with int arguments excludes the upper bound. For example, if 5 and 10 are
	/// inactive, wrAl holds {5,10} and r is 0 or 1. If all are active, the result is -1, and after
	/// both tiers -1 reaches the caller.
	/// </summary>
	private static int getRecommendWeaponIndex(int[] WR) {
		for(int i=0;i<WR.Length;i++) {
			WeaponR wr=GameR.weaponManager.GetWeapon(WR[i]);
			if(!wr.active) {
				wrAl.Add(WR[i]);
			}
		}
		if(wrAl.Count>0) {
			int r=UnityEngine.Random.Range(0,wrAl.Count);
			return (int)wrAl[r];
		}		
		return -1;
	}
}
