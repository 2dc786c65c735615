using System;

public class PropsClassify {

	public static String PC_NEW_AIDKITS="pcNewAidKits";//新医药箱类型
	public static String PC_NEW_BULLETBOX="pcNewBulletbox";//新子弹箱类型
	public static String PC_ADDEDATTACKS="pcAddedAttacks";//加伤类型
	public static String PC_AIDKITS="pcAidKits";//医药箱类型
	public static String PC_BULLETBOX="pcBulletbox";//子弹箱类型
	public static String PC_AIDGRENADE="pcAidGrenade";//辅助手雷类型
	public static String PC_GRENADE="pcGrenade";//手雷类型
}
