using UnityEngine;

public class BtnGoldTen : MonoBehaviour {

	public GameObject tenbox;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		NGUITools.SetActive (tenbox,true);

		// Restarts every child position tween so the contents move in again on each open.
		foreach(TweenPosition tp in tenbox.GetComponentsInChildren<TweenPosition> ()){
			tp.ResetToBeginning ();
			tp.Play (true);
		}
	}
}
