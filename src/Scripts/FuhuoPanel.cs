/*
 * Revive purchase panel: on click it reads the diamond count, and with 20 or more it spends 20,
 * revives through the object tagged FailedButtom and closes the panel; with fewer it sends a pay
 * request instead.
 */
using UnityEngine;

public class FuhuoPanel : MonoBehaviour {
	public UIButton Fuhuo;

	// Use this for initialization
	void Start () {
		EventDelegate.Add (Fuhuo.onClick, BtnFuhuoClick);
	}

	/**
	 * 复活点击事件
	 * */
	void BtnFuhuoClick(){
		DataManager.GetDiamond();
		if (DataManager.diamondNum >= 20) {
			if(null!=GameObject.FindGameObjectWithTag("FailedButtom")){
				DataManager.AddDiamond(-20);
				GameObject.FindGameObjectWithTag("FailedButtom").GetComponent<FallingFaild>().PayFuhuo();
			}
			GetComponent<BookCtr>().BackOnClick();
		}else{
			//弹出兑换钻石界面
			DataManager.PlayAndroidMethod("Pay","<PAYCODE_REVIVE>");
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
