using UnityEngine;


/**
 * 设置怪物层级脚本
 * */
public class MonInLayerSet : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Only direct children change; each must have a SpriteRenderer.
		foreach (Transform child in transform) {
			child.GetComponent<SpriteRenderer>().sortingLayerName = "Monster";
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
