/*
 * Fades the sprite's alpha from 0 to 1 over half a second of unscaled time, then sets "havehero"
 * to "yes" and loads "MainS".
 */
using UnityEngine;

/**
 * 背景渐变后加载场景的动画
 * */
public class GuideWhiteSprite : MonoBehaviour {
	public float from = 0;
	public float to = 1;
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
	}
	
	/// <summary>
	/// Color is a struct, so the cached copy is changed and then assigned back to the renderer on
	/// each step.
	/// </summary>
	void onAlphaUpdate(float alpha){
		c.a = alpha;
		GetComponent<SpriteRenderer> ().color = c;
	}
	
	void AlphaFinished(){
		PlayerPrefs.SetString("havehero","yes");
		Application.LoadLevel("MainS");
	}
	// Update is called once per frame
	void Update () {
		
	}
}
