using UnityEngine;

public class BtnGoldOne : MonoBehaviour {

	public GameObject onebox;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		
		// Only opens the single box; nothing is charged here.
		NGUITools.SetActive (onebox,true);
	}
}
