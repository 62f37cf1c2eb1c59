/*
 * Startup screen. Start sets up the Android bridge and applies the stored sound setting to both
 * effects and music. A click fades to white and, one second later, loads Guide when havehero is
 * missing or "no", or MainS otherwise.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
	public SpriteRenderer White;
	void Awake ()
	{
	}
	
	void Start ()
	{
		//初始化JNI
		DataManager.CreateJNI ();
		
		//设置声效
		bool isSound = DataManager.GetAndroidBool ("GetSound");
		DataManager.SetSound (isSound);
		DataManager.SetBGMusic (isSound);
		DataManager.GetSound ();
	}
	
	IEnumerator LoadGame ()
	{
		yield return Application.LoadLevelAsync ("MainS");
	}
	
	IEnumerator LoadGuid ()
	{
		yield return Application.LoadLevelAsync ("Guide");
	}
	
	void Update ()
	{
	}
	
	void OnClick ()
	{
		White.gameObject.SetActive (true);
		// Disabling the collider stops further clicks from starting a second scene change.
		GetComponent<Collider>().enabled = false;
		StartCoroutine (ChangeScene());
	}
	
	IEnumerator ChangeScene ()
	{
		yield return new WaitForSeconds(1.0f);
		
		string havehero = PlayerPrefs.GetString ("havehero", "no");
		if (havehero == "no" || havehero.Equals ("no")) {
			StartCoroutine (LoadGuid ());
		}else {
			StartCoroutine (LoadGame());
		}
	}	
}
