/*
 * Runs the failure panel as a scroll that unrolls and later rolls back up. Update lowers the
 * UIPanel clip offset linearly over completeFallingTime, while iTween callbacks pass the animation
 * from paper1 to paper2 and finally show faildAnimation. The controller's qipanEnable is held true
 * throughout, which blocks Candy input. A revive records the roll-up start time, after which
 * Update raises the offset back and the callbacks run paper2 then paper1 in reverse. The last
 * callback resumes the board's tweens, clears qipanEnable, resets the state and deactivates the
 * parent.
 */
using UnityEngine;

public class FallingFaild : MonoBehaviour {

	public BookCtr fuhuoBook;

	//下落到结束総時間
    public float completeFallingTime ;
	
	//初始截取长度
	private float startoffsetY;

	//当前已过时间
	private float currentTime;
	//第一张纸
		public GameObject paper1;
	//第二张纸
		public GameObject paper2;
	//记录记录第二张下落的开始时间
		private float paper2StartFalingTime;
	//record the time of  the paper start rollup
		private float startRollUpTime;

		/// <summary>
		/// top and cent are the rest positions of paper1 and paper2, restored after roll-up; buttom
		/// is the child named buttom.
		/// </summary>
		private Transform top;
		private Transform cent;
		private Transform buttom;
		
		/// <summary>
		/// Each paper's leg takes a share of completeFallingTime in proportion to these heights:
		/// distances 300 and 100 with 2 s give 1.5 s and 0.5 s.
		/// </summary>
		private float distance1;
		private float distance2;
		
	//是否开始下落
		private bool startFalling;
	//第一张纸是否开始收起	
		private bool firstRollUp;
	//是否开始收起
		private bool startRollUp;	

	float sw;
	float sh;
	float targetScale;
	float currentWidth;

	float finaOffestY;
	float startRollUpOffeset;

	float startClipRange;

	public GameObject faildAnimation;


	public GameObject buttonFuhuo;

	public UIButton BtnYes;

	public UIButton BtnBianqiang;

	public SanXiaoController sanxiaocontroller;

	public GameObject WhiteSpriteOut;

	// Use this for initialization
	void Start () {

		sw = Screen.width;
		sh = Screen.height;
		currentWidth = 1136 * sw / sh;
		targetScale = currentWidth / 640;
	

		top = paper1.transform;
		cent = paper2.transform;
		buttom = transform.Find("buttom").transform;

		distance1 = top.position.y - cent.position.y;
		distance2 = cent.position.y - buttom.position.y;

		// Scaled before initial runs, so initial's offsets use the scaled clip height.
		GetComponent<UIPanel>().baseClipRegion = GetComponent<UIPanel>().baseClipRegion * targetScale;

		initial();

		EventDelegate.Add(buttonFuhuo.GetComponent<UIButton>().onClick,new EventDelegate.Callback(StartFuhuo));  
		EventDelegate.Add(BtnYes.onClick,new EventDelegate.Callback(BtnYesClick));  

		EventDelegate.Add(BtnBianqiang.onClick,new EventDelegate.Callback(BtnBianqiangClick));  
	}

	/// <summary>
	/// Sets the BianQiang flag and shows WhiteSpriteOut.
	/// </summary>
	void BtnBianqiangClick()
	{
		DataManager.BianQiang = true;
		WhiteSpriteOut.SetActive(true);
	}
	void BtnYesClick()
	{
		// Reports the failed level through Umeng, numbered from 1: LevelName 0 sends level-1.
		Umeng.GA.FailLevel("level-"+(DataManager.LevelName+1).ToString());

		WhiteSpriteOut.SetActive(true);
	}
	
	//设置初始数据
	public void initial(){
	
	currentTime = 0;
 		// The clip offset starts half the clip height up, plus 533 scaled units minus 568.
 		GetComponent<UIPanel>().clipOffset = new Vector3(0,GetComponent<UIPanel>().finalClipRegion.w/2 + (533 * targetScale - 568),0);

		// Total travel is 533/583 of the clip height; a height of 583 gives 533.
		finaOffestY = GetComponent<UIPanel>().finalClipRegion.w*533/583;

		startoffsetY = GetComponent<UIPanel>().clipOffset.y;


 		startFalling = false;
		startRollUp = false;	

		firstRollUp = false;

	}
	
		// Update is called once per frame
	void Update () {
	
	// currentTime keeps running after the fall, so roll-up timing uses currentTime -
	// startRollUpTime.
	currentTime += Time.deltaTime;
	
	if(currentTime <= completeFallingTime)
	{
		
		// Linear in time: at half of completeFallingTime the offset is startoffsetY - finaOffestY
		// / 2.
		GetComponent<UIPanel>().clipOffset = new Vector2(0,startoffsetY - (currentTime/completeFallingTime)*finaOffestY);
		
		// Runs once per fall; initial clears startFalling so the next showing replays it.
		if(!startFalling)
		{
			
			// Blocks Candy presses and drags until paper1CompleteRollUp clears it.
			sanxiaocontroller.qipanEnable = true;
			
			paper1.SetActive(true);
			startFalling = true;


			//下落效果，tween字体x速度
		iTween.ValueTo(gameObject,
			               iTween.Hash("from",0,"to",1,"time",completeFallingTime * distance1/(distance1+distance2),"easetype","Linear",
				           "onupdate","fallingPaper1Y","oncomplete","paper1CompleteFalling","oncompletetarget",gameObject)
			               );

		//下落效果，改变3D缩放
			iTween.ScaleTo(paper1,
			   iTween.Hash("scale",new Vector3(1,0.55f,0),"time",completeFallingTime * distance1/(distance1+distance2),"easetype","Linear")
			   );
   }
   
   // Recomputed every frame so the active paper follows the clip edge. Its center sits half its
   // scaled sprite height above the clip region's lower edge, shifted by 568 and divided by
   // targetScale.
   if(paper1.activeSelf)
   {
		//改变图片的位置
		paper1.transform.localPosition = new Vector3(paper1.transform.localPosition.x,(GetComponent<UIPanel>().clipOffset.y - GetComponent<UIPanel>().finalClipRegion.w/2 + paper1.transform.localScale.y * paper1.GetComponent<UISprite>().localSize.y * targetScale/2 + 568)/targetScale,0);
	}
	if(paper2.activeSelf){
		
		paper2.transform.localPosition = new Vector3(paper2.transform.localPosition.x,(GetComponent<UIPanel>().clipOffset.y - GetComponent<UIPanel>().finalClipRegion.w/2 + paper2.transform.localScale.y * paper2.GetComponent<UISprite>().localSize.y * targetScale/2 + 568)/targetScale,0);
		
	}
}
	//展开效果
	if(startRollUp && currentTime - startRollUpTime <= completeFallingTime)
	{

		// Reverse of the fall: the factor goes from 1 to 0 over completeFallingTime, taking the
		// offset from startoffsetY - finaOffestY back to startoffsetY.
		GetComponent<UIPanel>().clipOffset = new Vector2(0,startoffsetY - (1 - (currentTime - startRollUpTime)/completeFallingTime)*finaOffestY);

		// First roll-up frame: paper2 restarts at 0.2 height and grows to full over its share of
		// time; paper2CompleteRollUp continues with paper1.
		if(!firstRollUp)
		{
			firstRollUp = true;

			//下落效果，tween字体x速度
		iTween.ValueTo(gameObject,
			               iTween.Hash("from",0,"to",1,"time",completeFallingTime * distance2/(distance1+distance2),"easetype","Linear",
				           "onupdate","changePaper2Y","oncomplete","paper2CompleteRollUp","oncompletetarget",gameObject)
			               );

		//下落效果，改变3D缩放
			paper2.transform.localScale = new Vector3(1,0.2f,0);

			iTween.ScaleTo(paper2.gameObject,
			   iTween.Hash("scale",new Vector3(1,1,0),"time",completeFallingTime * distance2/(distance1+distance2),"easetype","Linear")
			   );
		}
		
		
		if(paper1.activeSelf)
		{
		
				paper1.transform.localPosition = new Vector3(paper1.transform.localPosition.x,(GetComponent<UIPanel>().clipOffset.y - GetComponent<UIPanel>().finalClipRegion.w/2 + paper1.transform.localScale.y * paper1.GetComponent<UISprite>().localSize.y * targetScale/2 + 568)/targetScale,0);
		
			
		}
		
		if(paper2.activeSelf)
		{
		
			paper2.transform.localPosition = new Vector3(paper2.transform.localPosition.x,(GetComponent<UIPanel>().clipOffset.y - GetComponent<UIPanel>().finalClipRegion.w/2 + paper2.transform.localScale.y * paper2.GetComponent<UISprite>().localSize.y * targetScale/2 + 568)/targetScale,0);
		}
		
	}
	
	}
	
		private void fallingPaper1Y(float num){
	}
	
	/// <summary>
	/// End of paper1's leg: swap to paper2 and flatten it to zero height over paper2's share.
	/// </summary>
	private void paper1CompleteFalling(){
		
		paper1.SetActive(false);
		paper2.SetActive(true);
		
		
		    
		//下落效果，tween字体x速度
		iTween.ValueTo(gameObject,
			               iTween.Hash("from",0,"to",1,"time",completeFallingTime * distance2/(distance1+distance2),"easetype","Linear",
				           "onupdate","fallingPaper2Y","oncomplete","paper2CompleteFalling","oncompletetarget",gameObject)
			               );

		//下落效果，改变3D缩放
		iTween.ScaleTo(paper2.gameObject,
			           iTween.Hash("scale",new Vector3(1,0,0),"time",completeFallingTime * distance2/(distance1+distance2),"easetype","Linear")
			          );
	}
	
	private void paper2CompleteFalling(){
		// Pins the offset at its final value, since Update's last falling frame can land slightly
		// short of it.
		GetComponent<UIPanel>().clipOffset = new Vector2(0,startoffsetY - finaOffestY);
		
		if(faildAnimation != null){
			faildAnimation.SetActive(true);
		}

	}
	
	/// <summary>
	/// Last step of roll-up: returns paper1 to its rest position, hands control back to the board
	/// and resets for the next failure.
	/// </summary>
	private void paper1CompleteRollUp()
	{
		paper1.transform.position = top.position;
		paper1.SetActive(false);
		
		sanxiaocontroller.resumeAllItween();
		sanxiaocontroller.qipanEnable = false;
	
		initial();
	 	// Deactivating the parent also stops this Update, so the roll-up branch does not run
	 	// again.
	 	transform.parent.gameObject.SetActive(false);

		 
	}
	
	/// <summary>
	/// Returns paper2 to its rest position and runs paper1 from 0.55 to full height over paper1's
	/// share.
	/// </summary>
	private void paper2CompleteRollUp()
	{
		paper2.transform.position = cent.position;
		
		paper2.SetActive(false);
		paper1.SetActive(true);
		
		
			//下落效果，tween字体x速度
		iTween.ValueTo(gameObject,
			               iTween.Hash("from",0,"to",1,"time",completeFallingTime * distance1/(distance1+distance2),"easetype","Linear",
				           "onupdate","changePaper1Y","oncomplete","paper1CompleteRollUp","oncompletetarget",gameObject)
			               );

		//下落效果，改变3D缩放
			paper1.transform.localScale = new Vector3(1,0.55f,0);

			iTween.ScaleTo(paper1.gameObject,
				           iTween.Hash("scale",new Vector3(1,1,0),"time",completeFallingTime * distance1/(distance1+distance2),"easetype","Linear")
			  			   );
		
	}
	
	private void reSetDate(){
		
	}
	
	private void fallingPaper2Y(float num){
		
	}

	/// <summary>
	/// With no revive available, fuhuoBook is shown and the panel stays down.
	/// </summary>
	private void StartFuhuo(){
	

	   if(DataManager.CanReLive())
		{
			// Removes the level-up object spawned by ExpNumTo, found by its upgread tag.
			if(GameObject.FindGameObjectWithTag("upgread")!=null)
				Destroy(GameObject.FindGameObjectWithTag("upgread"));
			startRollUp = true;
			// Roll-up time is measured from here.
			startRollUpTime = currentTime;
			faildAnimation.SetActive(false);
			int playerSex = PlayerPrefs.GetInt("playersex", 1);
			// Revives through GameCtrl, resumes play and spawns the Fuhuo prefab.
			Camera.main.GetComponent<GameCtrl>().Fuhuo();
			Camera.main.GetComponent<GameCtrl>().GamePlay();
			if(playerSex == 1)
			{
				GameObject obj = Resources.Load("Prefabs/Fuhuo") as GameObject;
				GameObject.Instantiate(obj,obj.transform.position,obj.transform.rotation);
			}
			else if(playerSex == 2)
			{
				GameObject obj = Resources.Load("Prefabs/Fuhuo") as GameObject;
				GameObject.Instantiate(obj,obj.transform.position,obj.transform.rotation);
			}
		}
		else
		{
			fuhuoBook.showBook();
		}
	}
	
	/// <summary>
	/// Same revive as StartFuhuo, but without the CanReLive check.
	/// </summary>
	public void PayFuhuo(){
		
		if(GameObject.FindGameObjectWithTag("upgread")!=null)
			Destroy(GameObject.FindGameObjectWithTag("upgread"));
		startRollUp = true;
		startRollUpTime = currentTime;

		faildAnimation.SetActive(false);

		int playerSex = PlayerPrefs.GetInt("playersex", 1);
		Camera.main.GetComponent<GameCtrl>().Fuhuo();
		Camera.main.GetComponent<GameCtrl>().GamePlay();
		if(playerSex == 1)
		{
			GameObject obj = Resources.Load("Prefabs/Fuhuo") as GameObject;
			GameObject.Instantiate(obj,obj.transform.position,obj.transform.rotation);
		}
		else if(playerSex == 2)
		{
			GameObject obj = Resources.Load("Prefabs/Fuhuo") as GameObject;
			GameObject.Instantiate(obj,obj.transform.position,obj.transform.rotation);
		}
	}


}
