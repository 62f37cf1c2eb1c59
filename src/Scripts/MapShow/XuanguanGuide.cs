/*
 * Walks the player through the level-select tutorial one button at a time. Start queues the
 * secondButton objects with their hint texts, hooks each one's click, and flies the guide sprite
 * to the first. When that move ends, showFrameAndeMengban places the mask on the head of the queue
 * and opens the bubble. A click runs buttonListener, and hideFrameAndMengban then drops the head
 * entry; while entries remain, SpriteMoveTo flies to the next one, so guideButtonList and guideIfm
 * must stay the same length.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class XuanguanGuide : MonoBehaviour {

	public GameObject[] firstButton;//精灵1 点击关卡覆盖 消除精灵
	public GameObject[] secondButton;//小火代替精灵点击关卡开始战斗
	public UISprite remindFrame;//覆盖按钮的遮罩
	public GameObject guideSprite;//小火
	public GameObject qipao;//气泡
	public GameObject qipaoLabel;//气泡文字
	private ArrayList guideButtonList;//提示按钮列表
	private Vector3 qipaoOrigionScale;//气泡原始scale值
	ArrayList firstGuideIfm;//第一次遮罩提示string
	ArrayList secondGuideIfm;//第二次遮罩提示string
	ArrayList guideIfm;//此阶段遮罩提示string
	private  Animator anim;
	public GameObject[] SpritePart;
	// Use this for initialization
	void Start () {
		anim=guideSprite.GetComponent<Animator>();
		secondGuideIfm=new ArrayList();
		firstGuideIfm=new ArrayList();
		firstGuideIfm.Add("点击此处开始战斗");
		secondGuideIfm.Add("点击此处开始战斗");
		if (!DataManager.getCompletGuide()) {
			guideButtonList= new ArrayList();
			guideIfm=new ArrayList();
			
			for (int i =0; i<secondButton.Length; i++) {
				guideButtonList.Add(secondButton[i]);
					if(((GameObject)guideButtonList[i]).GetComponent<UIButton>()!=null){
						EventDelegate.Add(((GameObject)guideButtonList[i]).GetComponent<UIButton>().onClick,new EventDelegate.Callback(buttonListener));
					}
				// Mathf.Min clamps the index to the last text, so with a single text every button
				// gets the same hint.
				guideIfm.Add((secondGuideIfm[Mathf.Min(i, secondGuideIfm.Count-1)]).ToString());
			}
			
			qipaoOrigionScale=qipao.transform.localScale;
			
		
			if (guideButtonList.Count>0) {
				
				iTween.MoveTo(guideSprite,iTween.Hash("position",((GameObject)guideButtonList[0]).transform.position+new Vector3(0,0.2f,0),
				                                      "time",1,"easetype","Linear","oncomplete","showFrameAndeMengban","oncompletetarget",gameObject));
			}
		}else{
		
			Destroy(gameObject);
		}
	}
	void setSpriteLayer(){
		// Reparents the guide sprite under the first button and moves each SpritePart that has a
		// SpriteRenderer onto the UI sorting layer.
		guideSprite.transform.parent=firstButton[0].transform;
		for (int i=0;i<SpritePart.Length;i++) {
			Debug.Log("拉斯克奖弗兰克司法局");
			if (SpritePart[i].GetComponent<SpriteRenderer>()!=null) {
				SpritePart[i].GetComponent<SpriteRenderer>().sortingLayerName="UI";
		
			}
		
		}
	
	}
	// Update is called once per frame
	void Update () {
		
	}
	void hideFrameAndMengban(){
		
		if (guideButtonList.Count>0) {
			
			guideButtonList.RemoveAt(0);
			guideIfm.RemoveAt(0);
		}
		//数据计数，精灵大动作 透明度信息提示
		if (guideButtonList.Count==0) {
			// Completion is saved only if the start flag was set; the start flag is cleared either
			// way.
			if (DataManager.getStartGuide()) {
				DataManager.setCompleteGuide(true);
			}
			
			DataManager.setStartGuide(false);
		
		}
		
		// Alpha 0.02 nearly hides the mask between steps; showFrameAndeMengban sets it back to 1.
		remindFrame.color=new Color(remindFrame.color.r,remindFrame.color.g,remindFrame.color.b,0.02f);
		if (guideButtonList.Count>0) {

			StartCoroutine(SpriteMoveTo());
		}

		
	}
	IEnumerator SpriteMoveTo(){


		// After a 0.1 s pause, the fly animation starts and the sprite moves to 0.15 above the
		// next button while the bubble shrinks to nothing; the move's completion calls
		// showFrameAndeMengban again, which closes the loop.
		yield return new WaitForSeconds(0.1f);
		anim.SetTrigger("fly");
		iTween.MoveTo(guideSprite,iTween.Hash("position",((GameObject)guideButtonList[0]).transform.position+new Vector3(0,0.15f,0),
		                                      "time",1f,"easetype","Linear","oncomplete","showFrameAndeMengban","oncompletetarget",gameObject));
		iTween.ScaleTo(qipao,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype","Linear"));
	
	
	
	
	
	
	}
	void showFrameAndeMengban(){

		anim.SetTrigger("idle");
		//按钮定位，激活气泡，并将气泡文字设置为遮罩string
		if(!qipao.activeSelf){ qipao.SetActive(true);}
		// Reads guideIfm[0], so it needs at least one entry; hideFrameAndMengban only schedules a
		// move while entries remain.
		qipaoLabel.GetComponent<UILabel>().text=guideIfm[0].ToString();
		remindFrame.color=new Color(remindFrame.color.r,remindFrame.color.g,remindFrame.color.b,1);
		if (guideButtonList.Count>0) {
			remindFrame.transform.position=((GameObject)guideButtonList[0]).transform.position;
		}
		
		iTween.ScaleTo(qipao,iTween.Hash("x",qipaoOrigionScale.x,"y",qipaoOrigionScale.y,"time",0.3f,
		                                 "easetype","Linear"));
		                                    
		                                      
	}
	void buttonListener(){
		// With exactly eight queued buttons, entry 2 is replaced by the first child of
		// secondButton[5] not named 0(Clone), and that child's click is hooked as well.
		if (guideButtonList.Count==8) {
			for (int i=0; i<secondButton[5].transform.childCount;i++) {
				if (secondButton[5].transform.GetChild(i).name!="0(Clone)"){
				
				guideButtonList[2]=secondButton[5].transform.GetChild(i).gameObject;
				EventDelegate.Add(((GameObject)guideButtonList[2]).GetComponent<UIButton>().onClick,
				                  new EventDelegate.Callback(buttonListener));
				break;
				}
			}
		
		}
		hideFrameAndMengban();
	}
}
