using UnityEngine;

public class GuidSpiritAdjust : MonoBehaviour {

	public UIRoot root;

	// Use this for initialization
	void Start () 
	{
		float height = root.activeHeight;
		// The scale is relative to a 540-unit design height, so an activeHeight of 1080 doubles
		// the size.
		float ratio = height/540f;
		transform.localScale = ratio * transform.localScale;  
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
