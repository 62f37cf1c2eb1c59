/*
 * Runs a scripted tutorial as a queue of steps held in parallel ArrayLists, with the head of each
 * list being the current step. On the first Update it builds the queues. spriteMoveFrom then flies
 * the guide sprite toward the head step, and iTween calls completeEnter on arrival, which places
 * the frame, mask and pointer, shows the bubble text and unlocks the matching control. A listener
 * or a public hideGuide call then hides the overlay, pops every queue's head and starts the next
 * flight. Monster attacks are paused while a step shows and resumed by hideGuide.
 */
using UnityEngine;
using System.Collections;

public class GuideManager : MonoBehaviour {
	public GameObject pointUp;
	public GameObject pointDown;
	public GameObject pointLeft;
	public GameObject pointRight;

	public GameObject sanxiaoFrame;
	public GameObject sixiaoFrame;
	public GameObject wuxiaoFrame;
	public GameObject guideSprite;
	/// <summary>
	/// Board steps use z for the group's tile count (3, 4 or 5) and w 1 for a horizontal or 2 for a
	/// vertical group. Other steps have z 0, and w picks the frame: 3 status bar, 4 anger button, 5
	/// add-anger button, 6 success confirm.
	/// </summary>
	ArrayList frameIfm;//x,y,w,是哪个像框
	/// <summary>
	/// Has entries only for board steps (z != 0 in frameIfm), so it pops together with frameIfm2
	/// rather than on every step.
	/// </summary>
	ArrayList pointIfm;//x,y,z,z是方向
	ArrayList moveTime;//旅行时间
	ArrayList guideTex;//引导文字

	/// <summary>
	/// Only x and y are read; they place the single-tile frame (frame2) for each board step.
	/// </summary>
	ArrayList frameIfm2;//像框里的像素信息

	/// <summary>
	/// pointAni, frame, frame2 and mengban hold the objects chosen for the head step by
	/// changePointAni and changeFrame; frame2 stays null until the first board step.
	/// </summary>
	GameObject pointAni;

	GameObject frame;
	GameObject frame2;
	public SanXiaoController sanxiaoController;
	



	GameObject mengban;
	public Transform origionPoint;

	float slotWidth;
	float slotHeight;

	public UIButton qipaoConfirm;

	/// <summary>
	/// True from the start of a flight until completeEnter; the click listeners do nothing
	/// meanwhile.
	/// </summary>
	bool spriteFlying;

	public UIButton angerButtom;
	public UILabel angerLabel;
	public UILabel spriteLabel;
	public GameObject singleFrame;
	public GameObject zhuangtaiFrame;
	public GameObject nuqiFram;
	public GameObject addNuqiFram;
	public GameObject successFram;

	public GameObject qipao;
	public GameObject successConfirm;
	public GameObject addAngerButton;

	/// <summary>
	/// Saved so completeEnter can restore the bubble after spriteMoveFrom shrinks it to zero.
	/// </summary>
	Vector3 qipaoScale;
	
	Animator anim;
	public GameObject successButtomLabel;

	public GameObject defBar;
	public GameObject xueBar;
	public GameObject cdbar;
	public GameObject monsterXuebar;

	/// <summary>
	/// Update calls initial only while this is false.
	/// </summary>
	public bool firstGuide;



	public GameObject[] mengbanArray;

	/// <summary>
	/// changeFrame takes the head as the current mask and hideGuide removes it, so mengbanArray
	/// needs one mask per step, in step order.
	/// </summary>
	public ArrayList mengbanList;


	//引导概述,总共20个指导
	/*
	 * 攻击，三消
	 * 护盾，三消
	 * 生活费，三消
	 * 护盾条说明
	 * 血条说明
	 * 时间条说明
	 * 怪物血条说明
	 * 消除4个攻击，三消
	 * 消除5个攻击，三消
	 * 消除任意进化攻击像素，演示该像素
	 * 消除4个盾牌，三消  红心是奖励
	 * 消除任意以上红心
	 * 消除4个以上金币
	 * 消除3个以上金砖
	 * 怒气值满100，老子要出招了
	 * 怒气值满100，老子要出招了
	 * 怒气值满100，老子要出招了
	 * 获得1个宝箱，请前往商店开启（介绍宝箱）
	*/

	void initial(){
		DataManager.GetAngerNum ();
		mengbanList = new ArrayList ();
		for (int i=0; i<mengbanArray.Length; i++) {
			mengbanList.Add(mengbanArray[i]);
		}


		anim = guideSprite.GetComponent<Animator> ();
		qipaoScale = qipao.transform.localScale;
		// Each listener below checks the head step before it acts; the success listener is
		// attached to the UIButton on successConfirm's parent.
		EventDelegate.Add (qipaoConfirm.onClick, qiaoconfirmListner);
		EventDelegate.Add (angerButtom.onClick, angerButtonListner);
		EventDelegate.Add (successConfirm.transform.parent.GetComponent<UIButton> ().onClick, completeXiaochuGuide);
		EventDelegate.Add (addAngerButton.GetComponent<UIButton> ().onClick, addAngerRefrect);
		// Visible world width (aspect × 2 × orthographicSize) scaled by the constants. Example: a
		// 16:9 screen with size 1 gives 3.5556 × 0.984375 = 3.5, then 3.5 / 35 = 0.1, and
		// slotHeight ≈ 0.0972.
		slotWidth = (float)Screen.width / Screen.height * Camera.main.orthographicSize * 2 * 0.984375f / 7 / 5;
		slotHeight = slotWidth * 87.5f / 90.0f;
		//1
		frameIfm = new ArrayList ();
		// First nine steps: five 3-tile horizontal matches at board cells, then four status-bar
		// explanations (z 0, w 3) at the bars' world positions.
		frameIfm.Add (new Vector4 (sanxiaoController.arrayToLocation (2, 5).x, sanxiaoController.arrayToLocation (2, 5).y, 3, 1));
		frameIfm.Add (new Vector4 (sanxiaoController.arrayToLocation (3, 5).x, sanxiaoController.arrayToLocation (3, 5).y, 3, 1));
		frameIfm.Add (new Vector4 (sanxiaoController.arrayToLocation (1, 5).x, sanxiaoController.arrayToLocation (1, 5).y, 3, 1));
		frameIfm.Add (new Vector4 (sanxiaoController.arrayToLocation (1, 5).x, sanxiaoController.arrayToLocation (1, 5).y, 3, 1));
		frameIfm.Add (new Vector4 (sanxiaoController.arrayToLocation (1, 5).x, sanxiaoController.arrayToLocation (1, 5).y, 3, 1));
		frameIfm.Add (new Vector4 (defBar.transform.position.x, defBar.transform.position.y, 0, 3));
		frameIfm.Add (new Vector4 (xueBar.transform.position.x, xueBar.transform.position.y, 0, 3));
		frameIfm.Add (new Vector4 (cdbar.transform.position.x, cdbar.transform.position.y, 0, 3));
		frameIfm.Add (new Vector4 (monsterXuebar.transform.position.x, monsterXuebar.transform.position.y, 0, 3));


		//2
		frameIfm.Add (new Vector4 ((sanxiaoController.arrayToLocation (2, 4).x + sanxiaoController.arrayToLocation (3, 4).x) / 2, sanxiaoController.arrayToLocation (2, 4).y, 4, 1));
		// Eleven more steps follow. There are seven board matches: an even-length group is centred
		// by averaging two cells' x (horizontal) or y (vertical), while a 5-tile group sits on its
		// middle cell. Then come the anger button, the add-anger button, the anger button again
		// and the success confirm.
		frameIfm.Add (new Vector4 (sanxiaoController.arrayToLocation (4, 2).x, sanxiaoController.arrayToLocation (4, 2).y, 5, 2));
		frameIfm.Add (new Vector4 ((sanxiaoController.arrayToLocation (2, 5).x + sanxiaoController.arrayToLocation (3, 5).x) / 2, sanxiaoController.arrayToLocation (2, 5).y, 4, 1));
		frameIfm.Add (new Vector4 (sanxiaoController.arrayToLocation (6, 3).x, (sanxiaoController.arrayToLocation (6, 3).y + sanxiaoController.arrayToLocation (6, 4).y) / 2, 4, 2));
		frameIfm.Add (new Vector4 ((sanxiaoController.arrayToLocation (1, 5).x + sanxiaoController.arrayToLocation (2, 5).x) / 2, sanxiaoController.arrayToLocation (1, 5).y,4,1));
		frameIfm.Add (new Vector4 ((sanxiaoController.arrayToLocation (1, 5).x + sanxiaoController.arrayToLocation (2, 5).x) / 2, sanxiaoController.arrayToLocation (1, 5).y,4,1));
		frameIfm.Add (new Vector4 (sanxiaoController.arrayToLocation (1, 5).x, sanxiaoController.arrayToLocation (1, 5).y,3,1));
		frameIfm.Add (new Vector4 (angerButtom.transform.position.x, angerButtom.transform.position.y,0,4));
		frameIfm.Add (new Vector4 (addAngerButton.transform.position.x, addAngerButton.transform.position.y,0,5));
		frameIfm.Add (new Vector4 (angerButtom.transform.position.x, angerButtom.transform.position.y,0,4));
		frameIfm.Add (new Vector4 (successConfirm.transform.position.x, successConfirm.transform.position.y,0,6));




		// Twelve entries, one per board step (five in the first block, seven in the second).
		frameIfm2 = new ArrayList ();
		frameIfm2.Add (new Vector3 (sanxiaoController.arrayToLocation (0, 5).x, sanxiaoController.arrayToLocation (0, 5).y, 4));
		frameIfm2.Add (new Vector3 (sanxiaoController.arrayToLocation (5, 5).x, sanxiaoController.arrayToLocation (5, 5).y, 3));
		frameIfm2.Add (new Vector3 (sanxiaoController.arrayToLocation (3, 5).x, sanxiaoController.arrayToLocation (3, 5).y, 3));
		frameIfm2.Add (new Vector3 (sanxiaoController.arrayToLocation (1, 4).x, sanxiaoController.arrayToLocation (1, 4).y, 1));
		frameIfm2.Add (new Vector3 (sanxiaoController.arrayToLocation (0, 4).x, sanxiaoController.arrayToLocation (0, 4).y, 1));
		frameIfm2.Add (new Vector3 (sanxiaoController.arrayToLocation (2, 3).x, sanxiaoController.arrayToLocation (2, 3).y, 1));
		frameIfm2.Add (new Vector3 (sanxiaoController.arrayToLocation (5, 2).x, sanxiaoController.arrayToLocation (5, 2).y, 3));
		frameIfm2.Add (new Vector3 (sanxiaoController.arrayToLocation (2, 4).x, sanxiaoController.arrayToLocation (2, 4).y, 1));
		frameIfm2.Add (new Vector3 (sanxiaoController.arrayToLocation (5, 4).x, sanxiaoController.arrayToLocation (5, 4).y, 4));
		frameIfm2.Add (new Vector3 (sanxiaoController.arrayToLocation (1, 4).x, sanxiaoController.arrayToLocation (1, 4).y, 1));
		frameIfm2.Add (new Vector3 (sanxiaoController.arrayToLocation (1, 4).x, sanxiaoController.arrayToLocation (1, 4).y, 1));
		frameIfm2.Add (new Vector3 (sanxiaoController.arrayToLocation (3, 5).x, sanxiaoController.arrayToLocation (3, 5).y, 3));
		














		//1
		pointIfm = new ArrayList ();
		// Twelve entries, one per board step. changePointAni maps z to 1 up, 2 down, 3 left and
		// any other value to right.
		pointIfm.Add (new Vector3 (sanxiaoController.arrayToLocation (1, 5).x, sanxiaoController.arrayToLocation (1, 5).y, 4));
		pointIfm.Add (new Vector3 (sanxiaoController.arrayToLocation (4, 5).x, sanxiaoController.arrayToLocation (4, 5).y, 3));
		pointIfm.Add (new Vector3 (sanxiaoController.arrayToLocation (2, 5).x, sanxiaoController.arrayToLocation (2, 5).y, 3));
		pointIfm.Add (new Vector3 (sanxiaoController.arrayToLocation (1, 5).x, sanxiaoController.arrayToLocation (1, 5).y, 1));
		pointIfm.Add (new Vector3 (sanxiaoController.arrayToLocation (0, 5).x, sanxiaoController.arrayToLocation (0, 5).y, 1));
		pointIfm.Add (new Vector3 (sanxiaoController.arrayToLocation (2, 4).x, sanxiaoController.arrayToLocation (2, 4).y, 1));
		//2
		pointIfm.Add (new Vector3 (sanxiaoController.arrayToLocation (4, 2).x, sanxiaoController.arrayToLocation (4, 2).y, 3));
		pointIfm.Add (new Vector3 (sanxiaoController.arrayToLocation (2, 5).x, sanxiaoController.arrayToLocation (2, 5).y, 1));
		pointIfm.Add (new Vector3 (sanxiaoController.arrayToLocation (6, 4).x, sanxiaoController.arrayToLocation (6, 4).y, 4));
		pointIfm.Add (new Vector3 (sanxiaoController.arrayToLocation (1, 5).x, sanxiaoController.arrayToLocation (1, 5).y, 1));
		pointIfm.Add (new Vector3 (sanxiaoController.arrayToLocation (1, 5).x, sanxiaoController.arrayToLocation (1, 5).y, 1));
		pointIfm.Add (new Vector3 (sanxiaoController.arrayToLocation (2, 5).x, sanxiaoController.arrayToLocation (2, 5).y, 3));


		//移动多少秒
		moveTime = new ArrayList ();
		// Twenty entries, one per frameIfm step; spriteMoveFrom reads moveTime[0].
		moveTime.Add (1f);
		moveTime.Add (1.5f);
		moveTime.Add (1.5f);
		moveTime.Add (1.5f);
		moveTime.Add (1.5f);
		moveTime.Add (0.5f);
		moveTime.Add (1f);
		moveTime.Add (0.5f);
		moveTime.Add (0.5f);
		moveTime.Add (1.5f);
//2
		moveTime.Add (3f);
		moveTime.Add (2.5f);
		moveTime.Add (2f);
		moveTime.Add (1.5f);
		moveTime.Add (1.5f);
		moveTime.Add (1.5f);
		moveTime.Add (1.5f);
		moveTime.Add (6f);
		moveTime.Add (0.5f);
		moveTime.Add (6f);



		//引导文本
		guideTex = new ArrayList ();
		// Twenty entries, one per step; completeEnter shows guideTex[0].
		guideTex.Add ("主人~请滑动消除三个白剑，攻击怪物");
		guideTex.Add ("主人~请再来一次");
		guideTex.Add ("主人~请滑动消除3个盾牌，增加护盾");
		guideTex.Add ("主人~请再来一次");
		guideTex.Add ("主人~请滑动消除3个金币，获取生活费");
		guideTex.Add ("这是主人的护盾值，能抵挡伤害哟~                                            点击继续");
		guideTex.Add ("这是主人的生命值，为0了就会被推倒哦！                                      点击继续");
		guideTex.Add ("这里是怪物的攻击时间，时间到了就会打你哦~                                  点击继续");
		guideTex.Add ("这里是怪物的生命值，为0就任你摆布了啦！                                    点击继续");
		guideTex.Add ("主人~请消除4把白剑，会进化为一把水晶剑，消除数量越多威力越大!");
		guideTex.Add ("主人~请消除5把白剑，会进化为一把水晶剑，消除数量不同招式会有变化！");
		guideTex.Add ("主人~请消除4把水晶剑，触发毁灭攻击！毁灭一切！");
		guideTex.Add ("主人~请消除4个盾牌，会进化为一颗红心，并增加很多的护盾值哦~");
		guideTex.Add ("主人~请消除3颗以上红心，恢复生命力");
		guideTex.Add ("主人~请消除4个以上金币，会进化为金砖，获取更多生活费~");
		guideTex.Add ("还可以消除3块以上金砖，获取海量生活费！");
		guideTex.Add ("主人！怒气满了！遵守誓约释放最终奥义，给予怪物致命重创！！");
		guideTex.Add ("主人！ 怪物实在太强了！点这里消耗怒气药水加满怒气再来一次吧！！");
		guideTex.Add ("主人！怒气满了！遵守誓约释放最终奥义，给予怪物致命重创！！");
		guideTex.Add ("主人！你获得了一个宝箱，回去打开看看有什么宝物哦！");
	}


	// Use this for initialization
	void Start () {
		// Ensures at least one anger potion, so the add-anger step's DataManager.AngerNum > 0 test
		// in addAngerRefrect can pass.
		if (DataManager.AngerNum == 0) {
			DataManager.AddAngerNum(1);
		}
	}



	// Update is called once per frame
	void Update () {
		if (!firstGuide) {
			this.initial ();
			firstGuide=true;
		}
	}

	public void hideGuide(){
		frame.SetActive(false);
		pointAni.SetActive (false);;
		mengban.SetActive (false);

		// Only board steps own entries in pointIfm and frameIfm2. Popping them on a status step
		// would shift later pointers and tile frames onto the wrong step.
		if (((Vector4)(frameIfm [0])).z != 0) {
			pointIfm.RemoveAt(0);
			frameIfm2.RemoveAt(0);
		}
		frameIfm.RemoveAt (0);
		mengbanList.RemoveAt (0);
		if (frame2 != null) {
			frame2.SetActive(false);
		}

		// Every queue is popped before spriteMoveFrom, so the flight reads the next step's
		// position and time; if frameIfm is now empty, no flight starts.
		moveTime.RemoveAt (0);
		guideTex.RemoveAt (0);





		spriteMoveFrom (true);
		// Attacks resume only when a monster is present.
		if (sanxiaoController.gamectrl.GetNowMonster () != null) {
			//继续怪物攻击
			sanxiaoController.gamectrl.MonsterStopHit=false;
			sanxiaoController.gamectrl.MonsterPlay();
		}


	}

	public void showGuide(){

		// Every step except the last (Count 1) pauses monster attacks, unless they are already
		// paused.
		if (frameIfm.Count!=1) {
			if(!sanxiaoController.gamectrl.MonsterStopHit)
			sanxiaoController.gamectrl.MonsterStop();
			
		}


		// The pointer and the single-tile frame are shown only for board steps.
		if (((Vector4)(frameIfm [0])).z != 0) {
			if(frame2!=null){
				frame2.SetActive(true);
			}

			pointAni.SetActive (true);
		}

		frame.SetActive(true);
		mengban.SetActive (true);
		
		guideSprite.SetActive (true);
	}

	void changeFrame(){
		// w values 4, 5, 6 and 3 are tested before z because those steps have z 0. For board
		// steps, w (1 or 2) only picks the rotation.
		if (frameIfm.Count > 0) {
			Vector4 frameInfo = (Vector4)(frameIfm [0]);
			if (frameInfo.w == 4) {
				mengban = mengbanList[0] as GameObject;
				mengban.transform.position = new Vector3(frameInfo.x,frameInfo.y,0);
				frame = nuqiFram;
				frame.transform.position = new Vector3(frameInfo.x, frameInfo.y, 0);
			}
			else if (frameInfo.w == 5) {
				mengban = mengbanList[0] as GameObject;
				mengban.transform.position = new Vector3(frameInfo.x,frameInfo.y,0);
				frame = addNuqiFram;
				frame.transform.position = new Vector3(frameInfo.x, frameInfo.y, 0);
			}
			else if (frameInfo.w == 6) {
				mengban = mengbanList[0] as GameObject;
				mengban.transform.position = new Vector3(frameInfo.x,frameInfo.y,0);
				frame = successFram;
				frame.transform.position = new Vector3(frameInfo.x, frameInfo.y, 0);
			}

			else if (frameInfo.w == 3) {
				frame = zhuangtaiFrame;
				frame.transform.position = new Vector3(frameInfo.x, frameInfo.y, 0);
				frame.transform.rotation = new Quaternion (0, 0, 0, 1);
				mengban = mengbanList[0] as GameObject;
				mengban.transform.position = new Vector3(frameInfo.x,frameInfo.y,0);
			} else if (frameInfo.z == 3) {
				frame = sanxiaoFrame;
				frame2 = singleFrame;
				mengban = mengbanList[0] as GameObject;
				frame.transform.position = new Vector3 (frameInfo.x, frameInfo.y, 0);
				frame2.transform.position = new Vector3 (((Vector3)(frameIfm2 [0])).x, ((Vector3)(frameIfm2 [0])).y, 0);
				mengban.transform.position = new Vector3(frameInfo.x,frameInfo.y,0);
				if (frameInfo.w == 2) {
					// (0,0,1,1) normalises to a 90-degree turn about z, which stands the frame
					// upright for a vertical group (w 2).
					frame.transform.rotation = new Quaternion (0, 0, 1, 1);
				} else {
					frame.transform.rotation = new Quaternion (0, 0, 0, 1);
					
				}
			} else if (frameInfo.z == 4) {
				frame = sixiaoFrame;
				frame2 = singleFrame;
				mengban = mengbanList[0] as GameObject;
				// In this branch the 4-tile frame and mask move only when w is 1 or 2; any other w
				// leaves them where they were.
				frame2.transform.position = new Vector3 (((Vector3)(frameIfm2 [0])).x, ((Vector3)(frameIfm2 [0])).y, 0);
				if (frameInfo.w == 2) {	
					frame.transform.position = new Vector3 (frameInfo.x, frameInfo.y, 0);
					frame.transform.rotation = new Quaternion (0, 0, 1, 1);
					mengban.transform.position = new Vector3(frameInfo.x,frameInfo.y,0);
				} else if (frameInfo.w == 1) {
					frame.transform.position = new Vector3 (frameInfo.x, frameInfo.y, 0);
					frame.transform.rotation = new Quaternion (0, 0, 0, 1);
					mengban.transform.position = new Vector3(frameInfo.x,frameInfo.y,0);
				}
			}
			else if (frameInfo.z==5) {
				frame = wuxiaoFrame;
				mengban = mengbanList[0] as GameObject;
				frame.transform.position = new Vector3(frameInfo.x, frameInfo.y, 0);
				mengban.transform.position = new Vector3(frameInfo.x,frameInfo.y,0);
				frame2 = singleFrame;
				frame2.transform.position = new Vector3 (((Vector3)(frameIfm2 [0])).x, ((Vector3)(frameIfm2 [0])).y, 0);
				if (frameInfo.w==2) {
					frame.transform.rotation = new Quaternion(0, 0, 1, 1);
				}else{
					frame.transform.rotation = new Quaternion(0, 0, 0, 1);
				}
			}
		}
	}




	void changePointAni(){
		if (pointIfm.Count > 0) {
			Vector3 pointInfo = (Vector3)(pointIfm [0]);
			if (pointInfo.z == 1) {
				pointAni = pointUp;
			} else if (pointInfo.z == 2) {
				pointAni = pointDown;
			} else if (pointInfo.z == 3) {
				pointAni = pointLeft;
			} else {
				pointAni = pointRight;
			}
			
			pointAni.transform.position = new Vector3 (pointInfo.x, pointInfo.y, 0);
		}
	}

	public void spriteMoveFrom(bool changeState){
		// Count is the number of steps left including the head. For example, Count 8 is the
		// thirteenth step (index 12), the vertical 4-tile group.
		if (frameIfm.Count > 0) {
			spriteFlying = true;
			guideSprite.SetActive (true);
			Vector4 frameInfo = (Vector4)(frameIfm [0]);
			if(changeState){
				anim.SetTrigger ("fly");
			}
			// The sprite stops 0.4 above vertical-group targets and 0.1 above others. At counts 8,
			// 10, 12, 13 and 3 it is shifted 0.1 left instead of right; completeEnter mirrors the
			// sprite at those same counts.
			if (frameInfo.w == 2) {
				if(frameIfm.Count==8){
				// iTween calls completeEnter on this GameObject when the move ends, and that call
				// drives the rest of the step.
				iTween.MoveTo (guideSprite, iTween.Hash ("position", new Vector3 (frameInfo.x, frameInfo.y, 0) + new Vector3 (-0.1f, 0.4f, 0),"time", (float)(moveTime [0]), "easetype", "Linear","oncomplete","completeEnter","oncompletetarget",this.gameObject));			
				}else if(frameIfm.Count==10){
					iTween.MoveTo (guideSprite, iTween.Hash ("position", new Vector3 (frameInfo.x, frameInfo.y, 0) + new Vector3 (-0.1f, 0.4f, 0),"time", (float)(moveTime [0]), "easetype", "Linear","oncomplete","completeEnter","oncompletetarget",this.gameObject));			
				}else{
					iTween.MoveTo (guideSprite, iTween.Hash ("position", new Vector3 (frameInfo.x, frameInfo.y, 0) + new Vector3 (0.1f, 0.4f, 0),"time", (float)(moveTime [0]), "easetype", "Linear","oncomplete","completeEnter","oncompletetarget",this.gameObject));
				}
				
			} else {
				if(frameIfm.Count==13||frameIfm.Count==12||frameIfm.Count==3){
					iTween.MoveTo (guideSprite, iTween.Hash ("position", new Vector3 (frameInfo.x, frameInfo.y, 0) + new Vector3 (-0.1f, 0.1f, 0),"time", (float)(moveTime [0]), "easetype", "Linear","oncomplete","completeEnter","oncompletetarget",this.gameObject));
				}else{
					iTween.MoveTo (guideSprite, iTween.Hash ("position", new Vector3 (frameInfo.x, frameInfo.y, 0) + new Vector3 (0.1f, 0.1f, 0),"time", (float)(moveTime [0]), "easetype", "Linear","oncomplete","completeEnter","oncompletetarget",this.gameObject));
				}
				
			}

			// The bubble shrinks during the flight; completeEnter scales it back up.
			iTween.ScaleTo(qipao, iTween.Hash("x",0,"y",0,"time",0.3f));//气泡消失

		}

	}
	void completeEnter(){
		qipao.SetActive (true);
		iTween.ScaleTo (qipao, iTween.Hash ("x",qipaoScale.x,"y",qipaoScale.y, "time",0.3f));//气泡出现

		anim.SetTrigger ("idle");

		// At these counts the sprite is mirrored with a negative x scale, and the label is also
		// given -1 x scale.
		if (frameIfm.Count == 8 || frameIfm.Count == 13 || frameIfm.Count == 12|| frameIfm.Count == 10|| frameIfm.Count == 3) {
			guideSprite.transform.localScale = new Vector3(-113.6f, 113.6f, 113.6f);
			spriteLabel.transform.localScale = new Vector3(-1,1,1);
		} else {
			guideSprite.transform.localScale = new Vector3(113.6f, 113.6f, 113.6f);
			spriteLabel.transform.localScale = new Vector3(1,1,1);
		}

		//出现sprite之后显示对应的像框
		spriteFlying = false;
		// These must run before showGuide, because showGuide activates the frame, mask and pointer
		// objects they assign.
		changeFrame ();
		changePointAni ();

		showGuide ();
		sanxiaoController.gamectrl.AddAnger (4);
		spriteLabel.text = guideTex [0].ToString ();

		// A depth raised by 9999 draws the step's control above the mask, and the matching
		// listener subtracts 9999 when the step ends. Board steps instead call acceptXiaochu on
		// the board controller.
		if (((Vector4)(frameIfm [0])).w == 4) {
			angerButtom.GetComponent<UISprite>().depth+=9999;
			angerLabel.GetComponent<UILabel>().depth+=9999;
		}else if(((Vector4)(frameIfm [0])).w == 5){
			addAngerButton.transform.GetChild(0).GetComponent<UISprite>().depth+=9999;
		}else if(((Vector4)(frameIfm [0])).z == 3 ||  ((Vector4)(frameIfm [0])).z == 4 ||  ((Vector4)(frameIfm [0])).z == 5){
			sanxiaoController.acceptXiaochu();
		}


		// On the final step (Count 1) the success confirm is raised; completeXiaochuGuide lowers
		// it.
		if (frameIfm.Count == 1) {
			successConfirm.GetComponent<UISprite>().depth+=9999;
			successButtomLabel.GetComponent<UILabel>().depth+=9999;
		}
	}

	/// <summary>
	/// Maps column x and row y to a world position from origionPoint. With slotWidth 0.1, column 3
	/// lies 0.3 to the right of the origin.
	/// </summary>
	public Vector3 arrayToLocation(int x,int y){
		return new Vector3 (origionPoint.position.x + x * slotWidth,
		                    origionPoint.position.y + y * slotHeight, 0);
	}

	/// <summary>
	/// Only status-bar steps (z 0, w 3) advance on a bubble tap, and only after the sprite has
	/// landed.
	/// </summary>
	void qiaoconfirmListner(){
		if (spriteFlying==false) {
			if (((Vector4)(frameIfm [0])).z == 0) {
				if (((Vector4)(frameIfm [0])).w == 3) {
					this.hideGuide ();
				}
			}
		}
	}

	void angerButtonListner(){
		// The anger step advances only once anger reaches 100; the button's and label's depths are
		// then restored.
		if (spriteFlying==false && ((Vector4)(frameIfm [0])).w == 4 && sanxiaoController.gamectrl.GetAngerNum () >= 100) {
			hideGuide();
			angerButtom.GetComponent<UISprite>().depth-=9999;
			angerLabel.GetComponent<UILabel>().depth-=9999;
		}
	}
	void completeXiaochuGuide(){
		// The depth is lowered only while it is positive.
		if (successConfirm.GetComponent<UISprite> ().depth > 0) {
			successConfirm.GetComponent<UISprite>().depth-=9999;
			successButtomLabel.GetComponent<UILabel>().depth-=9999;
		}
	}

	void addAngerRefrect(){
		DataManager.GetAngerNum ();
		// The add-anger step advances only while anger is at most 100 and at least one potion
		// remains.
		if (spriteFlying==false && ((Vector4)(frameIfm [0])).w == 5 && sanxiaoController.gamectrl.GetAngerNum () <= 100 && DataManager.AngerNum > 0) {
			hideGuide();
			addAngerButton.transform.GetChild(0).GetComponent<UISprite>().depth-=9999;
		}
	}
}
