/*
 * Holds the sound switch and the input sensitivity, and persists both in PreviewLabs PlayerPrefs.
 * saveSetting writes both values and flushes, and initSetting reads them back.
 */
using System;
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class SettingR {
	
	//设置类
	public const String SettingRSound="S.sound";
	public const String SettingRSensitivity="S.sensitivity";
	public bool sound;
	public float sensitivityValue;
	
	public bool isSound() {
		return sound;
	}
	public void setSound(bool sound) {
		this.sound = sound;
	}
		
	public float getSensitivityValue() {
		return sensitivityValue;
	}
	public void setSensitivityValue(float sensitivityValue) {
		this.sensitivityValue = sensitivityValue;
	}
	
	public void saveSetting() {
		PlayerPrefs.SetBool(SettingRSound,sound);
		PlayerPrefs.SetFloat(SettingRSensitivity,sensitivityValue);
		PlayerPrefs.Flush();
	}
	
	/// <summary>
	/// On first run no keys exist, so sound defaults to on and sensitivity to 0.35.
	/// </summary>
	public void initSetting() {
		sound=PlayerPrefs.GetBool(SettingRSound,true);
		sensitivityValue=PlayerPrefs.GetFloat(SettingRSensitivity,0.35f);
		
	}
}
