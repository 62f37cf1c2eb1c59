using UnityEngine;

public class Display : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Start runs only once per component, so the object stays visible if something activates
		// it later.
		gameObject.SetActive(false);
	}
	
		// Update is called once per frame
	void Update () {
	
	}
}
