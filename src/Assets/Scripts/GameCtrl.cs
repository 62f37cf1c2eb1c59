/*
 * Runs one battle level. Start reads the level's monster list from DataManager.LevelData, spawns
 * every monster under Bg, and keeps only the first one visible. It then spawns the hero prefab
 * picked by the stored "playersex" preference. Each frame, while the level is neither won nor
 * stopped, Update either fires the hero's anger skill or, when hero and monster are both idle,
 * runs the head of the actList queue. Callers fill that queue through AddAct and pop it through
 * RemoveAct. ChangeMonster moves nowMonster forward and either ends the level or schedules the
 * next monster's entrance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;


	
public class GameCtrl : MonoBehaviour {

	/// <summary>
	/// Indexed by ChangeIcon, which leaves only the entry at the given index active.
	/// </summary>
	public GameObject[] MonHitType;
	public UILabel SkillName;
	public GameObject WhiteSpriteOut;
	public Transform Bg;

	public UIButton BtnGamePause;
	public GameObject WillDieRedSprite;

	//暂停界面
	public BookCtr PauseBook;
	public UIButton BtnResume;
	public UIButton BtnBuy;
	public UIButton BtnExit;
	public UILabel HasAngerNum;
	public UILabel HasReLiveCrossNum;

	public UILabel LevelProgress;
	//通过移动到设定点的时候出发创建现在的Hero
	public Transform heroToCreare;
	public Transform heroBoyToCreate;
	public GameObject sucessPanel;
	[HideInInspector]
	public GameObject heroObject;
	private GameObject heroButtomEffect;
	public SpriteRenderer HeroAngerIcon;
	[HideInInspector]
	public Transform iconToCreate;
	[HideInInspector]
	public Hero hero;
	[HideInInspector]
	public bool isAnger;
	public GameObject[] actIcon;
	[HideInInspector]
	public int nowMonster;
	[HideInInspector]
	public GameObject[] monster;
	public Transform[] monTransform;
	/// <summary>
	/// FIFO queue of action names. PlayActList only reads element 0 and never removes it; the entry
	/// stays until RemoveAct or one of the Remove helpers drops it.
	/// </summary>
	public ArrayList actList;
	[HideInInspector]
	public bool sucess;
	[HideInInspector]
	public bool stop;
	/// <summary>
	/// Usually equals monster.Length, but the unfinished-guide level forces it to 1, so later
	/// spawned monsters never become current.
	/// </summary>
	private int totalMonster;
	public GameObject failedPanel;
	[HideInInspector]
	public bool MonsterStopHit;
	public GameObject angerIcon;
	public UILabel MonNamelab;
	public UILabel MonLevelLab;
	public UILabel angerLab;
	public UILabel defLab;
	public GameObject passPanel;
	public SanXiaoController sanxiaocontroller;
	public GameObject bkFront;
	public GameObject bkMidel;
	public GameObject bkFar;
	public GameObject fireNuqi;
	public GameObject tanyishan;

	public Vector3 heroPos;

	/// <summary>
	/// False while monsters change and after the last monster dies. ShowFirstMonster and
	/// waitToCreateMonster set it back to true.
	/// </summary>
	public bool CanAngerSkill;

	public GameObject BtnAddBlood;
	public GameObject DiamondNum;

    /// <summary>
    /// Set when an anger skill starts so Update cannot launch a second one while it plays.
    /// </summary>
    public bool IsPlayingAngerSkill;

	void Awake() {
		Application.targetFrameRate = 60;
	}

	void Start () {
		// Must run first because it fills monster and totalMonster, which the progress label and
		// GetNowMonster read.
		InitMonster ();
		UpdateLevelProgressLabel ();

		DataManager.GetAngerNum ();
		HasAngerNum.text = DataManager.AngerNum.ToString ();
		DataManager.GetReLiveNum ();
		HasReLiveCrossNum.text = DataManager.ReLiveNum.ToString ();
		MonLevelLab.text = "Lv." + (DataManager.LevelName+1).ToString();
		MonNamelab.text = GetNowMonster ().mon_name;
		actList = new ArrayList ();

		//创建主角
		int sex = PlayerPrefs.GetInt ("playersex", 1);
		if (sex == 1) {
			GameObject heroBoy = Instantiate (Resources.Load ("Prefabs/HeroBoy"), heroBoyToCreate.transform.position, heroBoyToCreate.rotation) as GameObject;
			heroBoy.transform.parent = Bg;
			// Stored 0.2 units right of the spawned root; HeroPos returns it to callers.
			heroPos = heroBoy.transform.position + new Vector3 (0.2f, 0, 0);
			heroObject = heroBoy.transform.FindChild ("HeroBoy").gameObject;

			// Only the boy branch replaces the anger portrait, built from a 289×197 texture region
			// at 113.6 pixels per unit.
			HeroAngerIcon.sprite = Sprite.Create (Resources.Load ("Weapon/nan/男头像") as Texture2D, new Rect (0, 0, 289, 197), new Vector2 (0.5f, 0.5f), 113.6f);
			Destroy (heroBoyToCreate.gameObject);
		} else if (sex == 2) {
			GameObject heroGirl = Instantiate (Resources.Load ("Prefabs/HeroGirl"), heroToCreare.transform.position, heroToCreare.rotation) as GameObject;
			heroGirl.transform.parent = Bg;
			heroPos = heroGirl.transform.position+new Vector3(0.2f,0,0);
			heroObject = heroGirl.transform.FindChild ("HeroGirl").gameObject;
			Destroy (heroToCreare.gameObject);
		}
		// The child effect toggled by ShowHeroButtonAnger and HideHeroButtonAnger.
		heroButtomEffect = heroObject.transform.FindChild ("HeroAngerButtomEffect").gameObject;
		if (heroObject) {
			hero = heroObject.GetComponent<Hero> ();
		}

		//add event to pause button
		EventDelegate.Add(BtnGamePause.onClick, BtnPauseClick);

		//add event to pause menu button
		EventDelegate.Add(BtnResume.onClick, BtnResumeClick);
		EventDelegate.Add (BtnBuy.onClick, BtnBuyClick);
		EventDelegate.Add (BtnExit.onClick, BtnExitClick);



		//add Event to Cure button
		if (null != BtnAddBlood) {
			EventDelegate.Add (BtnAddBlood.GetComponent<UIButton> ().onClick, BtnAddBloodClick);
		}
	}

	/// <summary>
	/// A cure costs 10 diamonds. With 10 or more, it replays the diamond tween, deducts 10 and
	/// fully heals the hero. With 9 or fewer, it calls the Android "Pay" method with the cure code
	/// instead.
	/// </summary>
	void BtnAddBloodClick() {
		DataManager.GetDiamond ();
		if (DataManager.diamondNum >= 10) {
			

			DiamondNum.GetComponent<TweenAlpha>().ResetToBeginning();
			DiamondNum.GetComponent<TweenPosition>().ResetToBeginning();
			DiamondNum.SetActive(true);
			DataManager.AddDiamond (-10);
			hero.Cure ("full");
		} else { 
			DataManager.PlayAndroidMethod ("Pay", "PAY_CODE_CURE");
		}

		
	}

	/// <summary>
	/// Only shows WhiteSpriteOut; nothing else in this method leaves the level.
	/// </summary>
	void BtnExitClick() {
		
		WhiteSpriteOut.SetActive (true);

	}

	/// <summary>
	/// Uses the same 10-diamond rule as the cure button, but grants one stored anger item. If the
	/// player has too few diamonds, it falls back to the Android payment call with the anger code.
	/// </summary>
	void BtnBuyClick() {
		DataManager.GetDiamond ();
		if(DataManager.diamondNum >= 10){
			DataManager.AddDiamond (-10);
			PayBuyAnger ();
		}else {
			DataManager.PlayAndroidMethod ("Pay", "PAY_CODE_ANGER");
		}

	}
	/// <summary>
	/// Adds one stored anger item and refreshes the count label.
	/// </summary>
	public void PayBuyAnger() {
		DataManager.AddAngerNum (1);
		UpdateAngerNumLabel ();

	}

	/// <summary>
	/// Unfreezes monsters and time before the early return, so resuming always restores play even
	/// when the book's top page is not shown.
	/// </summary>
	public void BtnResumeClick(){
		MonsterStopHit = false;
		Time.timeScale = 1;

		if (!PauseBook.Top.activeSelf) {
			return;
		}

		PauseBook.BackOnClick ();





	}

	/// <summary>
	/// A time scale of 0 also halts the WaitForSeconds coroutines in this class until resume.
	/// </summary>
	void BtnPauseClick() {
		MonsterStopHit = true;
		PauseBook.showBook();
		Time.timeScale = 0;
	}

	void Update () {


		//If press the back key ,that result show
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown (KeyCode.Escape)&&DataManager.getCompletGuide()) {
			DataManager.SetDate ();
		}

		if (!sucess) {
			if (!stop) {
				// isAnger is consumed at once, even if the inner checks fail, so a request made
				// while a skill is already showing is dropped.
				if  (isAnger && CanAngerSkill && GetNowMonster().health.nowHealth>0) {//play anger
					isAnger = false;

					// Starting the skill locks the board, zeroes anger, fades the icon in and
					// freezes the monster. After 1.1 s, PlayAngerSkill fires skill 7.
					if (!angerIcon.activeSelf && hero.anger.canPlayAngerSkill () && !IsPlayingAngerSkill) {
						IsPlayingAngerSkill = true;
						fireNuqi.SetActive (false);
						angerIcon.SetActive (true);
						StartCoroutine (PlayAngerSkill (1.1f));
						PauseChessBoard ();
						hero.AngerToZero ();
						iTweenEvent.GetEvent (angerIcon, "FadeIN").Play (); 
						MonsterStop ();
						PauseChessBoard ();
                        
					}
				} else if (GetNowMonster () && hero.isIdle && GetNowMonster ().isIdle && !isAnger && hero.health.nowHealth>0) {
					PlayActList();
				}
			}
		}

	}

	/// <summary>
	/// Looks up the Monster component on every call instead of caching it.
	/// </summary>
	public Monster GetNowMonster() {
		if (nowMonster < totalMonster) {
			return monster [nowMonster].transform.GetComponentInChildren<Monster> ();
		}
		return null;
	}

	/// <summary>
	/// Freezes the current monster's animator and flags that monsters must not hit.
	/// </summary>
	public void MonsterStop() {
		MonsterStopHit = true;
		if (GetNowMonster () != null) {
			GetNowMonster ().GetComponent<Monster> ().anim.speed = 0;
		}
	}

	//只有当暂停按钮触发的时候才需要调用这个方法
	public void GamePause() {
		MonsterStopHit = true;
		if (GetNowMonster() != null) {
			GetNowMonster().GetComponent<Monster>().anim.speed = 0;
		}
	}

	//只有当暂停按钮触发后，继续按钮触发的方法
	public void GamePlay() {
		MonsterStopHit = false;
		if (GetNowMonster() != null) {
			GetNowMonster().GetComponent<Monster>().anim.speed = 1;
		}
	}

	//开始进入战斗状态下面两个方法
	public void MonsterPlay() {
		// Has no null check, so it needs a current monster to exist.
		GetNowMonster().GetComponent<Monster> ().anim.speed = 1;
	}

	/// <summary>
	/// With 3 monsters: 0→1 starts a transition; 1→2 also schedules boss music, since 2+1 equals 3;
	/// 2→3 ends the level as a win.
	/// </summary>
	public void ChangeMonster() {
		nowMonster++;
		if (nowMonster >= totalMonster) {
			CanAngerSkill = false;
			GetComponent<PlayMusic>().PlaySucessMusic();
			HideWillDieSprite();
			ClearList();
			hero.HeroSucess();
			sucessPanel.SetActive(true);
			sucess = true;
		} else {
			// The last monster is treated as the boss; its music starts 4.7 s later, just after
			// the 4.5 s reveal.
			if(nowMonster + 1 == totalMonster){
				StartCoroutine(PlayBossMusic());
			}
			UpdateLevelProgressLabel();
			// Drops monster attacks that were queued against the previous monster.
			RemoveMonHitList();
			StartCoroutine(waitToCreateMonster());
			NGUITools.SetActive(passPanel,true);
			StartCoroutine(roratBk());
		}
	}

	private IEnumerator PlayBossMusic(){
		yield return new WaitForSeconds (4.7f);
		GetComponent<PlayMusic> ().PlayBossMusic ();
	}

	/// <summary>
	/// After 4.5 s, it re-enables anger, activates the next monster, updates the name label and
	/// resets the monster.
	/// </summary>
	private IEnumerator waitToCreateMonster() {

		//wait about scollview moved up ended ,more 0.3 s(iFunction)
		yield return new WaitForSeconds (4.5f);
		CanAngerSkill = true;
		monster[nowMonster].SetActive(true);
		MonNamelab.text = GetNowMonster ().mon_name;
		monster [nowMonster].transform.GetComponentInChildren<Monster> ().ReSet ();
	}

	/// <summary>
	/// After 0.7 s the hero walks while three background layers rotate 85°, 30° and 15° over 4.5 s.
	/// Nearer layers turn further, which gives a parallax effect.
	/// </summary>
	private IEnumerator roratBk() {
		yield return new WaitForSeconds (0.7f);
		hero.HeroWalk ();
		iTween.RotateAdd (bkFront,iTween.Hash("amount",new Vector3(0,0,85),"time",4.5f,"easetype","easeInOutSine")	);
		iTween.RotateAdd (bkMidel,iTween.Hash("amount",new Vector3(0,0,30),"time",4.5f,"easetype","easeInOutSine")	);
		iTween.RotateAdd (bkFar,iTween.Hash("amount",new Vector3(0,0,15),"time",4.5f,"easetype","easeInOutSine"));
	}

	/// <summary>
	/// Revives the hero, refreshes the defense label, shows the anger effect again if anger is
	/// full, and discards pending monster attacks.
	/// </summary>
	public void Fuhuo() {
		hero.Reset ();
		UpdateDefLab ();
		if (hero.anger.canPlayAngerSkill ()) {
			ShowHeroButtonAnger();
		}
		RemoveMonHitList ();
		HasReLiveCrossNum.text = DataManager.ReLiveNum.ToString ();
	}

	public void ClearList() {
		actList.Clear ();
	}

	private void RemoveMonHitList() {
		actList.Remove ("monster_hit");
		actList.Remove ("monster_skill");
	}

	/// <summary>
	/// Maps queue names to calls: hero_skill1 through hero_skill6 call Skill("1") through
	/// Skill("6"). An unknown name does nothing and stays at the head of the queue.
	/// </summary>
	private void PlayActList() {
		if (actList.Count > 0 && hero!=null) {
			switch(actList [0].ToString()) {
			case "hero_skill1":
				hero.Skill("1");
				break;
			case "hero_skill2":
				hero.Skill("2");
				break;
			case "hero_skill3":
				hero.Skill("3");
				break;
			case "hero_skill4":
				hero.Skill("4");
				break;
			case "hero_skill5":
				hero.Skill("5");
				break;
			case "hero_skill6":
				hero.Skill("6");
				break;
			case "monster_hit":
				GetNowMonster().MonHit();
				break;
			case "monster_skill":
				GetNowMonster().MonSkill();
				break;
			default:
				break;
			}
		}
	}
    
	//anger skill
	private IEnumerator PlayAngerSkill(float time) {
		yield return new WaitForSeconds (time);
		// If the hero already hit the monster and the head entry is not monster_hit, it clears the
		// flag and drops that entry before skill 7 plays.
		if (hero.hasHitMonster == true && actList.Count > 0 && !actList[0].Equals("monster_hit")) {
            hero.hasHitMonster = false;
            RemoveAct();
        }
		hero.Skill ("7");
	}

	public void AddAct(string actName) {
        actList.Add(actName);
        //action icon create 
        AddActIcon(actName);
	}

	public void Cure(string num) {
		hero.Cure (num);
	}

	public void AddAnger(int num) {
		hero.AddAnger (num);
		// The fire effect appears only once anger reaches its maximum.
		if (hero.anger.nowAnger >= hero.anger.maxAnger) {
			ShowAngerFireEvent();
		}
		UpdateAngerLab ();
	}

	public void UseAngerWater() {
		hero.AddAngerWater ();
		ShowAngerFireEvent ();
		UpdateAngerLab ();
		UpdateAngerNumLabel ();
	}

	void UpdateAngerNumLabel() {
		HasAngerNum.text = DataManager.AngerNum.ToString ();
	}

	public void ShowAngerFireEvent() {
		if(!fireNuqi.activeSelf){
			// The extra effect appears only when the fire effect is not already showing; the
			// hero's bottom effect is always shown.
			tanyishan.SetActive(true);
		}

		ShowHeroButtonAnger ();
	}


	public void HideHeroButtonAnger() {
		if (heroButtomEffect.activeSelf) {
			iTweenEvent.GetEvent (heroButtomEffect, "ScaleOut").Play ();
		}
		// The 0.35 s delay lets the scale-out tween finish before the object is deactivated.
		StartCoroutine (HeroButtomEffectDis ());
	}

	IEnumerator HeroButtomEffectDis() {
		yield return new WaitForSeconds (0.35f);
		if(heroButtomEffect.activeSelf)heroButtomEffect.SetActive(false);
	}

	public void ShowHeroButtonAnger() {
		heroButtomEffect.SetActive (true);
		iTweenEvent.GetEvent (heroButtomEffect, "ScaleIn").Play ();
	}

	public void UpdateAngerLab() {
		angerLab.text = hero.anger.nowAnger.ToString () + "/" + hero.anger.maxAnger.ToString ();
	}

	//Add def to hero
	public void AddDef(string num) {
		hero.AddDef (num);
		UpdateDefLab ();
	}

	public void UpdateDefLab() {
		defLab.text = ((int)hero.defHealth.nowDefHealth).ToString () + "/" + ((int)hero.defHealth.maxDefHealth).ToString ();
	}

	public void RemoveAct() {
		if (actList.Count > 0) {
            actList.RemoveAt(0);
		}
	}

	private void AddActIcon(string actIconName) {
	}

	// 3 is semi-hit,4 is hit,5 is hit out.
	public void AddGold(int num,int type) {
		int gold = 0;
		if (type == 0) {
			if (num == 3) {
				gold = 30;
			} else if (num == 4) {
				gold = 60;
			} else if (num == 5) {
				gold = 120;
			}
		}else {
			if (num == 3) {
				gold = 90;
			} else if (num == 4) {
				gold = 300;
			} else if (num == 5) {
				gold = 900;
			}
		}

        DataManager.HaveGold += gold;
		DataManager.GetGold ();
		DataManager.AddGold (gold);
	}

	//怪物打了或者被打了怪物从动作列表中删除 因为不知道是怪物主动攻击的 还是英雄攻击怪物的
	private void ClearMonsterActList(){
        actList.Remove("monster_hit");
	}



	//**********************************************Monster调动和回收***********************



	private void InitMonster() {
	
		// Each "monster" entry has a name such as "Slime-Red". The part before '-' picks the
		// prefab under Resources/Prefabs, and the part after it picks the color.
		JsonData jd = JsonMapper.ToObject (DataManager.LevelData);
		JsonData jdmon = jd ["monster"];
		monster = new GameObject[jdmon.Count];
		totalMonster = jdmon.Count;
		for (int i = 0; i < jdmon.Count; i ++) {
			int isRight;
			if (i==0) {
				isRight = 0;
			} else {
				isRight = 1;
			}
			string[] monInfo = jdmon[i]["name"].ToString().Split('-');
			Transform origin;

			// Only "Slime-Red" spawns at monTransform[2]; every other entry spawns at
			// monTransform[0].
			if(jdmon[i]["name"].Equals("Slime-Red")){
				origin = monTransform[2];
			}else {
				origin = monTransform[0];
			}

			if (isRight == 1) {
				monster [i] = Instantiate (Resources.Load ("Prefabs/" + monInfo [0]), origin.position, origin.rotation)as GameObject;
				monster[i].transform.parent = Bg;
			} else {
				monster [i] = Instantiate (Resources.Load ("Prefabs/" + monInfo [0]), origin.position, origin.rotation)as GameObject;
				monster[i].transform.parent = Bg;
			}

			//为了新手关卡添加的额外判断
			if (DataManager.LevelName == 0) {
				bool IsGuide = DataManager.getCompletGuide ();

				if (!IsGuide) {
					if (i == 0) {
						monster [i].GetComponentInChildren<Monster> ()
					.InitMon (740, 600, int.Parse (jdmon [i] ["defNum"].ToString ()),
								14, int.Parse (jdmon [i] ["skillType"].ToString ()),
								int.Parse (jdmon [i] ["skillDamage"].ToString ()),
								int.Parse (jdmon [i] ["skillNums"].ToString ()),
								int.Parse (jdmon [i] ["skillCD"].ToString ()),
								int.Parse (jdmon [i] ["exp"].ToString ()),
								"200");
						totalMonster = 1;
					}

				} else {
					monster [i].GetComponentInChildren<Monster> ()
					.InitMon (float.Parse (jdmon [i] ["health"].ToString()),
								int.Parse (jdmon [i] ["atkNum"].ToString ()),
								int.Parse (jdmon [i] ["defNum"].ToString ()),
								float.Parse (jdmon [i] ["hitCD"].ToString ()),
								int.Parse (jdmon [i] ["skillType"].ToString ()),
								int.Parse (jdmon [i] ["skillDamage"].ToString ()),
								int.Parse (jdmon [i] ["skillNums"].ToString ()),
								int.Parse (jdmon [i] ["skillCD"].ToString ()),
								int.Parse (jdmon [i] ["exp"].ToString ()),
								jdmon [i] ["itemChance"].ToString ());
				}
			} else {
				monster [i].GetComponentInChildren<Monster> ()
					.InitMon (float.Parse (jdmon [i] ["health"].ToString()),
						int.Parse (jdmon [i] ["atkNum"].ToString ()),
						int.Parse (jdmon [i] ["defNum"].ToString ()),
						float.Parse (jdmon [i] ["hitCD"].ToString ()),
						int.Parse (jdmon [i] ["skillType"].ToString ()),
						int.Parse (jdmon [i] ["skillDamage"].ToString ()),
						int.Parse (jdmon [i] ["skillNums"].ToString ()),
						int.Parse (jdmon [i] ["skillCD"].ToString ()),
						int.Parse (jdmon [i] ["exp"].ToString ()),
						jdmon [i] ["itemChance"].ToString ());
				//切换怪物颜色
				if (monInfo [0].Equals ("Slime")) {
					monster [i].GetComponentInChildren<ChangeSlime> ().Change (monInfo [1]);
					if (monInfo [1].Equals ("Green"))
						monster [i].GetComponentInChildren<Monster> ().mon_name = "绿史莱姆";
					else if (monInfo [1].Equals ("Blue"))
						monster [i].GetComponentInChildren<Monster> ().mon_name = "蓝史莱姆";
					else if (monInfo [1].Equals ("Yellow"))
						monster [i].GetComponentInChildren<Monster> ().mon_name = "黄史莱姆";
					else if (monInfo [1].Equals ("Purple"))
						monster [i].GetComponentInChildren<Monster> ().mon_name = "紫史莱姆";
					else if (monInfo [1].Equals ("Red"))
						monster [i].GetComponentInChildren<Monster> ().mon_name = "史莱姆王";


				} else if (monInfo [0].Equals ("Wood")) {

					monster [i].GetComponentInChildren<ChangeWood> ().ChangeWoodColor (monInfo [1]);
					if (monInfo [1].Equals ("Green"))
						monster [i].GetComponentInChildren<Monster> ().mon_name = "绿木桩";
					else if (monInfo [1].Equals ("Yellow"))
						monster [i].GetComponentInChildren<Monster> ().mon_name = "黄木桩";
					else if (monInfo [1].Equals ("Blue"))
						monster [i].GetComponentInChildren<Monster> ().mon_name = "蓝木桩";
					else if (monInfo [1].Equals ("Red"))
						monster [i].GetComponentInChildren<Monster> ().mon_name = "红木桩";
				}
			}
				
			// Skill types 1 and 4 get the blue skill effect, 2 the red one and 3 the green one.
			// Each effect sits at SkillObject's origin with SkillObject's scale; other types get
			// none.
			if (jdmon [i] ["skillType"].ToString () == "1" || jdmon [i] ["skillType"].ToString () == "4") {
				GameObject g = Instantiate (Resources.Load ("Prefabs/怪物技能蓝色")) as GameObject;
				g.transform.parent = monster [i].GetComponentInChildren<Monster> ().SkillObject.transform;
				g.transform.localPosition = new Vector3 (0, 0, 0);
				g.transform.localScale = monster [i].GetComponentInChildren<Monster> ().SkillObject.transform.localScale;

			} else if (jdmon [i] ["skillType"].ToString () == "2") {
				GameObject g = Instantiate (Resources.Load ("Prefabs/怪物技能红色")) as GameObject;
				g.transform.parent = monster [i].GetComponentInChildren<Monster> ().SkillObject.transform;
				g.transform.localPosition = new Vector3 (0, 0, 0);
				g.transform.localScale = monster [i].GetComponentInChildren<Monster> ().SkillObject.transform.localScale;

			} else if (jdmon [i] ["skillType"].ToString () == "3") {
				GameObject g = Instantiate (Resources.Load ("Prefabs/怪物技能绿色")) as GameObject;
				g.transform.parent = monster [i].GetComponentInChildren<Monster> ().SkillObject.transform;
				g.transform.localPosition = new Vector3 (0, 0, 0);
				g.transform.localScale = monster [i].GetComponentInChildren<Monster> ().SkillObject.transform.localScale;

			}
		}

		// Every monster after the first is hidden, while the first stays visible but frozen until
		// ShowFirstMonster releases it.
		for (int j = 0; j < monster.Length; j ++) {
			if (j != 0) {
				monster [j].SetActive (false);
			} else {
				monster [j].GetComponentInChildren<Animator> ().speed = 0;
				StartCoroutine (ShowFirstMonster(monster[j]));
				stop = true;
			}
		}
	}

	private IEnumerator ShowFirstMonster(GameObject Mon0) {
		yield return new WaitForSeconds(1.6f);
		stop = false;
		CanAngerSkill = true;
		Mon0.GetComponentInChildren<Animator> ().speed = 1;
	}

	//*******************************更新英雄血量已经怒气相关方法***********
	public  float GetHeroHealthPer() {
		if (hero != null) {
			return hero.GetHealthPer();
		}

		return 0;
	}

	public float GetHeroDefPer() {
		if (hero != null) {
			return hero.getDefPer();
		}

		return 0;
	}


	//怪组技能伤害调用英雄掉血方法
	public void MonsterSkillDamage(int Count) {
		if (hero != null) {
			hero.MonsterSkillDamage (Count*GetMonsterSkillAtk());
		}
	}

	private float GetMonsterSkillAtk() {

		if (GetNowMonster () != null) {
			return GetNowMonster().skillDamage;
		}

		return 0;
	}




	public int GetMonsterNum() {
		return totalMonster;
	}







	public void ShowWillDieSprite() {
		if (null != BtnAddBlood) {
			BtnAddBlood.SetActive (true);
		}
		if (WillDieRedSprite != null) {
			WillDieRedSprite.SetActive(true);		
		}
	}

	public void HideWillDieSprite() {
		if (null != BtnAddBlood) {
			BtnAddBlood.SetActive (false);
		}
		if (null != WillDieRedSprite) {
			WillDieRedSprite.SetActive(false);
		}
	}

	public void ShowFailedPanel() {

		failedPanel.SetActive(true);
		
		if(WillDieRedSprite.activeSelf)HideWillDieSprite();
	}

	//finish a turn pause it

	public void PauseChessBoard() {

		// Sets qipanEnable to true; RusumeChessBoard sets it false and resumes the board's tweens.
		sanxiaocontroller.qipanEnable = true;
	}

	public void RusumeChessBoard() {

		sanxiaocontroller.qipanEnable = false;
		sanxiaocontroller.resumeAllItween ();
	}

	public void UpdateLevelProgressLabel() {
		// For example, LevelName 0, nowMonster 1 and totalMonster 3 give "关卡 1  进度:2/3".
		LevelProgress.text = "关卡 " + (DataManager.LevelName+1).ToString() + "  进度:"+(nowMonster+1)+"/"+totalMonster;
	}







	//***************************************获取设计界面属性**********************************************
	//将英雄血量的最大值返回，方便设计界面绑定
	public float GetHeroMaxHealth() {
		if (hero != null) {
			return hero.health.maxHealth;
		}

		return 0;
	}

	public float GetHeroMaxDefNum() {
		if (hero != null) {
			return hero.defHealth.maxDefHealth;
		}
		return 0;
	}

	public float GetAngerNum() {
		if (hero != null) {
			return hero.anger.nowAnger;
		}

		return 0;
	}

	public Vector3 HeroPos() {
		if (hero != null) {
			return heroPos;
		}
		return new Vector3 (0, 0, 0);
	}

	public Vector3 MonNowPos() {
		if (GetNowMonster () != null) {
			return GetNowMonster ().transform.position;
		}

		return Vector3.zero;
	}

	public void HeroPZ(int num) {
		sanxiaocontroller.heropiaozi (num);
	}
	public void MonPZ(int num) {
		sanxiaocontroller.monsterPiaozi (num);
	}
	public void MonsterDropBaoxiang(int num) {
		sanxiaocontroller.MonsterDropBaoxiang (num);
	}
	public void HeroDieDropBaoxiang(int num) {
		sanxiaocontroller.heroDropBaoxiang (num);
	}

	public void HeroPickUpBaoxiang() {
			StartCoroutine ( sanxiaocontroller.pickUpBaoxiang());
	}

	/// <summary>
	/// A nonzero index also shows the monster's SkillObject and the skill caption, while index 0
	/// hides both. An index outside the array hides every icon.
	/// </summary>
	public void ChangeIcon(int IconType)
	{
		for (int i=0;i<MonHitType.Length;i++)
		{
			if(i == IconType){
				MonHitType[i].SetActive(true);
				if(IconType != 0){
					if(GetNowMonster().SkillObject != null ){
						GetNowMonster().SkillObject.SetActive(true);
						SkillName.text = MonSkillName(IconType,false);
						SkillName.gameObject.SetActive(true);
					}
				}else{
					if(GetNowMonster().SkillObject != null ){
						GetNowMonster().SkillObject.SetActive(false);
						SkillName.gameObject.SetActive(false);
					}
				}
				}else{
					MonHitType[i].SetActive(false);
				}
		}
	}

/// <summary>
/// A true IsBoss, or any type other than 1–4, returns a single space.
/// </summary>
public string MonSkillName(int SkillType,bool IsBoss){
		if(IsBoss){
			
		}else{
			if (SkillType == 1) {
				return "冰封术吟唱中...";
			}else if(SkillType == 2){
				return "火球术吟唱中...";
			}else if(SkillType == 3){
				return "毒咒术吟唱中...";
			}else if(SkillType == 4){
				return "迷雾术吟唱中...";
			}
		}
		return " ";
}





}
