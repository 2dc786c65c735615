/*
 * Bridges Unity to the Android activity through AndroidJavaClass calls on the current UnityPlayer
 * activity. openPay records which object and method should hear about the result before starting a
 * payment. payRet delivers that message once and then clears it. In the Windows editor, payment is
 * routed straight to the Purchase component, and the other calls return without doing anything.
 */
using System;
using UnityEngine;

public class U3dCallAndroid {
	//调用Android包的方法
	
	
	//给IAP处理回调的对象
	public static GameObject payObj;
	public static String payRetMethod;
	public static bool bHideAdmob;
	public static bool bOK=true;
	
	/// <summary>
	/// Reports whether the running app's package name equals one fixed identifier. It takes the
	/// Java route without checking the platform.
	/// </summary>
	public static bool c() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		String s=jo.Call<string>("getPackageName");
		return "com.d3.snipertp".Equals(s);
	}
	
	//打开支付
	public static void openPay(string itemname,GameObject obj,String method) {
		// The callback target is stored before the payment starts, because in the editor PayItem
		// runs synchronously and calls payRet before openPay returns.
		payObj=obj;
		payRetMethod=method;
		if(Application.platform==RuntimePlatform.WindowsEditor) {
			Purchase p=GameObject.FindGameObjectWithTag("AndroidToU3d").GetComponent<Purchase>();
			p.PayItem(itemname);
		}else {
		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
	        
			jo.Call("openPay",new object[]{itemname});
		}
	}
	
	//支付结束回调
	public static void payRet() {
		// Both fields are cleared after sending, so a second payRet without a new openPay does
		// nothing.
		if(payRetMethod!=null&&null!=payObj) {
			payObj.SendMessage(payRetMethod);
			payRetMethod=null;
			payObj=null;
		}
	}

	public static void resetCoinsTmp() {
		// The editor has no Java activity, so these calls return early there.
		if(Application.platform==RuntimePlatform.WindowsEditor) {
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("resetCoinsTmp");
	}
	
	public static void FeedBack() {
		if(Application.platform==RuntimePlatform.WindowsEditor) {
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");       
		jo.Call("FeedBack");
	}
	
	public static void Exit() {
		if(Application.platform==RuntimePlatform.WindowsEditor) {
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("OpenExitDialog");//弹出确认是否退出的对话框
	}
}
