/*
 * Redeems a code typed into a label. ShowExchange saves the previous game state and opens the
 * panel. The "Exchange" button starts a request coroutine that calls ExchangeCodeHttpRet back by
 * name on this object. Closing the panel or a successful redeem restores the saved state.
 */
using UnityEngine;

public class Exchange : MonoBehaviour {
	
	public GameObject exchangeObj;
	
	public UILabel input;
	
	public static Exchange exchangeScript;
	
	private GameState preState;
	
	// Use this for initialization
	void Start () {
		exchangeObj.SetActive(false);
		
		exchangeScript = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ExchangeBtnResponse(){
		string btnName = BtnClick.btnname;
		if("OK".Equals(btnName)){
			exchangeObj.SetActive(false);
			
			GameR.SetGameState(preState);
		}else if("Exchange".Equals(btnName)){
			
			StartCoroutine( GameR.gameManagerInterface.exchangeGood(input.text,2,gameObject,"ExchangeCodeHttpRet") );
			
		}
	}
	//通过兑换码兑换物品,返回值处理
	void ExchangeCodeHttpRet(){
		// Replies that arrive after the panel was left are ignored.
		if(GameR.gameState!=GameState.EXCHANGE){
			return;
		}
		if(GameManagerInterface.ret == 0){ //0表示可以领取礼包
			
			ShowMessage.msg.showMsg(GameManagerInterface.good_id);
			
			GameR.purchase.PayItem(GameManagerInterface.good_id);
			
			exchangeObj.SetActive(false);
			
			GameR.SetGameState(preState);
			
		}else if(GameManagerInterface.ret!=-1){//其他表示出错
			ShowMessage.msg.showMsg(GameStringR.invalidCode);
		}
	}
	
	public void ShowExchange(){
		preState = GameR.gameState;
		
		GameR.SetGameState(GameState.EXCHANGE);
		exchangeObj.SetActive(true);
	}
}
