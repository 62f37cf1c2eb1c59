/*
 * Plays a short frame-by-frame book animation with six GameObjects. showBook counts from 1 to 4 in
 * 0.2 s, and Update shows whichever of book1–book3 matches showNum; oncomplete then hides those
 * frames and reveals Top, Body, Buttom, Btn and Panel. BackOnClick does the reverse: it hides the
 * contents and counts from 4 to 7, so Update flips through book4–book6, and onBackComplete hides
 * them. The tweens only write the counters, and all frame switching happens in Update.
 */
using UnityEngine;

public class BookCtr : MonoBehaviour
{
	public GameObject book1;
	public GameObject book2;
	public GameObject book3;
	public GameObject book4;
	public GameObject book5;
	public GameObject book6;
	public GameObject Top;
	public GameObject Body;
	public GameObject Buttom;
	public GameObject Btn;
	public GameObject Panel;

	/// <summary>
	/// Current frame of the opening sequence. Values other than 1–3 leave book1–book3 untouched.
	/// </summary>
	private int showNum;
	/// <summary>
	/// Current frame of the closing sequence (4–6). It is reset to 0 in onBackComplete so that
	/// Update stops touching book4–book6.
	/// </summary>
	private int backNum;

	// Use this for initialization
	void Start ()
	{
		if(Btn!=null){
			// Btn is optional. Without it, the closing sequence runs only when BackOnClick is
			// called from elsewhere.
			EventDelegate.Add (Btn.GetComponent<UIButton> ().onClick, BackOnClick);
		}
	}

	public void BackOnClick(){

		if(Top!=null){Top.SetActive (false);}
		if(Body!=null){Body.SetActive (false);}
		if(Buttom!=null){Buttom.SetActive (false);}
		if(Panel!=null){Panel.SetActive (false);}

		iTween.ValueTo (gameObject,iTween.Hash ("from",4,"to",7,"easetype",iTween.EaseType.linear,"onupdate","onBookBackUpdate","oncompletetarget",gameObject,"oncomplete","onBackComplete",
		                                        "time",0.2f,"ignoretimescale",true));
	}
	private void onBookBackUpdate (int num)
	{
		backNum = num;	
	}

	void onBackComplete (){
		backNum = 0;
		book4.SetActive (false);
		book5.SetActive (false);
		book6.SetActive (false);
	}

	// Update is called once per frame
	void Update ()
	{
		if (showNum == 1) {
			// The activeSelf checks avoid calling SetActive every frame when a frame is already in
			// the wanted state.
			if(!book1.activeSelf){
				book1.SetActive (true);
			}
			if(book2.activeSelf){
				book2.SetActive (false);
			}
			if(book3.activeSelf){
				book3.SetActive (false);
			}
		} else if (showNum == 2) {
			if(book1.activeSelf){	
			book1.SetActive (false);
			}
			if(!book2.activeSelf){		
			book2.SetActive (true);
			}
			if(book3.activeSelf){
				book3.SetActive (false);
			}
		} else if (showNum == 3) {
			if (book1.activeSelf) {		
				book1.SetActive (false);
			}
			if (book2.activeSelf) {		
				book2.SetActive (false);
			}
			if (!book3.activeSelf) {
				book3.SetActive (true);	
			}	
		}

		if (backNum == 4) {
			if(!book4.activeSelf){
				book4.SetActive (true);
			}
			if(book5.activeSelf){
				book5.SetActive (false);
			}
			if(book6.activeSelf){
				book6.SetActive (false);
			}
		} else if (backNum == 5) {
			if(book4.activeSelf){	
				book4.SetActive (false);
			}
			if(!book5.activeSelf){		
				book5.SetActive (true);
			}
			if(book6.activeSelf){
				book6.SetActive (false);
			}
		} else if (backNum == 6) {
			if (book4.activeSelf) {		
				book4.SetActive (false);
			}
			if (book5.activeSelf) {		
				book5.SetActive (false);
			}
			if (!book6.activeSelf) {
				book6.SetActive (true);	
			}	
		}
	}

	void FixedUpdate(){
	}

	public void showBook ()
	{
		iTween.ValueTo (gameObject,iTween.Hash ("from",1,"to",4,"easetype",iTween.EaseType.linear,"onupdate","onBookUpdate","oncompletetarget",gameObject,"oncomplete","oncomplete",
		                                        "time",0.2f,"ignoretimescale",true));
	}

	private void onBookUpdate (int num)
	{
		showNum = num;	
	}

	void oncomplete ()
	{
		book1.SetActive (false);
		book2.SetActive (false);
		book3.SetActive (false);
		if(Top!=null){Top.SetActive (true);}
		if(Body!=null){Body.SetActive (true);}
		if(Buttom!=null){Buttom.SetActive (true);}
		if(Btn!=null){Btn.SetActive (true);}
		if(Panel!=null){Panel.SetActive (true);}
	}
}
