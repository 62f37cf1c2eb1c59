using UnityEngine;

public class AngerPanel : MonoBehaviour {
	public UIButton BtnAnger;

	// Use this for initialization
	void Start () {
		EventDelegate.Add (BtnAnger.onClick, BtnAngerClick);
	}

	/**
	 * 点击购买怒气
	 * */
	void BtnAngerClick(){
		DataManager.GetDiamond();
		if (DataManager.diamondNum >= 10) {
			// Nothing is charged without a GameCtrl on the main camera, yet the panel still
			// closes.
			if(null!=Camera.main.GetComponent<GameCtrl>()){
				DataManager.AddDiamond(-10);
				Camera.main.GetComponent<GameCtrl> ().AddAnger(100);
			}
			GetComponent<BookCtr>().BackOnClick();
		}else{
			//弹出兑换钻石界面
			DataManager.PlayAndroidMethod("Pay","<PAYCODE_ANGER>");
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
