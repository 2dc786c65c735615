/*
 * Sends login and code-exchange requests as JSON posts through Unity's WWW, and stores the parsed
 * replies in static fields. Each public coroutine resets the result statics, posts a UTF-8 JSON
 * body built from a Hashtable and yields until the reply arrives. It then parses the reply through
 * getRMD into an RMD and notifies a caller by SendMessage. Callers read ret, session, good_id and
 * rmd after that message. ret stays -1 after a network error or a reply whose rc cannot be parsed.
 */
using System;
using System.Text;
using System.Collections;
using UnityEngine;
using LitJson;

public class GameManagerInterface  {
    public const string Server = "http://game.example:8080/games3/api?func=";
	// login by device number
	public static string session = null;
	public static string good_id = null;
	public static ArrayList usersArray = new ArrayList();
	public static ArrayList rankUsersArray = new ArrayList();
	/// <summary>
	/// Stays -1 until a reply's rc is stored; both reply handlers treat 0 as success.
	/// </summary>
	public static int ret = -1;
	public static RMD rmd = null;
	void Reset(){
	  good_id = null;
	  usersArray = new ArrayList();
	  rankUsersArray = new ArrayList();
	  ret = -1;
	}
	void Reset2(){
	  good_id = null;
	  usersArray = new ArrayList();
	  rankUsersArray = new ArrayList();
	  ret = -1;
	}
	public IEnumerator loginByDevNo(int gid,string devn,int init,int himg,string name,GameObject go,string method){
		Debug.Log("devn:"+devn);
		Reset2();
		Hashtable data = new Hashtable();
		data["gid"] = string.Empty+gid;
		data["devn"] = devn;
		data["jdtm"] = "2014-10-20 10:30:30";
		data["init"] = string.Empty+init;
		data["himg"] = string.Empty+himg;
		data["name"] = name;
		data["data"] = "1";
		string str_params = JsonMapper.ToJson(data);
		
		byte[] post_data = System.Text.Encoding.UTF8.GetBytes(str_params);
		
		WWW www_instance = new WWW(Server+"loginByDevNo",post_data);
		yield return www_instance;
		if (www_instance.error != null) { 
			Debug.Log(www_instance.error);
		} else {
			loginByDevNoRet(www_instance.text);
		}
		// The callback fires whether or not the request failed, but only when both go and method
		// are given, so the receiver must check ret.
		if(go!=null&&method!=null){
			go.SendMessage(method);
		}
	}
	private void loginByDevNoRet(string postRet){
		try{
			// getRMD also assigns the static rmd, so it holds the latest reply even when a later
			// step throws.
			rmd = getRMD(postRet);
			Debug.Log(rmd.rc);
			Debug.Log(rmd.msg);
			ret = rmd.rc;
			if(rmd.rc==0){
				JsonData json = rmd.data;
				// A missing key or an unparsable himg or data value throws into the catch, which
				// resets ret to -1 even though rc was 0; player fields set before the throw keep
				// their new values.
				session = json["sesn"].ToString();
				PlayerRManager.player.setPid(json["id"].ToString());
				PlayerRManager.player.setName(json["name"].ToString());
				PlayerRManager.player.setHead(int.Parse(json["himg"].ToString()));
                PlayerRManager.player.data = bool.Parse(json["data"].ToString());
                PlayerRManager.player.setData(PlayerRManager.player.data);
                Debug.Log("PlayerRManager.player.data:" + PlayerRManager.player.data);
				Debug.Log("session received");
			}
		}catch(Exception){ret = -1;}
	}
	public IEnumerator exchangeGood(string code,long gid,GameObject go,string method)
	{
		bool invalidSession = false;
		if(!invalidSession){
		Reset();
		Hashtable data = new Hashtable();
		data["code"] = code;
		data["gid"] = string.Empty+gid;
		string str_params = JsonMapper.ToJson(data);
		
		byte[] post_data = System.Text.Encoding.UTF8.GetBytes(str_params);
		
		WWW www_instance = new WWW(Server+"exchangeGood_NS",post_data);
		yield return www_instance;
		if (www_instance.error != null) { 
			Debug.Log(www_instance.error);
			ShowMessage.msg.showMsg(www_instance.error);
		} else {
			exchangeGoodRet(www_instance.text);
		}
		// Unlike loginByDevNo, go and method are used without a null check, so both are required;
		// the message is also sent after a network error.
		go.SendMessage(method);
		}
	}
	private void exchangeGoodRet(string postRet){
		try{
			rmd = getRMD(postRet);
			Debug.Log(rmd.rc);
			Debug.Log(rmd.msg);
			Debug.Log(rmd.data);
			ret = rmd.rc;
			if(rmd.rc==0){
				JsonData json = rmd.data;
				good_id = json["good_id"].ToString();
				Debug.Log("good_id:"+good_id);
			}
		}catch(Exception){}
	}
	/// <summary>
	/// Starts from a fresh RMD whose rc is -1, so invalid JSON or a missing rc leaves rc at -1.
	/// Fields are filled in order, so a missing msg keeps rc but leaves msg and data unset.
	/// </summary>
	private RMD getRMD(string postRet){
		rmd = new RMD();
		try{
			LitJson.JsonData json = LitJson.JsonMapper.ToObject(postRet) ;
			rmd.setRc(int.Parse(json["rc"].ToString()));
			rmd.setMsg(json["msg"].ToString());
			rmd.setData(json["data"]);
		}catch(Exception){}
		return rmd;
	}
}
