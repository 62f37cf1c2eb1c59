/*
 * Opens the VIP book on every click. If the stored sign-in counter (default -1) is 9 or more, it
 * is first reset to -1 and IsVIP is set to "false".
 */
using UnityEngine;

public class BtnVIP : MonoBehaviour {

	public GameObject TellLabel;
	public BookCtr vipBookCtr;
	public GameObject parent;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		int vipSignTimes = PlayerPrefs.GetInt ("VipSignTimes" , -1);//领取VIP天数

		int currVipSignTimes = vipSignTimes + 1 ;
		// Only the reset is written here. For example, a stored 9 gives 10 and triggers the reset,
		// while a stored 4 leaves everything unchanged.
		if(currVipSignTimes >= 10){
			PlayerPrefs.SetInt ("VipSignTimes" ,-1);//领取VIP天数
			PlayerPrefs.SetString ("IsVIP" , "false");
			string isVip = PlayerPrefs.GetString ("IsVIP", "false");
			if(isVip == "false"){
				vipBookCtr.showBook();
			}
		}else{
			string isVip = PlayerPrefs.GetString ("IsVIP", "false");
			if(isVip == "false"){
				vipBookCtr.showBook();
			}else{
				vipBookCtr.showBook();
			}
		}
	}
}
