/*
 * Builds the game's weapon list from the Weapons XML resource and loads each gun's saved state. It
 * then answers queries against fixed index tables for gun categories and main or sub slots.
 * Selection and equipping write through to PlayerRManager.player. SwitchWeapon replaces the player
 * object with the prefab of the chosen gun or grenade. The index tables assume list positions
 * follow the XML entry order, followed by three empty grenade entries.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Xml;

public class WeaponManagerR {

	/// <summary>
	/// Position in this list is the weapon index used by every table below and by the GUNS casts.
	/// </summary>
	private ArrayList weapons=new ArrayList();//装着全部武器 全部武器包括未购买和已购买的武器以及手雷
	
	private bool bInit;//武器列表是否初始化过
	
	//以下是全部Gun WeaponR排序的索引
	public static int[] wpAll = new int[]{0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23,24};//所有枪支&手雷武器列表索引
	
	//枪支类型
	public static int[] wpGunIndex = new int[]{0,1,6,15,16,18,19,20,22};//手枪/冲锋枪索引
	public static int[] wpSniperIndex = new int[]{2,3,4,5,7,8,9,10,11,12,13,14,17,21,23,24};//狙击枪
	public static int[] wpHandgunIndex = new int[]{9,10};//手枪
	public static int[] wpShotgunIndex = new int[]{17,18};//霰弹枪
	public static int[] wpKnifeIndex=new int[]{55,45};
	public static int[] wpRifleIndex = new int[]{0,1,6,7,8,13,14,15};//步枪索引
	public static int[] wpHeavyMachineGunIndex = new int[]{2,3,4,5,16};//重机/机枪索引
	
	public static int[] mainGunIndex=new int[]{2,3,4,5,7,8,9,10,11,12,13,14,17,21,23,24,17};//主武器 也是WeaponR中常见的武器
	public static int[] subGunIndex=new int[]{0,1,6,15,16,18,19,20,22};//副武器 也是WeaponR中常见的武器
	
	/// <summary>
	/// Parsing has to come first so that binit seeding happens before initWeapon reads the saved
	/// values back.
	/// </summary>
	public WeaponManagerR() {
		ParseWeaponsXml();//解析XML中的武器
		for(int i=0;i<weapons.Count;i++) {
			((WeaponR)weapons[i]).initWeapon();
			Debug.Log((((WeaponR)weapons[i]).shootingInterval).ToString());
		}
		Debug.Log("Weapon Count:"+weapons.Count);
	}
	
	public string getPayItemName(GUNS gun) {
		return null;
	}
	
	//获取自定义排序中索引为wpIndex的武器
	public WeaponR GetWeapon(int wpIndex) {		
		// There is no bounds check, so an index past the list end makes the ArrayList indexer
		// throw.
		return (WeaponR)weapons[wpIndex];		
	}
	
	/// <summary>
	/// Gives the length of the fixed wpAll table, 25, rather than the number of parsed entries.
	/// </summary>
	public int GetWeaponsCount() {
		return wpAll.Length;
	}
	
	//获取当前选中的武器
	public WeaponR GetCurSelectWeapon() {		
		return (WeaponR)weapons[PlayerRManager.player.curSelectedGun];		
	}
	
	//激活武器
	public void SetGunActive(GUNS gun) {
		((WeaponR)weapons[(int)gun]).setActive(true,false);
	}
	
	
	public int getCurSelectedGun() {
		return PlayerRManager.player.curSelectedGun;
	}
	
	public int getCurSelectedMainGun() {
		return PlayerRManager.player.curSelectedMainGun;
	}
	
	
	public int getCurSelectedSubGun() {
		return PlayerRManager.player.curSelectedSubGun;
	}
	
	/// <summary>
	/// Checks if is juji.--是否是狙击枪
	/// </summary>
	/// <param name='gunIndex'>
	/// The gun index.
	/// </param>
	public bool isJuji(int gunIndex) {
		bool found=false;
		for(int i=0;i<wpSniperIndex.Length;i++) {
			if(gunIndex==wpSniperIndex[i]) {
				found=true;
			}
		}
		return found;
	}
	
	public bool isKnife(int gunIndex) {
		bool found=false;
		for(int i=0;i<wpKnifeIndex.Length;i++) {
			if(gunIndex==wpKnifeIndex[i]) {
				found=true;
			}
		}
		return found;
	}
	
	//是否是狙击枪且是当前选中的枪
	public bool isJujiCurSelectGun() {
		bool found=false;
		for(int i=0;i<wpSniperIndex.Length;i++) {
			if(PlayerRManager.player.curSelectedGun==wpSniperIndex[i]) {
				found=true;
				
			}
		}
		return found;
	}
	
	/// <summary>
	/// Does nothing if the sub slot already holds a sniper. Otherwise it takes the first active gun
	/// in wpSniperIndex order, and leaves the slot unchanged if none is active.
	/// </summary>
	public void EquipSniperWp() {
		//检测是否已经是狙击枪	
		if(isJuji(PlayerRManager.player.curSelectedSubGun)) {
			return;
		}
		for(int i=0;i<wpSniperIndex.Length;i++) {
			WeaponR wr=(WeaponR)weapons[wpSniperIndex[i]];
			if(wr.active) {
				PlayerRManager.player.setCurSelectedSubGun(wpSniperIndex[i]);
				break;
			}
		}//for
	}
	
public void EquipKnifeWp() {
		//检测是否已经是刀	
		if(isKnife(PlayerRManager.player.curSelectedSubGun)) {
			return;
		}
		for(int i=0;i<wpKnifeIndex.Length;i++) {
			// Entries at or past the list size are skipped so the cast below never indexes outside
			// the list.
			if(wpKnifeIndex[i]>=weapons.Count) continue;//武器列表里没有这把刀
			WeaponR wr=(WeaponR)weapons[wpKnifeIndex[i]];
			if(wr.active) {
				PlayerRManager.player.setCurSelectedSubGun(wpKnifeIndex[i]);
				break;
			}
		}//for
	}
	//检测当前枪是否被装备了
	public bool CheckCurGunEquiped(int gunIndex) {
        if (GameR.weaponManager.getCurSelectedMainGun() == gunIndex || GameR.weaponManager.getCurSelectedSubGun() == gunIndex) {
            return true;
        }
		return false;
	}
	
	//装备枪
	public void EquipeGun(int indexGun) {
		// Membership in mainGunIndex decides the slot. Any gun not listed there goes into the sub
		// slot. The gun also becomes the current gun.
		if(CheckBMainGun(indexGun)) {
			PlayerRManager.player.setCurSelectedMainGun(indexGun);
		}else {
			PlayerRManager.player.setCurSelectedSubGun(indexGun);
		}
		PlayerRManager.player.setCurSelectedGun(indexGun);
	}
	
	//装备当前选定的枪
	public void EquipeCurSelectedGun() {
		// If the current gun is in neither equipped slot, it falls back to the main gun.
		if(!(PlayerRManager.player.curSelectedGun==PlayerRManager.player.curSelectedSubGun || PlayerRManager.player.curSelectedGun==PlayerRManager.player.curSelectedMainGun)){
			PlayerRManager.player.setCurSelectedGun(PlayerRManager.player.curSelectedMainGun);
		}
	}
	
	
	public bool isMainGunCurSelectGun() {
		bool found=false;
		foreach(int gunIndex in mainGunIndex) {
			if(PlayerRManager.player.curSelectedGun==gunIndex) {
				found=true;
			}
		}
		return found;
	}
	
	//检测该枪是否是主武器
	public bool CheckBMainGun(int gunindex) {
		bool found=false;
		foreach(int index in mainGunIndex) {
			if(index==gunindex) {
				found=true;
				break;
			}
		}
		return found;
	}
	
	//切换武器
	public void SwitchWeapon(int index) {
		 // Steps run in this order: record the selection, spawn the new weapon at the old player's
		 // pose, equip it, destroy the old player and initialise the new one. Then top up ammo and
		 // parent the weapon under the PlayerObj object. For GUNS.NULL the selection is not
		 // changed and InitPlayer is skipped.
		 GUNS gun=(GUNS)index;
		 Debug.Log("GUN:"+gun);
		 if(gun!=GUNS.NULL ) {
			//修改玩家待装备的枪
			PlayerRManager.player.setCurSelectedGun(index);
		 }
		//销毁现有枪支
		GameObject player=GameObject.FindGameObjectWithTag("Player");
		GameObject newWeapon;
		if(gun==GUNS.BOMB) {
			newWeapon=null;
			// Grenade types 0, 1 and 2 map to prefab slots 25, 26 and 27. Any other value uses 25.
			switch(GameR.propManager.curSelectedGrenade) {
				case 0:
					newWeapon=UnityEngine.Object.Instantiate(GamePlayR.gameRes.weapons[25],player.transform.position,player.transform.rotation)as GameObject;	
					break;
				case 1:
					newWeapon=UnityEngine.Object.Instantiate(GamePlayR.gameRes.weapons[26],player.transform.position,player.transform.rotation)as GameObject;	
					break;
				case 2:
					newWeapon=UnityEngine.Object.Instantiate(GamePlayR.gameRes.weapons[27],player.transform.position,player.transform.rotation)as GameObject;	
					break;	
				default:
					newWeapon=UnityEngine.Object.Instantiate(GamePlayR.gameRes.weapons[25],player.transform.position,player.transform.rotation)as GameObject;	
					break;
			}
			
		}else{
			Debug.Log("index:"+index);
			newWeapon=UnityEngine.Object.Instantiate(((WeaponR)weapons[index]).getPref(),player.transform.position,player.transform.rotation)as GameObject;
			EquipeGun(index);
		}		
		UnityEngine.Object.Destroy(player.gameObject);
		if(gun!=GUNS.NULL) {
			newWeapon.GetComponent<PlayerRManager>().InitPlayer();		
		}
		if(gun!=GUNS.BOMB) {
			WeaponR wr=((WeaponR)weapons[PlayerRManager.player.curSelectedGun]);
			// Auto reload: an empty gun with spare clips gets one full clip and one clip fewer.
			// For example, 0 bullets and 3 clips become bulletsPerClip bullets and 2 clips, both
			// saved.
			if(wr.getBullets()==0 && wr.getClips()>0) {
				wr.setBullets(wr.getBulletsPerClip(),false);
				wr.setClips(wr.getClips()-1,false);//弹夹数自动减少1
			}	
		}
		Transform playerObj=GameObject.FindGameObjectWithTag("PlayerObj").transform;
		newWeapon.transform.parent=playerObj;
	}
	
	/// <summary>
	/// Parses the guns xml. 解析Xml中的枪支列表-更改
	/// </summary>
	private void ParseWeaponsXml() {
		// Reads Weapons from a Resources folder as text. The root element must be named weapons,
		// and each child becomes one WeaponR in document order.
		TextAsset ta= (TextAsset)Resources.Load("Weapons",typeof(TextAsset));
		XmlDocument xml=new XmlDocument();
		// With no resolver, external entities and DTDs referenced by the XML are not fetched.
		xml.XmlResolver=null;
		xml.LoadXml(ta.text);
		XmlNode xn= xml.SelectSingleNode("weapons");//查找weapons
		//枪支列表
		XmlNodeList weaponNL=xn.ChildNodes;
		foreach(XmlNode xn1 in weaponNL) {
			WeaponR w=new WeaponR();
			//取得枪支对象标识符
			XmlElement gxe=(XmlElement)xn1;
			//取得枪支对象属性子节点列表
			XmlNodeList gxe1=gxe.ChildNodes;
			foreach(XmlNode xnl in gxe1) {	
				// Child element names are compared case-sensitively, and unknown names are
				// ignored. name must come before clips and active in each entry, because their
				// seeding keys are built from the name at the time of the call.
				if(("name").Equals(xnl.Name)) {
					w.setName(xnl.InnerText);
				}else if(("spriteName").Equals(xnl.Name)) {
					w.setSpriteName(xnl.InnerText);
				}else if(("initAttackPower").Equals(xnl.Name)) {
					w.setInitAttackPower(float.Parse(xnl.InnerText));
				}else if(("bulletsPerClip").Equals(xnl.Name)) {
					w.setBulletsPerClip(int.Parse(xnl.InnerText));
				}else if(("clipPrice").Equals(xnl.Name)) {
					w.setClipPrice(int.Parse(xnl.InnerText));
				}else if(("price").Equals(xnl.Name)) {
					w.setPrice(int.Parse(xnl.InnerText));
				}else if(("clips").Equals(xnl.Name)) {
					// binit true means XML clips and active only seed a first run and never
					// override saved progress.
					w.setClips(int.Parse(xnl.InnerText),true);
				}else if(("active").Equals(xnl.Name)) {
					w.setActive(bool.Parse(xnl.InnerText),true);
                    Debug.Log(xnl.InnerText);
				}else if(("FRATES").Equals(xnl.Name)) {
                    // The FRATES value is used for both shootingInterval and FRATES.
                    w.shootingInterval = float.Parse(xnl.InnerText);
                    float frates = float.Parse(xnl.InnerText);
                    w.setFRATES(frates);
                    Debug.Log(frates.ToString());
                    Debug.Log(w.shootingInterval.ToString());

				}else if(("RELOAD").Equals(xnl.Name)) {
						w.setRELOAD(float.Parse(xnl.InnerText));						
				}			
			}			
			int mi=int.Parse(gxe.GetAttribute("id"))-1;
			weapons.Add(w);
		}//大for
		//把手榴弹加进去
		weapons.Add(new WeaponR());
		weapons.Add(new WeaponR());
		weapons.Add(new WeaponR());		
		//加载手榴弹武器完成
	}
	
	/// <summary>
	/// Pairs prefab i with weapon i, so the array order must match the list, and its length must
	/// not exceed the list size.
	/// </summary>
	public void SetWeaponsPref(GameObject[] wpo) {
		for(int i=0;i<wpo.Length;i++) {
			WeaponR wr=GetWeapon(i);
			wr.setPref(wpo[i]);
		}
	}
}
