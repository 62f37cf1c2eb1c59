using UnityEngine;

public class BtnBack : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Returns to the MainS scene on click.
	/// </summary>
	void OnClick(){
		Application.LoadLevel ("MainS");
	}
}
