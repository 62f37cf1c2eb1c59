/*
 * Plays battle music on loop from Start, and switches to looping boss music or one-shot victory
 * music on request. Nothing plays while DataManager's background-music setting is off.
 */
using UnityEngine;

/**
 * 脚本作用：战斗背景音乐（在主摄像机上）
 */
public class PlayMusic : MonoBehaviour {

	public AudioClip battleMusic;// 战斗音乐
	public AudioClip bossMusic;// Boss 出场音乐
	public AudioClip sucessMusic;// 胜利音乐

	void Start () {
		Play(battleMusic, true);
	}

	public void PlayBossMusic() {
		Play(bossMusic, true);
	}

	public void PlaySucessMusic() {
		Play(sucessMusic, false);
	}

	private void Play(AudioClip clip, bool loop) {
		if (!DataManager.GetBGMusic()) {
			return;
		}
		audio.clip = clip;
		audio.loop = loop;
		audio.Play();
	}
}
