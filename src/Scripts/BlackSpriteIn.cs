/*
 * Fades the attached sprite's alpha from `from` to `to` over half a second of unscaled time with
 * iTween, writing each step into a cached color copy, then destroys the object when the tween
 * completes.
 */
using UnityEngine;
/**
 * 背景渐变并消失的动画
 * */
public class BlackSpriteIn : MonoBehaviour {
	public float from = 1;
	public float to = 0;
	private Color c;

	// Use this for initialization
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

	void onAlphaUpdate(float alpha){
		c.a = alpha;
		GetComponent<SpriteRenderer> ().color = c;
	}

	void AlphaFinished(){
		Destroy(gameObject);
	}
	// Update is called once per frame
	void Update () {

	}
}
