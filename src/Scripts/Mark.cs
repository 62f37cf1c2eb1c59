using UnityEngine;

public class Mark : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/**
	 * 英雄碰到怪物
	 * */
	void PlayMeetSound(){
		// Needs a HeroSound on this object or one of its parents.
		GetComponentInParent<HeroSound>().MeetMonsterSound();
	}

	/**
	 * 事件的结束
	 * */
	void End(){
		gameObject.SetActive(false);
	}
}
