/*
 * Holds one parsed server reply; rc starts at -1, so a reply never parsed counts as a failure.
 */
using LitJson;

public class RMD {
	public string msg;
	public JsonData data;
	public int rc = -1;

	public void setRc(int rc){
		this.rc = rc;
	}

	public void setMsg(string msg){
		this.msg = msg;
	}

	public void setData(JsonData data){
		this.data = data;
	}
}
