using UnityEngine;
using System;

public class AddAnger : MonoBehaviour {
	public BookCtr AngerBook;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/**
	 * 点击触发
	 * */
	void OnClick(){
		// A full anger bar ignores the click; otherwise anger water is used if allowed, else
		// AngerBook opens.
		if (Camera.main.GetComponent<GameCtrl>().hero.anger.nowAnger< Camera.main.GetComponent<GameCtrl>().hero.anger.maxAnger ) {
			if (DataManager.CanAngerSkill()) {
				Camera.main.GetComponent<GameCtrl>().UseAngerWater();
			}else{
				try{
					AngerBook.showBook ();
				}catch(Exception){
					throw;
				}
			}
		}


	}
}
