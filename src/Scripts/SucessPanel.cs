/*
 * Victory panel: finds its two child buttons by name and wires them up. Both call
 * DataManager.SetDate and reset time scale, then reload the current level or load "MainS".
 */
using UnityEngine;

public class SucessPanel : MonoBehaviour {
	private UIButton btnBack;// 返回主界面按钮
	private UIButton btnAgain;// 重新挑战按钮

	// Use this for initialization
	void Start () {
		btnBack = transform.FindChild("BtnBack").GetComponent<UIButton>();
		btnAgain = transform.FindChild("BtnAgain").GetComponent<UIButton>();
		EventDelegate.Add (btnBack.onClick, BackClick);
		EventDelegate.Add (btnAgain.onClick, AgainClick);
	}

	/**
	 * 按钮的事件添加方法
	 * */
	private void AgainClick(){
		DataManager.SetDate ();
		// Time scale survives scene loads, so it is reset to 1 first.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

	/**
	 * 按钮的事件添加方法
	 * */
	private void BackClick(){
		DataManager.SetDate ();
		Time.timeScale = 1;
		Application.LoadLevel("MainS");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
