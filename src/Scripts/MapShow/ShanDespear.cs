using UnityEngine;

public class ShanDespear : MonoBehaviour {
	
	public GameObject fireAni;
	public GameCtrl gameController;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Despear(){
		
		this.gameObject.SetActive(false);
		// The fire effect shows only when GetAngerNum is exactly 100.
		if(gameController.GetAngerNum() == 100f)
		{
			fireAni.SetActive(true);
		}
		
	}

}
