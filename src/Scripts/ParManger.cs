using UnityEngine;

public class ParManger : MonoBehaviour {
	public int TargetMomery = 200;//目标显存大小

	// Use this for initialization
	void Start () {
		// graphicsMemorySize is in megabytes; below TargetMomery this object is removed.
		if(SystemInfo.graphicsMemorySize<TargetMomery){
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
