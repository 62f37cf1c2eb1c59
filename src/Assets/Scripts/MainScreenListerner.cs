/*
 * Connects NGUI button clicks to opening and closing the lucky, sign and login panels. The fight
 * button also records which object lies under a check point before it loads the next scene.
 */
using UnityEngine;

public class MainScreenListerner : MonoBehaviour {

	public Transform checkTransform;

	public UIButton btn_lucky;
	
	public UIButton btn_sign;
	
	public UIButton btn_lucky_back;
	
	public UIButton btn_sign_back;
	
	public UIButton btn_login_back;

	public UIButton btn_fight;

	public GameObject LuckyPanel;
	
	public GameObject SignPanel;

	public GameObject LoginPanel;

	private Ray ray;

	private RaycastHit hit;

	// Use this for initialization
	void Start () 
	{
		EventDelegate.Add(btn_lucky.onClick, LuckyClick);
		EventDelegate.Add(btn_sign.onClick, SignClick);
		EventDelegate.Add(btn_lucky_back.onClick, LuckyBackClick);
		EventDelegate.Add(btn_sign_back.onClick, SignBackClick);
		EventDelegate.Add(btn_login_back.onClick, LoginBackClick);
		EventDelegate.Add(btn_fight.onClick, FightClick);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void LuckyClick()
	{
		NGUITools.SetActive(LuckyPanel, true);
	}
	
	void SignClick()
	{
		NGUITools.SetActive(SignPanel, true);
	}
	
	void LuckyBackClick()
	{
		NGUITools.SetActive(LuckyPanel, false);
	}
	
	void SignBackClick()
	{
		NGUITools.SetActive(SignPanel, false);
	}

	void LoginBackClick()
	{
		NGUITools.SetActive(LoginPanel, false);
	}

	void FightClick()
	{
		// The ray starts at checkTransform and points along world +z. Whatever 3D collider it hits
		// first decides the hero.
		ray = new Ray(checkTransform.position, Vector3.forward);
		
		if (Physics.Raycast(ray, out hit)) 
		{
			Debug.Log (hit.collider.gameObject.name);
			// The hit object's name is saved under herotype. If nothing is hit, the previously
			// saved value stays in place.
			PlayerPrefs.SetString("herotype", hit.collider.gameObject.name);
		}
		
		// Scene index 1 is loaded whether or not the ray hit anything.
		Application.LoadLevel(1);
	}
}
