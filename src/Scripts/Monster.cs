/*
 * Holds a monster's combat stats and reacts to events from its Animator. InitMon loads stats and
 * cooldown settings. MonHit and MonSkill start animations, whose events damage the hero through
 * GameCtrl or spawn skill blocks. The end events pop the matching head of GameCtrl's action list.
 * OnHit applies damage reduced by def. MonDie grants a possible chest and experience, and Die asks
 * GameCtrl for the next monster and destroys the parent object.
 */
using UnityEngine;

/**
 * 脚本作用：怪物属性脚本
 */
public class Monster : MonoBehaviour {

	// ** 脚本绑定属性 **
	[HideInInspector]public GameCtrl gameCtrl;// 游戏主控制脚本实例
	public string mon_name = "slime";// 怪物名称

	// ** 基础属性 **
	public int atkNum;// 怪物攻击数值
	public int def ;// 怪物防御数值
	private int itemChance;// 掉落宝箱的机率

	[HideInInspector]public bool isIdle = true;
	[HideInInspector]public Animator anim;// 怪物动画组件
	private CoolDown coolDown;// 怪物冷却脚本对象
	[HideInInspector]public int skillType;// 怪物的技能类型
	[HideInInspector]public int skillNums;// 怪物发出的技能数量
	[HideInInspector]public Health health;// 怪物的血量
	[HideInInspector]public int experience;// 怪物的经验

	[HideInInspector]public int skillDamage;// 技能每个块的伤害
	public GameObject SkillObject;// 怪物的技能对象预制件

	// ** 系统方法 **
	void Awake () {
		gameCtrl = Camera.main.GetComponent<GameCtrl>();
		anim = GetComponent<Animator>();
		coolDown = GetComponent<CoolDown>();
		health = GetComponent<Health>();
	}
	void Start () {
		health.UpdateHealth();
	}

	/// <summary>
	/// monHealth sets both current and maximum health. itemChance arrives as text and is parsed, so
	/// a non-numeric string throws FormatException.
	/// </summary>
	public void InitMon(float monHealth,int atkNum,int def,float hitCD,int skillType,int skillDamage,int skillNums,int skillCD,int experience,string itemChance){
		this.health.nowHealth = monHealth;
		this.health.maxHealth = monHealth;
		this.atkNum = atkNum;
		this.def = def;
		this.experience = experience;
		this.coolDown.HitCD = hitCD;
		this.skillType = skillType;
		this.coolDown.SkillType = skillType;
		this.skillDamage = skillDamage;
		this.skillNums = skillNums;
		this.coolDown.skillCDTimes = skillCD;
		this.itemChance = int.Parse(itemChance);
	}
	void Update () {
	
	}
	void FixedUpdate () {
	
	}

	// ** 自定义方法 **

	/**
	 * 计算掉落宝箱
	 * */
	private bool hasDrop;// 是否掉落
	private bool DropChest(){
		// Integer Range(0,100) yields 0 to 99, so an itemChance of 30 succeeds on 30 of the 100
		// values, and 100 or more always drops.
		int chance = UnityEngine.Random.Range(0,100);
		if(chance <itemChance){
			return true;
		}
		return false;
	}

	/**
	 * 怪物受到攻击
	 * */
	public void MonHit(){
		anim.SetTrigger("hit");
		isIdle = false;
	}

	/**
	 * 开始攻击的时候的事件
	 * */
	private void HitStartEvent(){
		gameCtrl.ChangeIcon(0);
	}

	/**
	 * 怪物攻击事件方法
	 * */
	private void HitEvent(){
		gameCtrl.hero.OnHit(atkNum);
	}

	/**
	 * 怪物技能
	 * */
	public void MonSkill(){
		anim.SetTrigger("skill");
		isIdle = false;
	}

	/**
	 * 技能动画事件
	 * */
	private void SkillEvent(){
		gameCtrl.sanxiaocontroller.acceptCreatSkillImf(transform.position, skillType, skillNums);
	}

	/**
	 * 怪物攻击结束
	 * */
	private void HitEnd(){
		// Only removes the list head when it is this monster's attack entry, so an end event
		// firing at another time leaves the other queued actions in place.
		if(gameCtrl.actList.Count>0){
			if (gameCtrl.actList[0].Equals("monster_hit")) {
				if(coolDown.ChangeIcon){
					coolDown.ChangeIcon = false;
					gameCtrl.ChangeIcon(skillType);
				}
				gameCtrl.RemoveAct();
				isIdle = true;
			}
		}
	}

	/**
	 * 技能结束事件
	 * */
	private void SkillEnd(){
		if(gameCtrl.actList.Count>0){
			if (gameCtrl.actList[0].Equals("monster_skill")) {
				gameCtrl.ChangeIcon(0);
				gameCtrl.RemoveAct();
				isIdle = true;
			}
		}
	}
	
	/**
	 * 停止游戏事件
	 * */
	public void MonsterStop(){
		gameCtrl.stop = true;
	}
	

	/**
	 * 怪物受到伤害
	 * */
	public void OnHit(float atkNum){
		// Damage is atkNum minus def. With attack 50, def 20 and 25 health left, 30 is at least
		// 25, so only 25 is dealt and the game is stopped, which keeps health from going below
		// zero.
		gameCtrl.MonPZ((int)atkNum - def);
		if(health.nowHealth <= atkNum - def){
			gameCtrl.stop = true;
			health.DamageMonster( health.nowHealth);
		}else{
			health.DamageMonster( atkNum - def);
		}

		// 受击动画
		if(!gameCtrl.MonsterStopHit){
			anim.SetTrigger("ishit");// 非定身状态下开启普通受击动画
		}

		// 死亡动画
		if(health.nowHealth <= 0){
			anim.SetTrigger("die");// 死亡动画
		}
	}

	/**
	 * 怪物死亡
	 * */
	public void MonDie(){
		// hasDrop allows at most one chest per monster even if MonDie runs again.
		if (!hasDrop&&DropChest()) {
			DataManager.HaveChest++;
			gameCtrl.MonsterDropBaoxiang(1);
			hasDrop = true;
		}
		gameCtrl.CanAngerSkill = false;
		anim.SetTrigger("die");
		gameCtrl.ChangeIcon(0);
		DataManager.HaveExp += experience;
	}

	/**
	 * 死亡事件
	 * */
	private void Die(){
		gameCtrl.sanxiaocontroller.destoryAllSkill();
		gameCtrl.ChangeMonster();
		// Destroys the parent object, which takes this monster and its siblings with it.
		Destroy(transform.parent.gameObject);
	}

	/**
	 * IDLE状态方法
	 * */
	private void IsIdle(){
		isIdle = true;
	}
	
	/**
	 * 重置
	 * */
	public void ReSet(){
		coolDown.hitTime = 0;
		coolDown.cdSlider.value =0;
		health.ReSet();
	}

	private void JumpOutSound(){
		GetComponent<MonsterSound>().Jump_Out();
	}
	private void MonDajiSound(){
		GetComponent<MonsterSound>().Hit_Sound();
	}
}
