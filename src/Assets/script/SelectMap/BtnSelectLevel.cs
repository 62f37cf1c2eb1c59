/*
 * Level-select button. Its GameObject name carries the level number, which decides whether the
 * button is shown, how many of its three stars are lit and whether a New badge is added. A click
 * resets the per-run counters and marks the level as played. With energy left, it locks the
 * button, shows blackSprite and builds the level's monster data into DataManager.LevelData;
 * otherwise it opens the book tagged Book.
 */
using UnityEngine;

public class BtnSelectLevel : MonoBehaviour
{	
	public GameObject blackSprite;
	private GameObject star;
	private GameObject star1;
	private GameObject star2;
	private GameObject star3;
	private int now_lv;
	private int MaxLevel = 1;

	BookCtr bookCtr;
	// Use this for initialization
	void Start ()
	{
		bookCtr = GameObject.FindGameObjectWithTag ("Book").GetComponent<BookCtr> ();
		// The name must split on '-' into at least three parts with an integer third part. For
		// example, x-y-5 gives level 5; otherwise Start throws.
		string[] nameParts= gameObject.name.Split('-');
		now_lv = int.Parse(nameParts[2]);

		MaxLevel = PlayerPrefs.GetInt ("MaxLevel", 1);

		if (now_lv > MaxLevel) {
			// Locked levels are deactivated, but the rest of Start still runs and sets up their
			// stars.
			gameObject.SetActive (false);
		}
		star = transform.FindChild ("Star").gameObject;
		star1 = star.transform.FindChild ("star1").gameObject;
		star2 = star.transform.FindChild ("star2").gameObject;
		star3 = star.transform.FindChild ("star3").gameObject;
		int StarNum = PlayerPrefs.GetInt ("StarNum" + (now_lv), 0);
		int HasPlay = PlayerPrefs.GetInt ("HasPlay"+ (now_lv), 0);
		// The New badge appears only on the highest unlocked level, and only while its HasPlay
		// flag is 0.
		if (HasPlay == 0 && now_lv==MaxLevel) {
			GameObject mNew = (GameObject)Resources.Load ("Prefabs/New");
			NGUITools.AddChild (gameObject, mNew);
			transform.FindChild ("New(Clone)").localPosition = new Vector3 (-7f, -90f, 0f);
		}
		// A StarNum of 0–3 lights that many stars. Any other stored value leaves the stars as they
		// are in the prefab.
		if (StarNum == 0) {
			star1.SetActive (false);
			star2.SetActive (false);
			star3.SetActive (false);	
		} else if (StarNum == 1) {
			star1.SetActive (true);
			star2.SetActive (false);
			star3.SetActive (false);
		} else if (StarNum == 2) {
			star1.SetActive (true);
			star2.SetActive (true);
			star3.SetActive (false);	
		} else if (StarNum == 3) {
			star1.SetActive (true);
			star2.SetActive (true);
			star3.SetActive (true);	
		}
	}
	
	void AlphaFinished ()
	{
	}

	// Update is called once per frame
	void Update ()
	{	
	}

	void FixedUpdate ()
	{
	}

	void OnClick ()
	{
		DataManager.HaveGold = 0;
		DataManager.HaveExp = 0;
		
		DataManager.HaveChest = 0;
		
		// The played flag is written before the energy check, so even a click with no energy
		// removes the New badge the next time this button starts.
		PlayerPrefs.SetInt ("HasPlay" + now_lv, 1);
		int eneryNum = PlayerPrefs.GetInt ("EneryNum", 20);
		if (eneryNum > 0) {
			GetComponent<UIButton> ().enabled = false;
			NGUITools.SetActive (blackSprite, true);
			// Level numbers start at 1 and convertcsv rows start at 0, so level 5 reads row 4.
			DataManager.LevelName = now_lv-1;


			TextAsset ta = Resources.Load ("Data/convertcsv") as TextAsset;
			LitJson.JsonData jd = LitJson.JsonMapper.ToObject (ta.text);
			LitJson.JsonData obj = new LitJson.JsonData ();
	
			obj ["background"] = jd[DataManager.LevelName] ["map"];
			int monsterNum=int.Parse(jd[DataManager.LevelName]["monsternum"].ToString());
			obj["monster"]=new LitJson.JsonData();
			for (int i=0;i<monsterNum;i++) {
				(obj["monster"])["monster"+i.ToString()]=new LitJson.JsonData();
				(obj["monster"])["monster"+i.ToString()]["name"]=jd[DataManager.LevelName]["image"+i.ToString()];
				(obj["monster"])["monster"+i.ToString()]["health"]=jd[DataManager.LevelName]["blood"+i.ToString()];
				(obj["monster"])["monster"+i.ToString()]["atkNum"]=jd[DataManager.LevelName]["atk"+i.ToString()];
				(obj["monster"])["monster"+i.ToString()]["defNum"]=jd[DataManager.LevelName]["def"+i.ToString()];
				(obj["monster"])["monster"+i.ToString()]["hitCD"]=jd[DataManager.LevelName]["cd"+i.ToString()];
				(obj["monster"])["monster"+i.ToString()]["skillType"]=jd[DataManager.LevelName]["skill"+i.ToString()];
				(obj["monster"])["monster"+i.ToString()]["skillDamage"]=jd[DataManager.LevelName]["skilldamage"+i.ToString()];
				(obj["monster"])["monster"+i.ToString()]["skillCD"]=jd[DataManager.LevelName]["skillcd"+i.ToString()];
				(obj["monster"])["monster"+i.ToString()]["skillNums"]=jd[DataManager.LevelName]["skillnum"+i.ToString()];
				(obj["monster"])["monster"+i.ToString()]["exp"]=jd[DataManager.LevelName]["exp"+i.ToString()];
				(obj["monster"])["monster"+i.ToString()]["itemChance"]=jd[DataManager.LevelName]["itemchance"+i.ToString()];
			}
			
			DataManager.LevelData = obj.ToJson ().ToString ();
		} else {
			bookCtr.showBook();
		}
	}
}
