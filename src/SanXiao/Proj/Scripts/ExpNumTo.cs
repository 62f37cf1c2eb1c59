/*
 * Counts a label up from 0 to DataManager.HaveExp over one second, ignoring time scale, and spawns
 * an object tagged upgread. After 0.3 s it adds HaveExp to the saved experience, zeroes HaveExp
 * and raises the saved hero level as far as the experience covers.
 */
using UnityEngine;
using System.Collections;

public class ExpNumTo : MonoBehaviour {
	
	private int showNum;
	private GameObject upgread;
	// Use this for initialization
	void Start () {
		initial();
		// HaveExp is read here, before UpGread zeroes it 0.3 s later, so the label shows the
		// gained amount.
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",DataManager.HaveExp,"time",1,
			"onupdate","changeNum","oncompletetarget",gameObject,"oncomplete","onValueComplete","ignoretimescale",true));
		
		int playerSex = PlayerPrefs.GetInt("playersex", 1);
		if(playerSex == 1)
		{
			GameObject obj = Resources.Load("Prefabs/Upgread") as GameObject;
			upgread = GameObject.Instantiate(obj,obj.transform.position,obj.transform.rotation) as GameObject;
			upgread.tag = "upgread";
		}
		else if(playerSex == 2)
		{
			GameObject obj = Resources.Load("Prefabs/Upgread") as GameObject;
			upgread = GameObject.Instantiate(obj,obj.transform.position,obj.transform.rotation) as GameObject;
			upgread.tag = "upgread";
		}

		StartCoroutine(UpGread());
	}
	
	private void initial()
	{
		showNum = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void changeNum(int num)
	{
		showNum = num;
		gameObject.GetComponent<UILabel>().text = "+" + showNum;
	}
	
	private void onValueComplete()
	{
		
	}
	
	IEnumerator UpGread()
	{
		yield return new WaitForSeconds(0.3f);
		EquipData data = new EquipData();
		int nowExp = PlayerPrefs.GetInt("nowexp", 0);
		nowExp += DataManager.HaveExp;
		DataManager.HaveExp = 0;
		int nowlevel = PlayerPrefs.GetInt("herolevel", 1);
		if(nowlevel < DataManager.MAX_LEVEL)
		{
			// need_exp[level - 1] is the cost of leaving that level: level 1, 150 experience,
			// need_exp[0] = 100 and need_exp[1] = 200 give level 2 with 50 left.
			while(nowExp >= data.need_exp[nowlevel - 1])
			{
				nowExp -= data.need_exp[nowlevel - 1];
				nowlevel++;
				// Reaching MAX_LEVEL drops leftover experience to 0 and skips the sound and effect
				// for that last step.
				if(nowlevel == DataManager.MAX_LEVEL)
				{
					nowExp = 0;
					break;
				}
			
				Camera.main.GetComponent<GameCtrl>().hero.GetComponent<HeroSound>().UpgreadSound();
				upgread.SetActive(true);
			}
		}
		PlayerPrefs.SetInt("herolevel", nowlevel);
		PlayerPrefs.SetInt("nowexp", nowExp);
	}

}
