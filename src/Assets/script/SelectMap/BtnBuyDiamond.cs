/*
 * Starts an Android pay request chosen by this button's GameObject name, with one code each for
 * Buy5, Buy10, Buy20 and Buy30. Any other name does nothing.
 */
using UnityEngine;

public class BtnBuyDiamond : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}

	void OnClick ()
	{

		if (gameObject.name == "Buy5") {
			DataManager.PlayAndroidMethod ("Pay", "<PAY_CODE_05>");
		} else if (gameObject.name == "Buy10")
			DataManager.PlayAndroidMethod ("Pay", "<PAY_CODE_06>");
		else if (gameObject.name == "Buy20")
			DataManager.PlayAndroidMethod ("Pay", "<PAY_CODE_07>");
		else if (gameObject.name == "Buy30")
			DataManager.PlayAndroidMethod ("Pay", "<PAY_CODE_08>");
	}
}
