using UnityEngine;

/**
 * 脚本作用：战斗背景音乐（在主摄像机上）
 */
public class PlayMusic : MonoBehaviour {

	void Start () {
		Play("Sounds/battle", true);
	}

	public void PlayBossMusic() {
		Play("Sounds/boss", true);
	}

	public void PlaySucessMusic() {
		Play("Sounds/sucess", false);
	}

	private void Play(string path, bool loop) {
		if (!DataManager.GetBGMusic()) {
			return;
		}
		audio.clip = Resources.Load(path) as AudioClip;
		audio.loop = loop;
		audio.Play();
	}
}
