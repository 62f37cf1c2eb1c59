using UnityEngine;

public class HeroChoice : MonoBehaviour {

	public GameObject Girl;

	public GameObject Boy;

	private HeroChangeEquip changeEquip;

	// Use this for initialization
	void Awake () 
	{
		// read the hero's sex
		int playerSex = PlayerPrefs.GetInt("playersex", 1);

		// Only values 1 and 2 activate a hero; any other stored value leaves changeEquip unset.
		if (playerSex == 1)
		{
			Boy.SetActive(true);
			changeEquip = Boy.GetComponent<HeroChangeEquip>();
		}
		else if (playerSex == 2)
		{
			Girl.SetActive(true);
			changeEquip = Girl.GetComponent<HeroChangeEquip>();
		}
	}

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Relies on Awake having picked a hero and on a SpiritChoice component on this object.
	/// </summary>
	public void ChangeEquip()
	{
		changeEquip.ChangeEquip();
		this.GetComponent<SpiritChoice>().changeSpirit();
	}
}
