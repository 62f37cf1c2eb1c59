using UnityEngine;

public class MyDiamond : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("MyDiamondTo"), "Time" ,2f, "easyType" ,iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnFinished()
	{
		Destroy(gameObject);
	}
}
