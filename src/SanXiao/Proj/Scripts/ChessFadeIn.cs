/*
 * Shows this sprite and its first child's sprite once the parent MapCut reaches percent 0.6, and
 * hides both once the grandparent BoardTop is rolling up and RollUpTime has reached 60% of
 * compleFallingTime.
 */
using UnityEngine;

public class ChessFadeIn : MonoBehaviour {
	float a;
	float b;
	float r;
	float g;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.parent.GetComponent<MapCut>().percent >= 0.6f)
		{
			
			if(transform.childCount != 0 && !transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
			{
				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			}
			GetComponent<SpriteRenderer>().enabled = true;

		}
		
		// This runs after the show step in the same frame, so when both conditions hold the
		// sprites end hidden.
		if(transform.parent.transform.parent.GetComponent<BoardTop>().startRollUp && transform.parent.transform.parent.GetComponent<BoardTop>().RollUpTime >= transform.parent.transform.parent.GetComponent<BoardTop>().compleFallingTime * 0.6f)
		{
			if(GetComponent<SpriteRenderer>().enabled)
			{
				GetComponent<SpriteRenderer>().enabled = false;
			}
			
			if(transform.childCount != 0 && transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
			{
				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			}

		}
	}
}
