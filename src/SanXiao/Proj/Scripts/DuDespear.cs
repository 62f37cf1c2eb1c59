using UnityEngine;

public class DuDespear : MonoBehaviour {

	
	public bool destory;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The flag is cleared before the despawn, so the parent goes back to "sanxiaopool" only once
	/// per set. It is then reparented under the object tagged "pool".
	/// </summary>
	void setDespear(){
		gameObject.SetActive(false);
		if(destory){
			destory = false;
			PathologicalGames.PoolManager.Pools["sanxiaopool"].Despawn(transform.parent);
			transform.parent.parent = GameObject.FindGameObjectWithTag("pool").transform;
		}
	}
}
