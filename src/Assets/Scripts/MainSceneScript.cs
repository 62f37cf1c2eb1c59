using UnityEngine;

public class MainSceneScript : MonoBehaviour {

	public UIRoot uiRoot;

	// Use this for initialization
	void Start () 
	{
		float height = Screen.height;
		float width = Screen.width;
		// The UI keeps a 640-unit width; a 1080x1920 screen gives a manualHeight of 1137.
		uiRoot.manualHeight = (int)(height * 640 / width);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
