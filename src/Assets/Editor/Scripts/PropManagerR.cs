/*
 * Loads the item catalogue from the props XML resource, keeping gloves, armor and grenades in
 * separate lists plus single medical, decoy and radar items, and remembers which glove, armor and
 * grenade is selected. The constructor parses first, initialises each item, then restores the
 * three selections from PreviewLabs.PlayerPrefs, defaulting to 0. Each selection is a position in
 * its own list, so getCurSelected* and the index getters throw ArgumentOutOfRangeException when a
 * saved index exceeds the parsed list. Setters store the selection and flush at once, and
 * EquipProp and IfEquipThisProp route by the item's class.
 */
using System.Collections;
using System.Xml;
using UnityEngine;
using System.Collections.Generic;

public class PropManagerR{

	public const string PropManagerRCurSelectedGlove = "P.curSelectedGlove";

	public const string PropManagerRCurSelectedArmor = "P.curSelectedArmor";
	
	public const string PropManagerRCurSelectedGrenade = "P.curSelectedGrenade";

	static Dictionary<string, int> ec = null;// 当前枪支弹药信息
	
	public int curSelectedGlove;

	public int curSelectedArmor;

	public int curSelectedGrenade;

	/// <summary>
	/// Every parsed entry in file order, including entries whose pc is missing or unknown.
	/// </summary>
	ArrayList allProps = new ArrayList ();

	ArrayList gloves = new ArrayList ();

	ArrayList armors = new ArrayList ();
	
	ArrayList grenades = new ArrayList ();

	/// <summary>
	/// Blank placeholders that ParsePropsXml replaces when a matching entry exists; otherwise they
	/// remain and are still initialised.
	/// </summary>
	PropR medical = new PropR ();
	
	PropR decoy = new PropR ();
	
	PropR radar = new PropR ();

	 

		

	public PropManagerR() {
		
		ParsePropsXml();
		
		// 初始化所有道具
		for (int i = 0; i < gloves.Count; i++) {
			
			((PropR)gloves[i]).initProp();

			Debug.Log("Prop index:" + ((PropR)gloves[i]).index);
		}
		
		for (int i = 0; i < armors.Count; i++) {
			
			((PropR)armors[i]).initProp();
		}
		
		for (int i = 0; i < grenades.Count; i++) {
			
			((PropR)grenades[i]).initProp();
		}
		
		medical.initProp();
		
		decoy.initProp();
		
		radar.initProp();
		
		Debug.Log ("gloves count:" + gloves.Count);
		Debug.Log ("armors count:" + armors.Count);
		Debug.Log ("grenades count:" + grenades.Count);

		Debug.Log ("medical desc:" + medical.getDesc());
		Debug.Log ("decoy desc:" + decoy.getDesc());
		Debug.Log ("radar desc:" + radar.getDesc());
		
		curSelectedGlove = PreviewLabs.PlayerPrefs.GetInt(PropManagerRCurSelectedGlove, 0);
		curSelectedArmor = PreviewLabs.PlayerPrefs.GetInt(PropManagerRCurSelectedArmor, 0);
		curSelectedGrenade = PreviewLabs.PlayerPrefs.GetInt(PropManagerRCurSelectedGrenade, 0);

		Debug.Log ("Start curSelectedGlove:" + curSelectedGlove);


	}
	
	public ArrayList getAllProps() {

		return allProps;

	}
	
	public ArrayList getGloves() {

		return gloves;
	}
	
	public ArrayList getArmors() {

		return armors;
	}
	
	public ArrayList getGrenades() {

		return grenades;
	}
	
	public PropR getMedical() {

		return medical;
	}
	
	public PropR getDecoy() {

		return decoy;
	}
	
	public PropR getRadar() {

		return radar;
	}
	

	/// <summary>
	/// 设置当前选择的手套并保存
	/// </summary>
	/// <param name="csg">Csg.</param>
	public void setCurSelectedGlove(int csg) {

		// Flushing persists the choice immediately.
		curSelectedGlove = csg;
		
		PreviewLabs.PlayerPrefs.SetInt(PropManagerRCurSelectedGlove, csg);
		
		PreviewLabs.PlayerPrefs.Flush();

	}
	
	public void setCurSelectedArmor(int csa) {

		curSelectedArmor = csa;
		
		PreviewLabs.PlayerPrefs.SetInt(PropManagerRCurSelectedArmor, csa);
		
		PreviewLabs.PlayerPrefs.Flush();

	}
	
	public void setCurSelectedGrenade(int csg) {

		curSelectedGrenade = csg;
		
		PreviewLabs.PlayerPrefs.SetInt(PropManagerRCurSelectedGrenade, csg);
		
		PreviewLabs.PlayerPrefs.Flush();

	}
	
	public int getCurSelectedArmorCount() {

		PropR prop = (PropR) armors[curSelectedArmor];

		return prop.getCount();

	}

	
	public PropR getCurSelectedArmor() {

		return (PropR) armors[curSelectedArmor];

	}
	
	public int getCurSelectedGlovesCount() {

		PropR prop = (PropR) gloves[curSelectedGlove];

		return prop.getCount();

	}
	
	public PropR getCurSelectedGloves() {

		return (PropR) gloves[curSelectedGlove];

	}
	
	public int getCurSelectedGrenadesCount() {

		PropR prop = (PropR) grenades[curSelectedGrenade];

		return prop.getCount();

	}
	
	public PropR getCurSelectedGrenades() {

		return (PropR) grenades[curSelectedGrenade];

	}
	
	public PropR getGlove(int index) {

		return (PropR) gloves[index];

	}
	
	public PropR getGrenade(int index) {

		return (PropR) grenades[index];

	}
	
	public PropR getArmor(int index) {

		return (PropR) armors[index];

	}
	
	public bool ifNeedEquipBtn(PropR prop) {
		
		// Only list-backed classes have a selection, so only they get an equip button.
		if (prop.pc == PropsClassify.Armor || prop.pc == PropsClassify.Gloves || prop.pc == PropsClassify.Grenade) {
			
			return true;
			
		} else { // 医疗/雷达/诱饵
			
			return false;
		}

	}
	
	public void EquipProp(PropR prop) {

		switch (prop.pc) {

			case PropsClassify.Armor:
				setCurSelectedArmor(prop.index);
				break;
			case PropsClassify.Gloves:
				setCurSelectedGlove(prop.index);
				break;
			case PropsClassify.Grenade:
				setCurSelectedGrenade(prop.index);
				break;

		}
		
	}
	
	/// <summary>
	/// An equippable item counts as equipped only when it is the current selection and at least one
	/// is owned, so a selected armor with count 0 gives false; single items count whenever their
	/// count is positive.
	/// </summary>
	public bool IfEquipThisProp(PropR prop) {
		
		switch (prop.pc) {
			
		case PropsClassify.Armor:
			
			if (curSelectedArmor == prop.index) {

				if (prop.count > 0) {

					return true;

				} else {

					return false;
				}
				
			} else {
				
				return false;
			}
			
		case PropsClassify.Gloves:
			
			if (curSelectedGlove == prop.index) {

				if (prop.count > 0) {
					return true;

				} else {

					return false;
				}


			} else {

				return false;
			}
			
		case PropsClassify.Grenade:
			
			if (curSelectedGrenade == prop.index) {

				if (prop.count > 0) {
					return true;

				} else {

					return false;
				}
				
			} else {

				return false;
			}
			
		default:

			if (prop.count > 0) {

				return true;

			} else {

				return false;
			}
			
		}
	}

	void ParsePropsXml() {
		
		TextAsset txt = (TextAsset)Resources.Load("props", typeof(TextAsset));
		
		XmlDocument xmlDoc = new XmlDocument();

		// With no resolver, external DTDs and entities referenced by the XML are not fetched.
		xmlDoc.XmlResolver = null;

		xmlDoc.LoadXml (txt.text);
		
		XmlNode root = xmlDoc.SelectSingleNode("props");

		// Each child of the root is one item and is cast to XmlElement, so the root must hold only
		// elements.
		XmlNodeList propsClassifyNodes = root.ChildNodes;
		
		foreach(XmlNode node in propsClassifyNodes){

			PropR prop = new PropR ();
			
			XmlElement propEle = (XmlElement) node;

			XmlNodeList propAttrNodes = propEle.ChildNodes;
			
			// Added before its fields are read, so allProps keeps file order whatever the pc.
			allProps.Add(prop);

			foreach (XmlNode propAttrNode in propAttrNodes) {

				if ("name".Equals(propAttrNode.Name)) {
					
					prop.setName(propAttrNode.InnerText);
					
				} else if ("pc".Equals(propAttrNode.Name)) {
					
					switch (propAttrNode.InnerText) {
					
					case "Gloves":
						prop.setPc(PropsClassify.Gloves);
						// An item's index is its position in its own class list at parse time,
						// which is what the saved selections refer to.
						prop.setIndex(gloves.Count);
						gloves.Add(prop);
						
						break;
						
					case "Armor":
						prop.setPc(PropsClassify.Armor);
						prop.setIndex(armors.Count);
						armors.Add(prop);
						break;
						
					case "Medical":
						prop.setPc(PropsClassify.Medical);
						// A later Medical, Decoy or Radar entry replaces an earlier one.
						medical = prop;
						break;
						
					case "Grenade":
						prop.setPc(PropsClassify.Grenade);
						prop.setIndex(grenades.Count);
						grenades.Add(prop);
						
						break;
						
					case "Decoy":
						prop.setPc(PropsClassify.Decoy);
						decoy = prop;
						break;
						
					case "Radar":
						prop.setPc(PropsClassify.Radar);
						radar = prop;
						break;
						
					}
					
				}else if ("spriteName".Equals(propAttrNode.Name)){
					prop.setSpriteName(propAttrNode.InnerText);
					
				} else if ("desc".Equals(propAttrNode.Name)) {
					
					prop.setDesc(propAttrNode.InnerText);
					
				} else if ("count".Equals(propAttrNode.Name)) {
					
					// Numeric fields use int.Parse, so a non-numeric value throws FormatException
					// and aborts construction.
					prop.setCount(int.Parse(propAttrNode.InnerText), true);
					
				} else if ("price".Equals(propAttrNode.Name)) {
					
					prop.setPrice(int.Parse(propAttrNode.InnerText));
					
				} else if ("power".Equals(propAttrNode.Name)) {
					
					prop.setPower(int.Parse(propAttrNode.InnerText));
					
				} else if ("resistance".Equals(propAttrNode.Name)) {


					prop.setResistance(int.Parse(propAttrNode.InnerText));


				}
				
			}
			
		}

	}

	/// <summary>
	/// Attaches a prefab to the decoy item.
	/// </summary>
	public void SetDecoyPref(GameObject go) {

		decoy.setPref(go);
	}
}
