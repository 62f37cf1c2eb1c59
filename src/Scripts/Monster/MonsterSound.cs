using UnityEngine;

public class MonsterSound : MonoBehaviour {
	/// <summary>
	/// Index 0 is jump-out and 1 is hit; both entries must exist, even if empty.
	/// </summary>
	public AudioClip[] MonsterClips ;// 怪物的声音

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/**
	 * 怪物跃跃欲试
	 * ***/
	public void Jump_Out(){
		if(null!=MonsterClips[0]&&DataManager.IsSoundPlay){
			audio.PlayOneShot (MonsterClips[0]);
		}
	}
	
	
	/**
	 * 怪物的打击声音
	 * ***/
	public void Hit_Sound(){
		if(null!=MonsterClips[1]&&DataManager.IsSoundPlay){
			audio.PlayOneShot (MonsterClips[1]);
		}
	}
}
