using UnityEngine;

public class GameQuit : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		// On Android the back button arrives as Escape; on other platforms it does nothing here.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) 
		{
			Application.Quit();
		}

	}
}
