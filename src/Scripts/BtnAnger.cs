using UnityEngine;

public class BtnAnger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnClick(){
		// Anger mode is set only when not stopped, the hero is alive and the skill is ready.
		if(!Camera.main.GetComponent<GameCtrl>().stop&&Camera.main.GetComponent<GameCtrl>().hero.health.nowHealth>0&&Camera.main.GetComponent<GameCtrl>().hero.anger.canPlayAngerSkill()){
			Camera.main.GetComponent<GameCtrl>().isAnger = true;
		}
	}
}
