using UnityEngine;

public class HeroAjust : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		float heigh = Screen.height;
		float width = Screen.width;

		// A ratio above 1.6 (for example 1920/1080 = 1.78) places the hero 10 units lower.
		if (heigh / width <= 1.6f)
		{
			this.transform.localPosition = new Vector3(-122, -273, 0);
		}
		else
		{
			this.transform.localPosition = new Vector3(-122, -283, 0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
