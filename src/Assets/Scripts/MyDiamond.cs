using UnityEngine;

public class MyDiamond : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Moves along the MyDiamondTo path over 2 s; OnFinished then destroys the object.
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("MyDiamondTo"), "time" ,2f, "easetype" ,iTween.EaseType.linear, "oncomplete", "OnFinished"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnFinished()
	{
		Destroy(gameObject);
	}
}
