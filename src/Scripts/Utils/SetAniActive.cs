using UnityEngine;

public class SetAniActive : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void hide(){
		// This deactivates the whole object, so its children and components stop as well.
		gameObject.SetActive (false);
	
	}
}
