/*
 * Holds one shop prop's stats and keeps its damage and count in PreviewLabs PlayerPrefs under keys
 * made of a prefix plus the sprite name. Setters called with binit true only seed a value when no
 * key exists yet, so saved progress survives the seeding. initProp later reads both values back
 * into the fields. The sprite name must be set before these calls, because every key is built from
 * it.
 */
using System;
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;


public class PropR 
{
	
	//道具的父类 里面包含绝大多数道具的属性

	public const String PropDamage="P.damage";
	public const String PropCount="P.count";
	public PropsClassify pc;//道具类型	
	public String name;	//道具名字 
	public String spriteName;//道具显示图片名
	public int pricetmp;		//道具价格
	public String desc; //道具描述 
	public int power;//道具能力
	public int damage;//道具伤害
	public int count;//道具个数
	public int resistance;//抵抗能力
	public GameObject pref;//道具游戏预设
	public int index;//道具列表序号
	
	/// <summary>
	/// The stored field is the price minus 5656, and the getter adds it back. For example, setting
	/// 300 stores -5356 and reading gives 300 again.
	/// </summary>
	public int price{
		get{return pricetmp+5656;}
		set{pricetmp=value-5656;}
	}
	
	public PropsClassify getPc() {
		return pc;
	}
	public void setPc(PropsClassify pc) {
		this.pc = pc;
	}
	
	public String getSpriteName() {
		return this.spriteName;
	}
	public void setSpriteName(String spriteName) {
		this.spriteName = spriteName;
	}
	
	public String getName() {
		return name;
	}
	public void setName(String name) {
		this.name = name;
	}
		
	public String getDesc() {
		return desc;
	}
	public void setDesc(String desc) {
		this.desc = desc;
	}
		
	public int getCount() {
		return count;
	}
	/// <summary>
	/// Negative counts are clamped to 0 before anything is stored. With binit true, an existing
	/// saved count is left alone and the field is not touched, so initProp must run afterwards to
	/// load it. With binit false, the field and the saved value are both overwritten and flushed.
	/// </summary>
	public void setCount(int count,bool binit) {
		if(count<0) {
			count=0;
		}
		
		if(binit) {		
			if(!PlayerPrefs.HasKey(PropCount+spriteName)) {
				this.count = count;
				PlayerPrefs.SetInt(PropCount+spriteName, count);
				PlayerPrefs.Flush();
			}
		}else {
			this.count = count;
			PlayerPrefs.SetInt(PropCount+spriteName, count);
			PlayerPrefs.Flush();
		}
	}
		
	public int getPrice() {
		return price;
	}
	public void setPrice(int price) {
		this.price = price;
	}
		
	public int getPower() {
		return power;
	}
	public void setPower(int power) {
		this.power = power;
	}
		
	public int getDamage() {
		return damage;
	}
	/// <summary>
	/// Uses the same seed-or-overwrite rule as setCount, but damage is not clamped, so negative
	/// values are stored as given.
	/// </summary>
	public void setDamage(int damage,bool binit) {
		if(binit) {
			if(!PlayerPrefs.HasKey(PropDamage+spriteName)) {
				this.damage = damage;
				PlayerPrefs.SetInt(PropDamage+spriteName, damage);
				PlayerPrefs.Flush();
			}
		}else {
			this.damage = damage;
			PlayerPrefs.SetInt(PropDamage+spriteName, damage);
			PlayerPrefs.Flush();
			
		}
	}
		
	public int getResistance() {
		return resistance;
	}
	public void setResistance(int resistance) {
		this.resistance = resistance;
	}
		
	public GameObject getPref() {
		return pref;
	}
	public void setPref(GameObject go) {
		pref = go;
	}
	
	public void setIndex(int index) {
		this.index = index;
	}
	
	/// <summary>
	/// A key that was never written gives 0 for both damage and count.
	/// </summary>
	public void initProp() {
		damage=PlayerPrefs.GetInt(PropDamage+spriteName,0);
		count=PlayerPrefs.GetInt(PropCount+spriteName,0);	
	}
}
