/*
 * Tracks the hero's health and animates a tagged bar and label toward each new value. Cure and
 * Damage store the size of the change in healthChangeNum and adjust nowHealth. UpdateHealth then
 * clamps the value and tweens the display from the old value to the new one over 0.4 seconds of
 * unscaled time.
 */
using UnityEngine;

/**
 * 脚本作用：英雄的生命值
 */
public class HeroHealth : MonoBehaviour {

	// ** 血量属性 **
	public float nowHealth;// 当前血量
	public float maxHealth;// 最大血量

	// ** 脚本绑定属性 **
	private UIProgressBar bloodBar;// 血条脚本
	private UILabel bloodLab;// 添加血量的Label

	// ** 系统方法 **
	void Awake()
	{
	}
	void Start () {
		bloodBar = GameObject.FindGameObjectWithTag("HeroHealth").GetComponent<UISlider>();
		bloodLab = bloodBar.transform.FindChild("HeroBloodLabel").GetComponent<UILabel>();
		ReSet();
	}
	void Update () {
	
	}
	void FixedUpdate () {

	}

	// ** 自定义方法 **
	private int healthChangeNum;// 当前血量和扣减后血量的差值

	/**
	 *更新血量和血条长短  
	 * */
	private void UpdateHealth(){
		int from = 0;
		// The negative overshoot is folded into the change so that from stays right: 30 damage at
		// 20 health gives -10 and a change of 20, so the bar runs from 20 to 0.
		if(nowHealth <= 0){
			healthChangeNum += (int)nowHealth;
			nowHealth = 0;
		}

		if(nowHealth > maxHealth){
			from =(int)nowHealth +healthChangeNum;
			nowHealth = maxHealth;
		}else{
			// Rebuilds the value from before the change: 30 damage from 100 leaves 70 with a
			// change of 30, so the tween runs from 100 down to 70.
			from = (int)nowHealth +healthChangeNum;
		}

		iTween.ValueTo(gameObject, iTween.Hash(
			"from", from,
			"to", nowHealth,
			"easetype", iTween.EaseType.linear,
			"onupdate", "onBloodUpdate",
             "time", 0.4f,"ignoretimescale",true));
	}

	void onBloodUpdate(float now){
		bloodBar.value = now/maxHealth;
		bloodLab.text = (int)now+ "/"+ maxHealth;
	}

	/**
	 * 血量治疗
	 * @ cureNum 治疗血量
	 * */
	public void Cure(float cureNum){
		healthChangeNum = -(int)cureNum ;
		nowHealth += cureNum;
		UpdateHealth();
	}

	/**
	 * 血量伤害
	 * @ damageNum 伤害的血量
	 * */
	public void Damage(int damageNum){
		healthChangeNum = damageNum;
		nowHealth -= damageNum;
		UpdateHealth();
	}

	/**
	 * 重置血量
	 * */
	public void ReSet(){
		nowHealth = maxHealth;
		bloodLab.text = nowHealth+ "/" +maxHealth;
		bloodBar.value =1;
	}
}
