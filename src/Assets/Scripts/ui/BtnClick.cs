/*
 * Keeps static state shared by all buttons and read by click handlers such as AESWComm: the last
 * pressed button's object name, and a sound flag. A handler may clear the flag to silence one
 * click; OnClick re-arms it after every click.
 */
using UnityEngine;

//挂在每个按钮上: 记录按下的按钮名, 点击时播放按键音
public class BtnClick : MonoBehaviour {
	
	public static string btnName = "";//当前按下的按钮名
	
	public static string btnname { get { return btnName; } }
	
	public static bool bPlayBtn = true;//本次点击是否播放按键音, 响应函数可以清除
	
	void OnPress(bool isPressed) {
		if(isPressed) {
			btnName = gameObject.name;
			bPlayBtn = true;
		}
	}
	
	void OnClick() {
		if(bPlayBtn) {
			if(GameSoundResPlayR.gameSoundResPlayR) {//游戏场景
				GameSoundResPlayR.gameSoundResPlayR.ButtonClick();
			}else if(GameSoundResR.gameSoundRes) {//菜单场景
				GameSoundResR.gameSoundRes.ButtonClick();
			}
		}
		bPlayBtn = true;
	}
}
