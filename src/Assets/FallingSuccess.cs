/*
 * Plays the same clip-offset unroll for the level-complete panel, moves pending chests into
 * DataManager's total, and starts a delayed BookCtr display. When the second paper finishes
 * falling, it shows the success animation and stars based on hero health. It also stores the best
 * star rating and the highest level reached in PlayerPrefs. The yes button fades a black sprite in
 * and then loads "world1".
 */
using UnityEngine;
using System.Collections;

public class FallingSuccess : MonoBehaviour {
    	public GameObject  BuyObj;
		public float completeFallingTime;
		float startoffsetY;
		float startTime;
		float currentTime;
	
		public GameObject paper1;
		public GameObject paper2;
	
		float paper2StartFalingTime;//第二张纸开始下滑的时间
		float startRollUpTime;//底页纸卷起的时间
	
		Transform top;
		Transform cent;
		Transform buttom;
		float distance1;
		float distance2;
	
		bool startFalling;//是否开始下滑
		bool firstRollUp;
		bool startRollUp;//是否开始卷页面
		float sw;
		float sh;
		float targetScale;
		float currentWidth;
		float finaOffestY;
		float startRollUpOffeset;
		float startClipRange;
	public GameObject successAni;
	public UIButton BtnYes;
	private Color BlackSpriteColor;
	public GameObject BlackSpriteOut;
	public UILabel exp;
	public UILabel expValue;
	public UISprite gold;
	public UILabel goldValue;
	public UILabel ChestLabel;
	public UISprite baoxiang;
	public GameObject confirm;
	public Animator sucessAnim;
	public SanXiaoController sanxiaocontroller;

	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public GameObject star4;
	public GameObject star5;

	void Start ()
	{
		// The pending chest count goes to the animation and the label first. It is then added to
		// the stored total and zeroed so a later screen does not add it again.
		successAni.GetComponent<StartShowLabel> ().baoxiangNum = DataManager.HaveChest;
		ChestLabel.text = "X" + DataManager.HaveChest.ToString ();
		DataManager.GetChestNum();
		DataManager.AddChestNum(DataManager.HaveChest);
		DataManager.HaveChest = 0;
		// The sprite's starting colour is kept so the fade changes only alpha.
		BlackSpriteColor = BlackSpriteOut.GetComponent<SpriteRenderer> ().color;

			sw = Screen.width;
			sh = Screen.height;
			// Same scale as the map panel: width measured in 1136-high units, divided by 640.
			currentWidth = (1136f * sw) / sh;
			targetScale = currentWidth / 640f;
	
			top = paper1.transform;
			cent = paper2.transform;
			buttom = transform.Find ("buttom").transform;
	
			GetComponent<UIPanel> ().baseClipRegion = GetComponent<UIPanel> ().baseClipRegion * targetScale;
	
			EventDelegate.Add(BtnYes.onClick, BtnYesClick);
			initial ();
	
			// Measured after initial. Update first needs these on its first frame, when it starts
			// the falling tweens.
			distance1 = top.position.y - cent.position.y;
			distance2 = cent.position.y - buttom.position.y;

		StartCoroutine (showBuy ());

	}

	IEnumerator showBuy ()
	{
		// Waits 1.5 s, and skips the display if no BuyObj is assigned. BuyObj must carry a
		// BookCtr.
		yield return new WaitForSeconds (1.5f);
		if (null != BuyObj) {
			BuyObj.GetComponent<BookCtr> ().showBook ();
		}
	}

	void ShowLabelEvent()
	{

	}

	void AlphaFinished()
	{
		Application.LoadLevel ("world1");

	}

	void BtnYesClick()
	{
		//成功到世界地图
		BlackSpriteOut.SetActive (true);
		// Fades alpha from 0 to 1 over 1 s, ignoring time scale so it also runs while the game is
		// paused. Completion loads the world map.
		iTween.ValueTo (this.gameObject,iTween.Hash ("from",0,"to",1,"easetype",iTween.EaseType.linear,"onupdate","onAlphaUpdate","oncompletetarget",this.gameObject,"oncomplete","AlphaFinished","time",1,"ignoretimescale",true));
	}

	void onAlphaUpdate(float alpha)
	{
		BlackSpriteOut.GetComponent<SpriteRenderer> ().color = new Color (BlackSpriteColor.r,BlackSpriteColor.g,BlackSpriteColor.b,alpha);
	}

	
	/// <summary>
	/// 初始化数据
	/// </summary>
		public void initial ()
		{
			// Same starting offset and travel formula as the map panel.
			GetComponent<UIPanel> ().clipOffset = new Vector3 (0f, GetComponent<UIPanel> ().finalClipRegion.w / 2 + (533f * targetScale - 568f));
	
			finaOffestY = (GetComponent<UIPanel> ().finalClipRegion.w * 533f) / (583f);
	
			startoffsetY = GetComponent<UIPanel> ().clipOffset.y;
		// The falling time is measured from this moment with Time.time, not from scene load.
		startTime = Time.time;

			startFalling = false;
			startRollUp = false;
			firstRollUp = false;
		}
	
		void Update ()
		{
			currentTime = Time.time - startTime;
			
		// Linear unroll; at completeFallingTime the offset has moved by finaOffestY.
		if (currentTime <= completeFallingTime) {
				GetComponent<UIPanel> ().clipOffset = new Vector2 (0f, startoffsetY - ((currentTime / completeFallingTime) * finaOffestY));
				if (!startFalling) {
					sanxiaocontroller.qipanEnable = true;
					paper1.SetActive (true);
					startFalling = true;
					iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1, "time", (((completeFallingTime) * (distance1))) / ((distance1) + (distance2))
							, "easetype", "Linear", "onupdate", "fallingPaper1Y", "oncomplete", "paper1CompleteFalling", "oncompletetarget", gameObject));
					iTween.ScaleTo (paper1, iTween.Hash ("scale", new Vector3 (1f, 0.55f, 0f), "time", (((completeFallingTime) * (distance1))) / ((distance1) + (distance2))
						, "easetype", "Linear"));
				}
	
			if (paper1.activeSelf) {
					paper1.transform.localPosition = new Vector3 (paper1.transform.localPosition.x, (GetComponent<UIPanel> ().clipOffset.y - GetComponent<UIPanel> ().finalClipRegion.w / 2 + paper1.transform.localScale.y * paper1.GetComponent<UISprite> ().localSize.y * targetScale / 2 + 568f) / targetScale, 0);
				}
	
			if (paper2.activeSelf) {
					paper2.transform.localPosition = new Vector3 (paper2.transform.localPosition.x, (GetComponent<UIPanel> ().clipOffset.y - GetComponent<UIPanel> ().finalClipRegion.w / 2 + paper2.transform.localScale.y * paper2.GetComponent<UISprite> ().localSize.y * targetScale / 2 + 568f) / targetScale, 0);
				}
			}
	
		// Runs only once startRollUp is set. It reverses the unroll over completeFallingTime.
		if (startRollUp && currentTime - startRollUpTime <= completeFallingTime) {
				GetComponent<UIPanel> ().clipOffset = new Vector2 (0f, startoffsetY - (1 - ((currentTime - startRollUpTime) / completeFallingTime)) * finaOffestY);
	
				if (!firstRollUp) {
					firstRollUp = true;
					iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1, "time", (((completeFallingTime) * (distance2))) / ((distance1) + (distance2))
							, "easetype", "Linear", "onupdate", "changePaper2Y", "oncomplete", "paper2CompleteRollUp", "oncompletetarget", gameObject));
					paper2.transform.localScale = new Vector3 (1f, 0.2f, 0f);
					iTween.ScaleTo (paper2, iTween.Hash ("scale", new Vector3 (1f, 1f, 0f), "time", (((completeFallingTime) * (distance2))) / ((distance1) + (distance2))
						, "easetype", "Linear"));
				}
	
	
	
			if (paper1.activeSelf) {
					paper1.transform.localPosition = new Vector3 (paper1.transform.localPosition.x, (GetComponent<UIPanel> ().clipOffset.y - GetComponent<UIPanel> ().finalClipRegion.w / 2 + paper1.transform.localScale.y * paper1.GetComponent<UISprite> ().localSize.y * targetScale / 2 + 568f) / targetScale, 0);
				}
	
			if (paper2.activeSelf) {
					paper2.transform.localPosition = new Vector3 (paper2.transform.localPosition.x, (GetComponent<UIPanel> ().clipOffset.y - GetComponent<UIPanel> ().finalClipRegion.w / 2 + paper2.transform.localScale.y * paper2.GetComponent<UISprite> ().localSize.y * targetScale / 2 + 568f) / targetScale, 0);
				}
			}
		}
	
		void fallingPaper1Y(float num)
		{
	
		}
	
		void fallingPaper2Y(float num)
		{
	
		}
	
		/// <summary>
		/// 第一张纸滚下完成
		/// </summary>
		void paper1CompleteFalling ()
		{
			paper1.SetActive (false);
			paper2.SetActive (true);
			iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1, "time", (((completeFallingTime) * (distance2))) / ((distance1) + (distance2))
				, "easetype", "Linear", "onupdate", "fallingPaper2Y", "oncomplete", "paper2CompleteFalling", "oncompletetarget", gameObject));
			iTween.ScaleTo (paper2, iTween.Hash ("scale", new Vector3 (1f, 0f, 0f), "time", (((completeFallingTime) * (distance2))) / ((distance1) + (distance2))
				, "easetype", "Linear"));
		}
	
		/// <summary>
		/// 第二张纸滚下完成
		/// </summary>
		void paper2CompleteFalling ()
		{
		// Snaps the clip fully open, since the last Update frame may stop short.
		GetComponent<UIPanel> ().clipOffset = new Vector2 (0f,startoffsetY-finaOffestY);
		if(null != successAni)
		{
			successAni.SetActive(true);
		}
		
		float healthPer = sanxiaocontroller.gamectrl.GetHeroHealthPer ();
		// Star display by health share: under 0.25 shows star1; 0.25 to under 0.5 shows star4 and
		// star5; 0.5 or more shows star3, star1 and star2, staggered. A share of 0 or below shows
		// none.
		if(healthPer > 0f && healthPer < 0.25f)
		{
			StartCoroutine(starApear(star1,0.15f));
		}else if (healthPer >= 0.25f &&  healthPer < 0.5f) {
			StartCoroutine(starApear(star4,0.15f));
			StartCoroutine(starApear(star5,0.25f));
		}else if (healthPer >= 0.5f ) {
			StartCoroutine(starApear(star3,0.1f));
			StartCoroutine(starApear(star1,0.2f));
			StartCoroutine(starApear(star2,0.3f));
		}
		int level = DataManager.LevelName + 1;
		// The stored rating is 1, 2 or 3, and a share of 0 or below still counts as 1. The saved
		// value never drops below an earlier one. Example: LevelName 2 writes "StarNum3" and
		// raises "MaxLevel" to at least 4.
		PlayerPrefs.SetInt("StarNum" + level, Mathf.Max(PlayerPrefs.GetInt("StarNum" + level, 0), healthPer < 0.25f ? 1 : healthPer < 0.5f ? 2 : 3));
		PlayerPrefs.SetInt("MaxLevel", Mathf.Max(PlayerPrefs.GetInt("MaxLevel", 1), level + 1));

		}

		IEnumerator starApear(GameObject star,float yieldTime)
		{
			yield return new WaitForSeconds(yieldTime);
			
			star.SetActive (true);
		}
	
		void paper1CompleteRollUp ()
		{
			paper1.transform.position = top.position;
			paper1.SetActive (false);
			// Hides the parent, then returns board and tween control to the controller.
			transform.parent.gameObject.SetActive (false);
			sanxiaocontroller.qipanEnable = false;
			sanxiaocontroller.resumeAllItween ();

		}
	
		/// <summary>
		/// Hands the roll-up over from paper2 to paper1, as on the map panel.
		/// </summary>
		void paper2CompleteRollUp ()
		{
		paper2.transform.position = cent.position;
		paper2.SetActive (false);
		paper1.SetActive (true);
		
		Debug.Log("top.position:"+top.position);
		
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1, "time", (((completeFallingTime) * (distance1))) / ((distance1) + (distance2))
					, "easetype", "Linear", "onupdate", "changePaper1Y", "oncomplete", "paper1CompleteRollUp", "oncompletetarget", gameObject));
		paper1.transform.localScale = new Vector3 (1f, 0.55f, 0f);
		iTween.ScaleTo (paper1, iTween.Hash ("scale", new Vector3 (1f, 1f, 0f), "time", (((completeFallingTime) * (distance1))) / ((distance1) + (distance2))
				, "easetype", "Linear"));
		}
	
	
		void reSetDate ()
		{
	
		}
	
		void changePaper2Y (float num)
		{
	
		}
	
		void changePaper1Y (float num)
		{
	
		}

}
