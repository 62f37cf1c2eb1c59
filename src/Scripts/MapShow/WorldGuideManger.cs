/*
 * Runs the world-map tutorial hint. If the guide is not yet completed, it hooks the hint button
 * and glides the guide sprite to just above that button. When the move ends, completeMove shows
 * the mask over the button together with a speech bubble, and clicking the button hides the sprite
 * and fades the mask. When the guide is already completed, the object destroys itself.
 */
using UnityEngine;


public class WorldGuideManger : MonoBehaviour {

	public UIButton remindButton;//世界地图提示按钮
	public GameObject guideSprite;//世界地图提示精灵
	public GameObject frame;//世界地图按钮遮罩
	public GameObject qipao;//世界地图提示气泡
	public GameObject qipaoLabel;//世界地图提示文字

	// Use this for initialization
	void Start () {
		if (!DataManager.getCompletGuide()) {
		
			EventDelegate.Add(remindButton.onClick,new EventDelegate.Callback(buttonListener));
			iTween.MoveTo(guideSprite,iTween.Hash("position",remindButton.transform.position+new Vector3(-0.05f,0.2f),"time",0.8f,
			                                      "easetype","Linear","oncomplete","completeMove","oncompletetarget",gameObject));
		}else{
		
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void completeMove(){
		//使遮罩显示并定位在引导按钮周围，显示气泡，调整气泡大小，改变气泡文字
		frame.GetComponent<UISprite>().color=new Color(frame.GetComponent<UISprite>().color.r,frame.GetComponent<UISprite>().color.g,frame.GetComponent<UISprite>().color.b,1);
		frame.transform.position=remindButton.transform.position;
		if(!qipao.activeSelf){ qipao.SetActive(true);}
		qipaoLabel.GetComponent<UILabel>().text="点击进入您能进入的最高关卡";
		iTween.ScaleFrom(qipao,iTween.Hash("x",0,"y",0,"time",0.3f,
		                                   "easetype","Linear"));
	}
	void buttonListener(){
		
		guideSprite.SetActive(false);
		frame.GetComponent<UISprite>().color=new Color(frame.GetComponent<UISprite>().color.r,frame.GetComponent<UISprite>().color.g,frame.GetComponent<UISprite>().color.b,0.02f);
	}
}
