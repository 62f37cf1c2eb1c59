/*
 * Runs the hero's side of a battle. Awake takes stats from DataManager when they are set, and
 * otherwise from the saved equipment through EquipData. Skill starts an attack animation whose
 * HitMonster event deals atk times the skill's power to the current monster. SkillEnd then either
 * clears the action queue's entry or, for the rage skill, resumes the board. Incoming hits go
 * through Damage, which cuts them by def percent, drains the shield before health, and triggers
 * death or the low-health warning; Reset revives the hero.
 */
using UnityEngine;
using System.Collections;

/**
 * 脚本作用：英雄的战斗（技能、受伤、治疗、护盾、怒气）
 * 动画事件：HitMonster（打中怪物）、SkillEnd（技能结束）
 */
public class Hero : MonoBehaviour {

	// ** 脚本绑定属性 **
	[HideInInspector]public GameCtrl gameCtrl;
	[HideInInspector]public AngerBar anger;// 怒气
	[HideInInspector]public HeroHealth health;// 血量
	[HideInInspector]public HeroDefHealth defHealth;// 护盾

	[HideInInspector]public bool isIdle = true;
	[HideInInspector]public bool hasHitMonster;// 本次技能已经打中怪物

	private Animator anim;
	private HeroSound sound;
	private int atk;// 攻击
	private int def;// 减伤%
	private string nowSkill;// 正在释放的技能 "1".."7"
	private bool willDie;

	// 技能倍率：剑 3/4/5 消，水晶剑 3/4/5 消，怒气技能
	private float[] skillPower = { 1f, 1.5f, 2f, 2f, 3f, 4f, 12f };

	// ** 系统方法 **
	void Awake () {
		gameCtrl = Camera.main.GetComponent<GameCtrl>();
		anim = GetComponent<Animator>();
		sound = GetComponent<HeroSound>();
		anger = GetComponent<AngerBar>();
		health = GetComponent<HeroHealth>();
		defHealth = GetComponent<HeroDefHealth>();

		// 属性由装备界面写入，没打开过装备界面时按存档的装备计算
		atk = Attribute(DataManager.hero_atk, 1, "WeaponLevel", "WeaponStrengthLevel");
		// Applied after Attribute, so a preset DataManager.hero_atk is scaled too; atk 44 at
		// herolevel 6 gives 44*15/10 = 66.
		atk = atk * (9 + PlayerPrefs.GetInt("herolevel", 1)) / 10;// 每升一级攻击 +10%
		health.maxHealth = Attribute(DataManager.hero_health, 2, "ArmorLevel", "ArmorStrengthLevel");
		health.nowHealth = health.maxHealth;
		defHealth.maxDefHealth = Attribute(DataManager.hero_def_health, 3, "ShielLevel", "ShielStrengthLevel");
		defHealth.nowDefHealth = defHealth.maxDefHealth;
		def = Attribute(DataManager.hero_def, 4, "SpiritLevel", "SpiritStrengthLevel");
	}

	void Start () {
		gameCtrl.UpdateDefLab();
	}

	/// <summary>
	/// A nonzero DataManager value wins, so a stored 0 is treated as unset and the value is
	/// recomputed from the saved equipment.
	/// </summary>
	private int Attribute(int now, int type, string levelKey, string slvKey) {
		if (now != 0) {
			return now;
		}
		return new EquipData().GetAttribute(type, levelKey, slvKey);
	}

	// ** 攻击 **

	/**
	 * 释放技能 "1".."6" 普通攻击，"7" 怒气技能
	 * */
	public void Skill(string num) {
		isIdle = false;
		hasHitMonster = false;
		nowSkill = num;
		if (num == "7") {
			anim.SetTrigger("skill");
			sound.Play_Ha();
		} else {
			// Maps skills 1-6 onto three animations: 1 and 4 use atk1, 2 and 5 use atk2, 3 and 6
			// use atk3.
			int n = (int.Parse(num) - 1) % 3 + 1;
			anim.SetTrigger("atk" + n);
			if (n == 1) {
				sound.Atk1_Sound();
			} else if (n == 2) {
				sound.Atk2_Sound();
			} else {
				sound.Atk3_Sound();
			}
		}
	}

	/**
	 * 动画事件：打中怪物
	 * */
	private void HitMonster() {
		Monster monster = gameCtrl.GetNowMonster();
		if (monster != null && monster.health.nowHealth > 0) {
			// Skill "5" uses skillPower[4] = 3, so with atk 66 the monster is hit for 198.
			monster.OnHit(atk * skillPower[int.Parse(nowSkill) - 1]);
			sound.HitMonster_Sound();
		}
		// This is set even when no living monster was hit, so the flag only means the hit frame
		// has passed.
		hasHitMonster = true;
	}

	/**
	 * 动画事件：技能结束
	 * */
	private void SkillEnd() {
		if (nowSkill == "7") {
			gameCtrl.IsPlayingAngerSkill = false;
			gameCtrl.RusumeChessBoard();
			gameCtrl.GamePlay();
			gameCtrl.HideHeroButtonAnger();
			gameCtrl.UpdateAngerLab();
		} else if (gameCtrl.actList.Count > 0 && gameCtrl.actList[0].Equals("hero_skill" + nowSkill)) {
			gameCtrl.RemoveAct();
		}
		hasHitMonster = false;
		isIdle = true;
	}

	// ** 受伤 **

	/**
	 * 怪物的普通攻击
	 * */
	public void OnHit(int atkNum) {
		if (isIdle) {
			anim.SetTrigger("hit");
		}
		sound.IsHitSound();
		Damage(atkNum);
	}

	/**
	 * 怪物技能（毒、火）造成的伤害
	 * */
	public void MonsterSkillDamage(float num) {
		Damage(num);
	}

	// 减伤后先扣护盾，再扣血
	private void Damage(float num) {
		// A dead hero takes no more damage, so Die runs once per death.
		if (health.nowHealth <= 0) {
			return;
		}
		// def is a percent: 300 damage with def 16 gives (int)(300*84/100) = 252.
		int damage = (int)(num * (100 - def) / 100f);
		gameCtrl.HeroPZ(damage);
		// The shield absorbs first: with 100 shield and 252 damage, 100 goes to the shield and 152
		// to health.
		int toDef = Mathf.Min(damage, (int)defHealth.nowDefHealth);
		if (toDef > 0) {
			defHealth.Damage(toDef);
			gameCtrl.UpdateDefLab();
		}
		if (damage > toDef) {
			health.Damage(damage - toDef);
		}
		if (health.nowHealth <= 0) {
			Die();
		} else {
			CheckWillDie();
		}
	}

	private void Die() {
		isIdle = false;
		willDie = false;
		anim.SetTrigger("die");
		sound.DieSound();
		gameCtrl.GamePause();// 怪物定住，复活时 GamePlay
		gameCtrl.ShowFailedPanel();
		// Drops at most five chests.
		gameCtrl.HeroDieDropBaoxiang(Mathf.Min(DataManager.HaveChest, 5));
	}

	// 血量低于30%时显示濒死和加血按钮
	private void CheckWillDie() {
		// The threshold is 30% of max health; willDie remembers the last state, so the sprite is
		// shown or hidden only when that state changes.
		bool low = health.nowHealth < health.maxHealth * 0.3f;
		if (low && !willDie) {
			gameCtrl.ShowWillDieSprite();
		} else if (!low && willDie) {
			gameCtrl.HideWillDieSprite();
		}
		willDie = low;
	}

	// ** 治疗、护盾、怒气 **

	/**
	 * 治疗 "3"/"4"/"5" 回复10%/30%/50%，"full" 回满
	 * */
	public void Cure(string num) {
		if (health.nowHealth <= 0) {
			return;
		}
		// Any other string, "full" included, heals 100%.
		float per = 1f;
		if (num == "3") {
			per = 0.1f;
		} else if (num == "4") {
			per = 0.3f;
		} else if (num == "5") {
			per = 0.5f;
		}
		health.Cure(health.maxHealth * per);
		CheckWillDie();
	}

	/**
	 * 加护盾 "3"/"4"/"5" 增加20%/50%/100%
	 * */
	public void AddDef(string num) {
		// "5" and any other string add the full maximum.
		float per = 1f;
		if (num == "3") {
			per = 0.2f;
		} else if (num == "4") {
			per = 0.5f;
		}
		defHealth.AddDef(defHealth.maxDefHealth * per);
	}

	public void AddAnger(int num) {
		anger.AddAnger(num);
	}

	/**
	 * 使用狂暴珠（调用者已扣除），怒气加满
	 * */
	public void AddAngerWater() {
		anger.AddAnger(anger.maxAnger);
	}

	public void AngerToZero() {
		// Adds the negative of the current anger to bring it to zero.
		anger.AddAnger(-anger.nowAnger);
	}

	public float GetHealthPer() {
		return health.nowHealth / health.maxHealth;
	}

	public float getDefPer() {
		return defHealth.nowDefHealth / defHealth.maxDefHealth;
	}

	// ** 胜利、前进、复活 **

	/**
	 * 胜利（星级和下一关由 FallingSuccess 记录）
	 * */
	public void HeroSucess() {
		anim.SetTrigger("win");
		sound.SucessSound();
	}

	/**
	 * 走向下一个怪物
	 * */
	public void HeroWalk() {
		StartCoroutine(WalkToMonster());
	}

	private IEnumerator WalkToMonster() {
		// Waits for the current skill to end, walks until GameCtrl reports a monster, then clears
		// stop so play resumes.
		while (!isIdle) {
			yield return null;
		}
		anim.SetTrigger("walk");
		while (gameCtrl.GetNowMonster() == null) {
			yield return null;
		}
		anim.SetTrigger("idle");
		sound.MeetMonsterSound();
		gameCtrl.stop = false;
	}

	/**
	 * 复活
	 * */
	public void Reset() {
		health.ReSet();
		defHealth.ReSet();
		isIdle = true;
		hasHitMonster = false;
		anim.SetTrigger("idle");
		// Revival restores both bars and the idle state, then picks the dropped chests back up.
		gameCtrl.HeroPickUpBaoxiang();
	}
}
