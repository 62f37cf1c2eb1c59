using UnityEngine;

public class XiaochuSoundManger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This is checked once at Start, so IsSoundPlay must be loaded before this object starts.
		if (DataManager.IsSoundPlay) {	
			audio.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
