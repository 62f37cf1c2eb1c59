/*
 * On start, multiplies the object's scale by (1136 × width / height) / 640, so a 640×1136 screen
 * keeps scale 1.
 */
using UnityEngine;

public class MengbanAdapter : MonoBehaviour {
	float sw;
	float sh;
	float targetScale;
	float currentWidth;
	// Use this for initialization
	void Start () {
		sw = Screen.width;
		sh = Screen.height;
		currentWidth = 1136*sw/sh;
		targetScale = currentWidth / 640;
		this.transform.localScale = this.transform.localScale*targetScale;
	}
	

}
