/*
 * Makes the UISprite pulse. Start sets its alpha to 0, keeping RGB. Each frame, Update raises
 * alpha by 0.02 up to 1, then lowers it to 0.3 and back again: about 50 frames up from 0, then
 * about 35 frames per descent.
 */
using UnityEngine;

public class GuideFrameFade : MonoBehaviour {
	private bool startFade;
	private float alphf;
	private bool startDown;
	private bool startUP = true;
	// Use this for initialization
	void Start () {
		this.gameObject.GetComponent<UISprite> ().color = new Color(this.gameObject.GetComponent<UISprite> ().color.r,this.gameObject.GetComponent<UISprite> ().color.g,this.gameObject.GetComponent<UISprite> ().color.b,0f);
	}
	// Update is called once per frame
	void Update () {
		if (startUP) {
			alphf+=0.02f;
			if(alphf>=1){
				startUP = false;
				startDown = true;
			}
		}
		if(startDown){
			alphf-=0.02f;
			if(alphf<=0.3){
				startUP =true;
				startDown = false;
			}
		}
		this.gameObject.GetComponent<UISprite> ().color = new Color(this.gameObject.GetComponent<UISprite> ().color.r,this.gameObject.GetComponent<UISprite> ().color.g,this.gameObject.GetComponent<UISprite> ().color.b,alphf);
	}

	/// <summary>
	/// The next Update continues from the new alpha in whichever direction is active.
	/// </summary>
	void changeAlph(float alpha){
		alphf = alpha;
	}

}
