/*
 * Counts its label up from 0 to DataManager.HaveGold over one second, ignoring time scale, showing
 * "+n". At the end it calls DataManager.GetGold and SetDate and zeroes HaveGold.
 */
using UnityEngine;

public class GoldNumTo : MonoBehaviour 
{
	private int showNum;
	// Use this for initialization
	void Start () 
	{
		initial();
		iTween.ValueTo(gameObject, iTween.Hash ("from", 0, "to", DataManager.HaveGold, "time", 1, "onupdate", "changeNum", "oncompletetarget", gameObject, "oncomplete", "onValueComplete","ignoretimescale",true));
	}

	void initial()
	{
		showNum = 0;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void changeNum(int num)
	{
		showNum = num;
		gameObject.GetComponent<UILabel>().text = "+"+showNum;
	}

	void onValueComplete()
	{
		DataManager.GetGold();
		DataManager.HaveGold = 0;
		DataManager.SetDate();
	}
}
