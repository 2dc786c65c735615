/*
 * Registers itself as the static msg. Each showMsg cancels any pending hide first, so the newest
 * message always stays visible for the full showTime.
 */
using UnityEngine;

//提示信息 显示几秒后隐藏
public class ShowMessage : MonoBehaviour {
	
	public static ShowMessage msg;
	
	public GameObject msgObj;
	
	public UILabel msgLabel;
	
	public float showTime = 2f;
	
	void Awake () {
		msg = this;
	}
	
	public void showMsg(string str) {
		msgLabel.text = str;
		msgObj.SetActive(true);
		CancelInvoke("HideMsg");
		Invoke("HideMsg", showTime);
	}
	
	void HideMsg() {
		msgObj.SetActive(false);
	}
}
