using UnityEngine;

/**
 * 脚本作用：英雄怒气值数据
 */
public class AngerBar : MonoBehaviour {

	// ** 怒气条属性 **
	public float nowAnger;// 当前怒气的值
	public float maxAnger;// 最大怒气值
	private UISlider anger;// 怒气条的UISlider
	private UILabel angerNum;// 显示怒气数值的label

	// ** 系统方法 **
	void Awake () {
		anger = GameObject.FindGameObjectWithTag("AngerBar").GetComponent<UISlider>();
		angerNum =anger.transform.FindChild("AngerLabel").GetComponent<UILabel>();
	}
	void Start () {
		anger.value = 0;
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
		anger.value = nowAnger/maxAnger;
		angerNum.text = nowAnger +"/"+ maxAnger;
	}
}
