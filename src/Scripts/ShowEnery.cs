using UnityEngine;

/**
 * 显示体力和恢复倒计时
 * */
public class ShowEnery : MonoBehaviour {
	public UILabel eneryLab;// 体力 n/20
	public UILabel timeLab;// 倒计时 分:秒

	// Use this for initialization
	void Start () {
		eneryLab.text = PlayerPrefs.GetInt ("EneryNum", 20).ToString () + "/20";
	}

	// Update is called once per frame
	void Update () {
		if (DataManager.hasChangedEnery) {
			DataManager.hasChangedEnery = false;
			eneryLab.text = PlayerPrefs.GetInt ("EneryNum", 20).ToString () + "/20";
		}
		timeLab.text = DataManager.MinNum + ":" + DataManager.SecNum;
	}
}
