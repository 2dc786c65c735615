/*
 * Describes one gun: stats filled in from XML, plus bullets, clips, active and level persisted in
 * PreviewLabs PlayerPrefs under a prefix plus the gun name. Setters called with binit true only
 * seed values whose key is missing. Setters called with binit false overwrite and flush.
 * initWeapon must run after seeding to load the saved state into the fields. Attack power grows
 * with level through a derived property.
 */
using System;
using PreviewLabs;
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class WeaponR : UnityEngine.Object {
	
	//枪支属性类
	public const String WeaponBullet="W.bullet";
	public const String WeaponAttackPower="W.attackPower";
	public const String WeaponActive="W.active";
	public const String WeaponClips="W.clips";
	public const String WeaponLV="W.LV";
	public float FRATES;//射速
	public float RELOAD; //换弹时间
	public int LV;//枪支等级
	public String name;//枪支名
	public String spriteName;//枪支显示图片名
	public float initAttackPower;//基础攻击力
	public int bulletsPerClip;//装弹量
	public int clipPrice;//枪弹价格
	public int priceTmp;//物件价格
	public int rmb;//物件民币价格
	public float shootingInterval;//射击间隔
	public int bullets;//当前弹药数
	private float baseAttackPower;//攻击力 随着枪支级别升级而增长
	public bool active;//是否激活
	public int clips;//剩余弹药夹数
	public GameObject pref;//游戏预设
	
	/// <summary>
	/// The stored field is the price minus 6789, and the getter restores it. For example, a price
	/// of 1000 is stored as -5789.
	/// </summary>
	public int price{
		get{return priceTmp+6789;}
		set{priceTmp=value-6789;}
	}
	
	/// <summary>
	/// Each level adds one fifth of the base power. LV/5f is float division, so base 10 at LV 3
	/// gives 10 + 0.6·10 = 16.
	/// </summary>
	public float attackPower{
		get{return baseAttackPower+LV/5f*baseAttackPower;}
		set{baseAttackPower=value;}
	}
	
	
	
	
	public String getName() {
		return name;
	}
	public void setName(String name) {
		this.name = name;
	}
	public String getSpriteName() {
		return spriteName;
	}
	public void setSpriteName(String spriteName) {
		this.spriteName = spriteName;
	}
	
	public int getBullets() {
		return bullets;
	}
	/// <summary>
	/// The name must be set before this call, because the key is built from it. When binit is true
	/// and a saved value exists, the field keeps its old value until initWeapon reads the saved
	/// one.
	/// </summary>
	public void setBullets(int bullets,bool binit) {
		if(binit) {
			if(!PlayerPrefs.HasKey(WeaponBullet+name)) {
				this.bullets = bullets;
				PlayerPrefs.SetInt(WeaponBullet+name,bullets);
				PlayerPrefs.Flush();
			}
		}else {
			this.bullets = bullets;
			PlayerPrefs.SetInt(WeaponBullet+name,bullets);
			PlayerPrefs.Flush();
		}
		
	}
	
	public int getBulletsPerClip() {
		return bulletsPerClip;
	}
	public void setBulletsPerClip(int bulletsPerClip) {
		this.bulletsPerClip = bulletsPerClip;
	}
	public float getInitAttackPower() {
		return initAttackPower;
	}
	public void setInitAttackPower(float initAttackPower) {
		this.initAttackPower = initAttackPower;
	}
		
	public int getClipPrice() {
		return clipPrice;
	}
	public void setClipPrice(int clipPrice) {
		this.clipPrice = clipPrice;
	}
	
	public int getPrice() {
		return this.price;
	}
	public void setPrice(int price) {
		this.price = price;
	}
		
	public bool isActive() {
		return active;
	}
	public void setActive(bool active,bool binit) {
		if(binit) {
			if(!PlayerPrefs.HasKey(WeaponActive+name)) {
				this.active = active;
				PlayerPrefs.SetBool(WeaponActive+name,active);
				PlayerPrefs.Flush();				
			}
		}else {
            Debug.Log(WeaponActive + name + active);
			this.active = active;
			PlayerPrefs.SetBool(WeaponActive+name,active);
			PlayerPrefs.Flush();	
			
		}

	}
	
	public int getClips() {
		return clips;
	}
	public void setClips(int clips,bool binit) {
		if(binit) {
			if(!PlayerPrefs.HasKey(WeaponClips+name)) {
				this.clips = clips;		
				PlayerPrefs.SetInt(WeaponClips+name,clips);
				PlayerPrefs.Flush();
			}
		}else {
			
			this.clips = clips;		
			PlayerPrefs.SetInt(WeaponClips+name,clips);
			PlayerPrefs.Flush();
		}

	}
	
	public float getFRATES() {
		return FRATES;
	}
	
	public void setFRATES(float fRATES) {
		FRATES = fRATES;
	}
		
	public float getRELOAD() {
		return RELOAD;
	}
	public void setRELOAD(float rELOAD) {
		RELOAD = rELOAD;
	}
	
	public int getLV() {
		return LV;
	}
	public void setLV(int lV,bool binit) {
		if(binit) {
			if(!PlayerPrefs.HasKey(WeaponLV+name)) {					
				LV = lV;
				PlayerPrefs.SetInt(WeaponLV+name,lV);
				PlayerPrefs.Flush();
			}
		}else {
				LV = lV;
				PlayerPrefs.SetInt(WeaponLV+name,lV);
				PlayerPrefs.Flush();
		}
	}
	
	public GameObject getPref() {
		return pref;
	}
	public void setPref(GameObject go) {
		pref = go;
	}
	
	public void SetShootingInterval(float si) {
		shootingInterval=si;	
	}
	
	public void SetRmb(int rb) {
		rmb=rb;
	}

	
	/// <summary>
	/// Upgrades to lv need coins.
	/// </summary>
	/// <returns>
	/// The to lv need coins.
	/// </returns>
	public int UpgradeToLvNeedCoins() {
		// Truncates to int. A price of 1000 gives 200, and a price of 1003 gives 200 as well.
		return (int)(this.price*0.2f);
	}
	
	/// <summary>
	/// Inits the weapon.
	/// </summary>
	public void initWeapon() {
		// Keys that were never written give 0 or false, so an unsaved gun starts with no bullets
		// or clips, inactive, at LV 0.
		bullets=PlayerPrefs.GetInt(WeaponBullet+name,0);
		baseAttackPower=PlayerPrefs.GetFloat(WeaponAttackPower+name,0);
		// Nothing shown writes the attack power key, so the value read is normally 0 and the XML
		// initAttackPower is used as the base.
		if(baseAttackPower<=0) {
			baseAttackPower=initAttackPower;
		}
		active=PlayerPrefs.GetBool(WeaponActive+name,false);
		clips=PlayerPrefs.GetInt(WeaponClips+name,0);
		LV=PlayerPrefs.GetInt(WeaponLV+name,0);

	}
	
	
}
