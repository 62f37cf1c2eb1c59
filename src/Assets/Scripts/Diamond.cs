/*
 * Spins a diamond by cycling three sprite frames every 0.1 s until its TweenPosition finishes. It
 * then swaps to a single resized sprite, fades alpha from 1 to 0 and destroys itself.
 */
using UnityEngine;

public class Diamond : MonoBehaviour {
	float	 diaTime = 0.0f;
	int diaNum = 0;
	bool posF = false;
	// Use this for initialization
	void Start () {
		EventDelegate.Add(GetComponent<TweenPosition>().onFinished,new EventDelegate.Callback(posFinished));
	}
	
	void posFinished(){
		posF = true;
		GetComponent<UISprite>().spriteName = "蓝光";
		GetComponent<UISprite>().height = 156;
		GetComponent<UISprite>().width = 181;
		gameObject.AddComponent<TweenAlpha>();
		TweenAlpha TA = GetComponent<TweenAlpha>();
		EventDelegate.Add(TA.onFinished,new EventDelegate.Callback(alphaFinished));
		TA.from = 1.0f;
		TA.to = 0.0f;
		GetComponent<TweenAlpha>().PlayForward();
	}

	void alphaFinished(){
		Destroy(gameObject);
	}

	// Update is called once per frame
	void Update () {
		if(!posF){
			diaTime += Time.deltaTime;
			if(diaTime > 0.1f){
				diaTime = 0;
				diaNum++;
				// diaNum % 3 + 1 cycles through 1, 2, 3; the first tick has diaNum 1 and shows
				// frame 2.
				if(diaNum % 3 + 1 == 1){
					GetComponent<UISprite>().spriteName = "钻石自转1";
				}else if(diaNum % 3 + 1 == 2){
					GetComponent<UISprite>().spriteName = "钻石自转2";
				}else if(diaNum % 3 + 1 == 3){
					GetComponent<UISprite>().spriteName = "钻石自转3";
				}
			}
		}
	}
}
