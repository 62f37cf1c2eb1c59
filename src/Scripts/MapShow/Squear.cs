using UnityEngine;

public class Squear : MonoBehaviour {

	// Use this for initialization
	public SquearType type;
	void Awake(){
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void show(int column, int row, int type)
	{
		// The cast accepts any int, including values outside SquearType.
		this.type = (SquearType)type;
	
	}
}
