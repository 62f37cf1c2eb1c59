using UnityEngine;

public class BackGroundAdjust : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float w = Screen.width;
		float h = Screen.height;
		// A 16:9 screen gives 1136*16/9/640 ≈ 3.16, then times 0.89 ≈ 2.81.
		float wantScreenW_float = 1136 * (w / h);
		float rate = wantScreenW_float / 640;
		transform.localScale = new Vector3 (rate * 0.89f, rate * 0.89f, rate * 0.89f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
