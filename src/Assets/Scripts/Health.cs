/*
 * Tracks a health value and mirrors it on the shared "MonHealth" slider and label. DamageMonster
 * records each hit so that UpdateHealth can tween the bar from the old value down to the new one.
 */
using UnityEngine;

public class Health : MonoBehaviour {

	public float nowHealth;
	public float maxHealth;
	private UIProgressBar healthbar;
	private UILabel healthText;
    /// <summary>
    /// for the blood update
    /// </summary>
    private int healthChangeNum;

	void Awake() {
		healthbar = GameObject.FindGameObjectWithTag ("MonHealth").GetComponent<UISlider> ();
		healthText = healthbar.transform.FindChild ("MonHealthLabel").GetComponent<UILabel> ();
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate() {

	}

	/// <summary>
	/// Example: nowHealth 30 and damage 50 give -20 with healthChangeNum 50. Adding -20 brings it
	/// to 30 and nowHealth clamps to 0, so the bar tweens from 30 to 0.
	/// </summary>
	public void UpdateHealth() {
		if (nowHealth <= 0) {
            GetComponent<Monster>().gameCtrl.CanAngerSkill = false;
			gameObject.GetComponent<Monster>().MonDie();
			healthChangeNum += (int)nowHealth;
			nowHealth = 0;
		}

		if (nowHealth > maxHealth) {
			nowHealth = maxHealth;
		}
        float from = nowHealth + healthChangeNum;

        // Ignores time scale, so the bar still animates while the game is paused.
        iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", nowHealth, "easetype", iTween.EaseType.linear, "onupdate", "onBloodUpdate", "time", 0.3f, "ignoretimescale", true));


		healthbar.value = nowHealth / maxHealth;
		healthText.text = nowHealth + "/" + maxHealth;
	}

    private void onBloodUpdate(float now)
    {
        healthbar.value = now / maxHealth;
        healthText.text = (int)now + "/" + maxHealth;
    }

	public void DamageMonster(float num) {
		healthChangeNum = (int)num;
		nowHealth -= num;

		UpdateHealth ();
	}

	public void ReSet() {
		healthbar.value = 1;
		nowHealth = maxHealth;
		healthText.text = nowHealth + "/" + maxHealth;
	}
}
