/*
 * Holds the hero's shield and animates a slider toward it: AddDef and Damage change the value,
 * then a 0.4 s linear iTween calls onDefUpdate, which sets the bar to value over maximum.
 */
using UnityEngine;

/**
 * 脚本作用：英雄的护盾值（Hero.defHealth）
 */
public class HeroDefHealth : MonoBehaviour {

	// ** 护盾属性 **
	public float nowDefHealth;// 当前护盾
	public float maxDefHealth;// 最大护盾

	// ** 脚本绑定属性 **
	private UIProgressBar defBar;// 护盾条，数值显示在它的子物体 GameCtrl.defLab 上

	// ** 系统方法 **
	void Start () {
		defBar = Camera.main.GetComponent<GameCtrl>().defLab.transform.parent.GetComponent<UISlider>();
		ReSet();
	}

	// ** 自定义方法 **
	private int defChangeNum;// 当前护盾和变化后护盾的差值

	/**
	 * 更新护盾条
	 * */
	private void UpdateDefHealth(){
		// from rebuilds the value before the change: Damage(20) at 80 leaves 60 and from 80; the
		// cap comes after this, so AddDef(30) at 90 with maximum 100 tweens 90 to 100.
		float from = nowDefHealth + defChangeNum;
		if(nowDefHealth > maxDefHealth){
			nowDefHealth = maxDefHealth;
		}

		iTween.ValueTo(gameObject, iTween.Hash(
			"from", from,
			"to", nowDefHealth,
			"easetype", iTween.EaseType.linear,
			"onupdate", "onDefUpdate",
			"time", 0.4f,"ignoretimescale",true));
	}

	void onDefUpdate(float now){
		defBar.value = now/maxDefHealth;
	}

	/**
	 * 增加护盾
	 * */
	public void AddDef(float addNum){
		defChangeNum = -(int)addNum;
		nowDefHealth += addNum;
		UpdateDefHealth();
	}

	/**
	 * 护盾抵挡伤害
	 * */
	public void Damage(int damageNum){
		defChangeNum = damageNum;
		nowDefHealth -= damageNum;
		UpdateDefHealth();
	}

	/**
	 * 重置护盾
	 * */
	public void ReSet(){
		nowDefHealth = maxDefHealth;
		defBar.value = 1;
	}
}
