/*
 * Plays the hero's sound effects as one-shots through the attached audio source. Each public
 * method plays one fixed slot of the Sound array. A sound plays only when DataManager.IsSoundPlay
 * is on and that slot holds a clip.
 */
using UnityEngine;

public class HeroSound : MonoBehaviour {
	/// <summary>
	/// Slot order: 0 meet, 1 win, 2 death, 3 level-up, 4 hit taken, 5 to 7 the three attacks, 8
	/// attack contact, 9 entrance shout. The array needs at least ten entries, or the higher-index
	/// methods throw.
	/// </summary>
	public AudioClip[] Sound ;

	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		
	}
	
	/**
	 * 相見的聲音
	 * */
	public void MeetMonsterSound(){
		if(DataManager.IsSoundPlay&&null!=Sound[0]){
			audio.PlayOneShot (Sound[0]);
		}
	}
	/**
	 * 獲勝的聲音
	 * */
	public void SucessSound(){
		if(DataManager.IsSoundPlay&&null!=Sound[1]){
			audio.PlayOneShot (Sound[1]);
		}
	}
	/**
	 * 英雄死亡聲音
	 * */
	public void DieSound(){
		if(DataManager.IsSoundPlay&&null!=Sound[2]){
			audio.PlayOneShot (Sound[2]);
		}
	}
	/**
	 * 英雄升級聲音
	 * */
	public void UpgreadSound(){
		if(DataManager.IsSoundPlay&&null!=Sound[3]){
			audio.PlayOneShot (Sound[3]);
		}
	}
	/**
	 * 英雄受到攻击
	 * */
	public void IsHitSound(){
		if(DataManager.IsSoundPlay&&null!=Sound[4]){
			audio.PlayOneShot (Sound[4]);
		}
	}
	/**
	 * 英雄攻击1的声音
	 * */
	public void Atk1_Sound(){
		if(DataManager.IsSoundPlay&&null!=Sound[5]){
			audio.PlayOneShot (Sound[5]);
		}
	}
	
	/**
	 * 英雄攻击2的声音
	 * */
	public void Atk2_Sound(){
		if(DataManager.IsSoundPlay&&null!=Sound[6]){
			audio.PlayOneShot (Sound[6]);
		}
	}
	
	/**
	 * 英雄攻击3的声音
	 * */
	public void Atk3_Sound(){
		if(DataManager.IsSoundPlay&&null!=Sound[7]){
			audio.PlayOneShot (Sound[7]);
		}
	}
	
	
	/**
	 * 英雄攻击中与怪物碰撞的声音
	 * **/
	public void HitMonster_Sound(){
		if(DataManager.IsSoundPlay&&null!=Sound[8]){
			audio.PlayOneShot (Sound[8]);
		}
	}
	/**
	 * 英雄出现ha的声音
	 * ***/
	public void Play_Ha(){
		if(DataManager.IsSoundPlay&&null!=Sound[9]){// 音频是否被打开 并且音效是否存在
			audio.PlayOneShot (Sound[9]);
		}
	}

	public void Play_Cj(){
	}
}
