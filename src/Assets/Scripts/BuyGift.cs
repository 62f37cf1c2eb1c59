using UnityEngine;

public class BuyGift : MonoBehaviour {
	public UIButton BtnBuy;
	// Use this for initialization
	void Start () {
		EventDelegate.Add(BtnBuy.onClick,new EventDelegate.Callback(BuyClick));
	}

	/// <summary>
	/// Needs a BookCtr on this same GameObject.
	/// </summary>
	void BuyClick(){
		GetComponent<BookCtr>().BackOnClick ();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
