/*
 * Fades the sprite over half a second, then asynchronously loads "GuideZhandou" if the guide is
 * not complete, or "Level" otherwise. On start it also spends one energy point and shows the new
 * "n/20" count.
 */
using UnityEngine;
using System.Collections ;
/**
 * 背景渐变后加载场景的动画
 * */
public class WorldBlackSprite : MonoBehaviour {
	public float from = 1;
	public float to = 0;
	public UILabel eneryLab;
	private Color c;
	void Start () {
		c = GetComponent<SpriteRenderer> ().color;
		iTween.ValueTo (gameObject, iTween.Hash (
			"from", from,
			"to", to,
			"easetype", iTween.EaseType.linear,
			"onupdate", "onAlphaUpdate", 
			"oncompletetarget", gameObject, "oncomplete","AlphaFinished",
			"time", 0.5f,"ignoretimescale",true));

		int thisEneryNum = PlayerPrefs.GetInt("EneryNum",20);
		// Spending from full energy stamps LastPlay now, so RecoveryEnery's recovery interval is
		// counted from this spend.
		if(thisEneryNum>=20)PlayerPrefs.SetString("LastPlay",System.DateTime.Now.ToString());
		thisEneryNum --;
		PlayerPrefs.SetInt("EneryNum",thisEneryNum);
		eneryLab.text = thisEneryNum.ToString ()+"/20";
	}

	void onAlphaUpdate(float alpha){
		c.a = alpha;
		GetComponent<SpriteRenderer> ().color = c;
	}

	void AlphaFinished(){
		StartCoroutine(LoadSceneAsync());
	}

	/**
	 * 加载异步场景
	 * */
	IEnumerator LoadSceneAsync(){
		if (!DataManager.getCompletGuide()) {
			yield return Application.LoadLevelAsync("GuideZhandou");
		}else{
			yield return Application.LoadLevelAsync("Level");
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
