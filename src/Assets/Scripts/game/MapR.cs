/*
 * Describes one map and persists its unlock flag and per-level star ranks in PlayerPrefs, keyed by
 * spriteName. setActive writes through and flushes at once, and initMap reloads the stored flag
 * into active. spriteName must therefore be set before either is called.
 */
using UnityEngine;

public class MapR :Object {
	public const string MapLv = "M.lv";
	public const string MapActive= "M.active";
	public const string MapRank= "M.rank";
	public string name;
	
	public string spriteName;
	
	public int index;
	
	public int price;
	
	public bool active;
	
	public GameObject pref;
	
	public string getName(){
		return name;
	}
	
	public void setName(string name){
		this.name = name;
	}
	
	public string getSpriteName(){
		return spriteName;
	}
	
	public void setSpriteName(string spriteName){
		this.spriteName = spriteName;
	}
	
	public int getIndex(){
		return index;
	}
	
	public void setIndex(int index){
		this.index = index;
	}
	
	public int getPrice(){
		return price;
	}
	public void setPrice(int price){
		this.price = price;
	}
	
	public bool isActive(){
		return active;
	}
	
	public void setActive(bool active){
		this.active = active;
		PreviewLabs.PlayerPrefs.SetBool(MapActive + spriteName, active);
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	public GameObject getPref(){
		return pref;
	}
	
	public void setPref(GameObject go){
		pref = go;
	}
	
	public void setMapRank(int level,int stars){
		// The key joins MapRank, spriteName and level as text; for sprite 11 and level 3 it is
		// M.rank113.
		PreviewLabs.PlayerPrefs.SetInt(MapRank+spriteName+level, stars);
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	public int getMapRank(int level){
		// Returns 0 for a level that was never ranked.
		return PreviewLabs.PlayerPrefs.GetInt(MapRank + spriteName + level, 0);
	}
	
	public void initMap(){
		active = PreviewLabs.PlayerPrefs.GetBool(MapActive + spriteName , false);
	}
}
