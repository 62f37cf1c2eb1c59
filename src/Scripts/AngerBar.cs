/*
 * Holds the hero's current and maximum anger and mirrors them onto a slider found by the
 * "AngerBar" tag and its "AngerLabel" child. AddAnger clamps the value into 0..maxAnger before
 * refreshing both, and canPlayAngerSkill reports a full bar.
 */
using UnityEngine;

/**
 * 脚本作用：英雄怒气值数据
 */
public class AngerBar : MonoBehaviour {

	// ** 怒气条属性 **
	public float nowAnger;// 当前怒气的值
	public float maxAnger;// 最大怒气值
	private UISlider angerSlider;// 怒气条的UISlider
	private UILabel angerLab;// 显示怒气数值的label

	// ** 系统方法 **
	void Awake () {
		angerSlider = GameObject.FindGameObjectWithTag("AngerBar").GetComponent<UISlider>();
		angerLab =angerSlider.transform.FindChild("AngerLabel").GetComponent<UILabel>();
	}
	void Start () {
		angerSlider.value = 0;
	}
	void Update () {
	
	}
	void FixedUpdate () {

	}

	/**
	 * 怒气是否已满，可以释放怒气技能
	 * */
	public bool canPlayAngerSkill(){
		return nowAnger>=maxAnger;
	}

	/**
	 * 添加怒气
	 * @ Num 正数为添加负数为移除
	 * **/
	public  void AddAnger(float Num){
		nowAnger += Num;
		if(nowAnger>maxAnger){
			nowAnger = maxAnger;
		}
		if(nowAnger<0){
			nowAnger = 0;
		}
		// With maxAnger 100 and nowAnger 40, the slider shows 0.4 and the label "40/100".
		angerSlider.value = nowAnger/maxAnger;
		angerLab.text = nowAnger +"/"+ maxAnger;
	}
}
