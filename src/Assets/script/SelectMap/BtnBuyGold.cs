/*
 * Trades diamonds for gold at the cost and amount shown in sibling labels. When diamonds fall
 * short, it starts a pay request sized to the shortfall.
 */
using UnityEngine;

public class BtnBuyGold : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		int buyNum = int.Parse(transform.parent.FindChild ("CostLabel").GetComponent<UILabel> ().text);
		int goldNum = int.Parse(transform.parent.FindChild ("GoldNum").GetComponent<UILabel> ().text);
		DataManager.GetDiamond ();
		DataManager.GetGold ();
		if(DataManager.diamondNum >= buyNum){
			DataManager.AddDiamond (-buyNum);
			DataManager.AddGold (goldNum);
		}else{
			// A shortfall of 50 or less uses the first code, 51–100 the second, and above 100 the
			// third. For example, a cost of 120 with 30 diamonds lacks 90, which picks the second
			// code.
			int lackNum = buyNum - DataManager.diamondNum;
			if(lackNum<=50){
				DataManager.PlayAndroidMethod ("Pay", "<PAY_CODE_05>");
			}else if(lackNum>50 && lackNum<=100){
				DataManager.PlayAndroidMethod ("Pay", "<PAY_CODE_06>");
			}else{
				DataManager.PlayAndroidMethod ("Pay", "<PAY_CODE_08>");
			}
		}
	}
}
