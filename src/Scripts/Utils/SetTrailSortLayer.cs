using UnityEngine;

public class SetTrailSortLayer : MonoBehaviour {

	public string LayerName="ThirdPanelItem";
	public int SortOrder;

	// Use this for initialization
	void Start () {
			// The settings are applied once at Start, so later field changes have no effect. A
			// TrailRenderer must be on this object.
			GetComponent<TrailRenderer>().sortingLayerName=LayerName;
		    GetComponent<TrailRenderer>().sortingOrder=SortOrder;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
