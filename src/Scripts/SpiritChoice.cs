/*
 * Activates only the spirit whose index matches the saved "SpiritLevel" (default "0") and
 * deactivates all the others.
 */
using UnityEngine;

public class SpiritChoice : MonoBehaviour {
	public GameObject[] spirit;
	// Use this for initialization
	void Awake () {
		changeSpirit();// 当前精灵
	}
	
	/**
	 * 修改成当前的精灵
	 * **/
	public  void changeSpirit(){
		int index = int.Parse(PlayerPrefs.GetString("SpiritLevel", "0"));
		for (int i=0; i<spirit.Length; i++) {
			if(i ==index){
				spirit[i].SetActive(true);
			}else{
				spirit[i].SetActive(false);
			}
		}
	}
}
