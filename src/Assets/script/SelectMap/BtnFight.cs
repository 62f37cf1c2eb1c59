/*
 * Fight button that leads into battle. Pressing it shakes a color overlay and raises particle
 * emission; clicking it waits 0.2 s, fades whiteSprite in and loads a scene when that fade
 * finishes. Before the guide is complete, it first builds level data for the highest unlocked
 * level and loads GuideZhandou; afterwards it loads world1. whiteSpriteIN is destroyed when its
 * own alpha tween finishes.
 */
using UnityEngine;
using System.Collections;

public class BtnFight : MonoBehaviour
{
	public GameObject whiteSprite;
	public GameObject whiteSpriteIN;
	public GameObject sharkColor;
	public ParticleSystem ps;
	
	TweenColor tc;
	
	// Use this for initialization
	void Start ()
	{
		// Reports level-0 as started to analytics; OnClick reports it finished.
		Umeng.GA.StartLevel("level-0");
		tc = sharkColor.GetComponent<TweenColor> ();
		EventDelegate.Add (tc.onFinished,tcFinished);
		
		EventDelegate.Add (whiteSprite.GetComponent<TweenAlpha> ().onFinished, AlphaFinish);
		EventDelegate.Add (whiteSpriteIN.GetComponent<TweenAlpha> ().onFinished, AlphaINFinish);
	}
	
	private void AlphaINFinish ()
	{
		Destroy (whiteSpriteIN);
	}
	
	private void AlphaFinish ()
	{
		// Level data is built only on the guide path. The world1 path leaves DataManager.LevelData
		// unchanged.
		if (DataManager.getCompletGuide () == false) {
			loadLevelIfm ();
			Application.LoadLevel ("GuideZhandou");
		} else {
			Application.LoadLevel ("world1");
		}
	}
	
	IEnumerator ChangeWhite (){
		yield return new WaitForSeconds(0.2f);
		NGUITools.SetActive (whiteSprite, true);
		// Rewinding before PlayForward makes the fade start from the beginning even if it has
		// played before.
		whiteSprite.GetComponent<TweenAlpha>().ResetToBeginning ();
		whiteSprite.GetComponent<TweenAlpha>().PlayForward ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnClick ()
	{
		Umeng.GA.FinishLevel("level-0");
		DataManager.BianQiang = false;
		StartCoroutine (ChangeWhite());
	}
	
	void OnPress (bool isPressed)
	{
		// Releasing sets emission back to 15, as do drag-over and drag-out. A press raises it to
		// 100 and restarts the shake tween.
		if (!isPressed) {
			ps.emissionRate = 15;
			return;
		}
		ps.emissionRate = 100;
		tc.ResetToBeginning ();
		tc.PlayForward ();
		NGUITools.SetActive (sharkColor, true);
	}
	
	void OnHover ()
	{
	}
	
	void tcFinished ()
	{
		NGUITools.SetActive (sharkColor, false);	
	}

	void OnDragOver ()
	{
		ps.emissionRate = 15;
	}

	void OnDragOut ()
	{
		ps.emissionRate = 15;
	}

	void loadLevelIfm ()
	{
		// Energy defaults to 20. At 0 or below nothing is built, yet AlphaFinish still loads
		// GuideZhandou.
		int eneryNum = PlayerPrefs.GetInt ("EneryNum", 20);
		if (eneryNum > 0) {
			int maxlevel = PlayerPrefs.GetInt ("MaxLevel", 1);		
			// LevelName is a zero-based row index into the convertcsv array, so MaxLevel 3 selects
			// row 2.
			DataManager.LevelName = maxlevel - 1;
			TextAsset ta = Resources.Load ("Data/convertcsv") as TextAsset;
			LitJson.JsonData jd = LitJson.JsonMapper.ToObject (ta.text);
			LitJson.JsonData obj = new LitJson.JsonData ();
	
			obj ["background"] = jd [DataManager.LevelName] ["map"];
			// monsternum sets how many monster entries are copied. With 2, the output holds
			// monster0 and monster1, mapping columns such as image0, blood0 and atk0 to name,
			// health and atkNum.
			int monsterNum = int.Parse (jd [DataManager.LevelName] ["monsternum"].ToString ());
			obj ["monster"] = new LitJson.JsonData ();
			for (int i = 0; i < monsterNum; i++) {
				(obj ["monster"]) ["monster" + i.ToString ()] = new LitJson.JsonData ();
				(obj ["monster"]) ["monster" + i.ToString ()] ["name"] = jd [DataManager.LevelName] ["image" + i.ToString ()];
				(obj ["monster"]) ["monster" + i.ToString ()] ["health"] = jd [DataManager.LevelName] ["blood" + i.ToString ()];
				(obj ["monster"]) ["monster" + i.ToString ()] ["atkNum"] = jd [DataManager.LevelName] ["atk" + i.ToString ()];
				(obj ["monster"]) ["monster" + i.ToString ()] ["defNum"] = jd [DataManager.LevelName] ["def" + i.ToString ()];
				(obj ["monster"]) ["monster" + i.ToString ()] ["hitCD"] = jd [DataManager.LevelName] ["cd" + i.ToString ()];
				(obj ["monster"]) ["monster" + i.ToString ()] ["skillType"] = jd [DataManager.LevelName] ["skill" + i.ToString ()];
				(obj ["monster"]) ["monster" + i.ToString ()] ["skillDamage"] = jd [DataManager.LevelName] ["skilldamage" + i.ToString ()];
				(obj ["monster"]) ["monster" + i.ToString ()] ["skillCD"] = jd [DataManager.LevelName] ["skillcd" + i.ToString ()];
				(obj ["monster"]) ["monster" + i.ToString ()] ["skillNums"] = jd [DataManager.LevelName] ["skillnum" + i.ToString ()];
				(obj ["monster"]) ["monster" + i.ToString ()] ["exp"] = jd [DataManager.LevelName] ["exp" + i.ToString ()];
				(obj ["monster"]) ["monster" + i.ToString ()] ["itemChance"] = jd [DataManager.LevelName] ["itemchance" + i.ToString ()];
			}
			// The assembled object is passed on as a JSON string through DataManager.LevelData.
			DataManager.LevelData = obj.ToJson ().ToString ();
			
		}
	}

}
