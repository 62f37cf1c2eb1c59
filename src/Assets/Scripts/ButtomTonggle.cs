/*
 * Runs a bottom menu whose toggles slide panels (the buttomSprite entries) in and out and fly a
 * close button along iTween paths. Start hooks up the click handlers, then caches the named paths
 * and shifts their points by how far the screen's height-to-width ratio differs from 16:9. Each
 * panel's ButtonSpriteCtr.isShow flag is the shared state. ButtonClick either opens a panel
 * through showSprite or closes everything through CloseClick. showSprite swaps out any panel
 * already shown using the change coroutine, and BtnCloseOut then brings the close button in on the
 * path that matches the panel index.
 */
using UnityEngine;
using System.Collections;

public class ButtomTonggle : MonoBehaviour {
	public GameObject parent;
	public GameObject btnClose;
	public UIToggle[] toggle;
	public GameObject[] buttomSprite;
	/// <summary>
	/// Entry paths: panel 0 uses IN2, panel 1 uses IN0, and panels 2 and 3 use IN1.
	/// </summary>
	Vector3[] closePathIN0;
	Vector3[] closePathIN1;
	Vector3[] closePathIN2;

	/// <summary>
	/// Exit paths: panel 0 uses Out2, panel 1 uses Out0, and panels 2 and 3 use Out1.
	/// </summary>
	Vector3[] closeOut0;
	Vector3[] closeOut1;
	Vector3[] closeOut2;
	
	public GameObject BtnVIP;
	public GameObject BtnChest;
	public GameObject BtnGift;

	void Awake(){
		// Panels start with their slide tweens off, so none moves on load; only showSprite or
		// change plays them.
		for (int i = 0; i < buttomSprite.Length; i++) {
			buttomSprite[i].GetComponent<TweenPosition>().enabled = false;
		}
	}

	// Use this for initialization
	void Start () {
		EventDelegate.Add(btnClose.GetComponent<UIButton>().onClick, new EventDelegate.Callback (CloseClick));
		for (int i = 0; i < toggle.Length; i++) {
			toggle[i].gameObject.AddComponent<UIEventListener>();
			UIEventListener.Get(toggle[i].gameObject).onClick = ButtonClick;
		}
		
		// The loops below shift the points of these cached arrays, while BtnCloseOut takes each
		// move's start point from a fresh GetPath call.
		closePathIN0 = iTweenPath.GetPath("PathIN0");
		closePathIN1 = iTweenPath.GetPath("PathIN1");
		closePathIN2 = iTweenPath.GetPath("PathIN2");

		closeOut0 = iTweenPath.GetPath("PathOut0");
		closeOut1 = iTweenPath.GetPath("PathOut1");
		closeOut2 = iTweenPath.GetPath("PathOut2");

		float W = Screen.width;
		float H = Screen.height;
		// Example: at 1080x1920, aspect is about 1.778, which equals standard, so 1 -
		// aspect/standard is 0 and no point moves. At 1080x2340, aspect is about 2.167 and the
		// factor is about -0.219, so each Out0 point drops by about 0.044 in y.
		float aspect = H / W;
		float standard = 16.0f / 9.0f;//1.77777

		for (int i = 0; i < closeOut0.Length; i++) {
			closeOut0[i].y += 0.2f * (1 - aspect / standard);
		}
		for (int i = 0; i < closeOut1.Length; i++) {
			closeOut1[i].y += 0.2f * (1 - aspect / standard);
		}
		for (int i = 0; i < closeOut2.Length; i++) {
			closeOut2[i].y += 0.3f * (1 - aspect / standard);
		}
		for (int i = 0; i < closePathIN0.Length; i++) {
			closePathIN0[i].y += 0.2f * (1 - aspect / standard);
			// Only the fourth point (index 3) also moves in x, so a path with fewer than four
			// points gets no x shift.
			if(i == 3)
			{
				closePathIN0[i].x -= 0.4f * (1 - aspect / standard);
			}
		}
		for (int i = 0; i < closePathIN1.Length; i++) {
			closePathIN1[i].y += 1.2f * (1 - aspect / standard);
			if(i == 3)
			{
				closePathIN1[i].x -= 0.4f * (1 - aspect / standard);
			}
		}
		for (int i = 0; i < closePathIN2.Length; i++) {
			closePathIN2[i].y += 2.2f * (1 - aspect / standard);
			if(i == 3)
			{
				closePathIN2[i].x -= 0.4f * (1 - aspect / standard);
			}
		}

		// At 16:9 this is -568. With a factor of -0.21875 it becomes -568 + 248.5 = -319.5. Only
		// panel 1's slide target is set here.
		float down_spec = -568 - 1136 * (1 - aspect / standard);
		buttomSprite[1].GetComponent<TweenPosition>().to = new Vector3(0.0f, down_spec, 0.0f);

		// Runs last so that the paths are already adjusted if it opens panel 0.
		Bianqiang ();
	}
	
	/// <summary>
	/// Brings back the three side buttons, hiding the gift button once "buygift" is nonzero; an
	/// unset key reads as 0. It then sends every shown panel back, and the close button leaves on
	/// that panel's exit path.
	/// </summary>
	void CloseClick(){
		
		BtnVIP.SetActive (true);
		BtnChest.SetActive (true);
		if(PlayerPrefs.GetInt("buygift", 0) == 0)
		{
			BtnGift.SetActive (true);
		}
		
		for (int i = 0; i < buttomSprite.Length; i++) {
			if(buttomSprite[i].GetComponent<ButtonSpriteCtr>().isShow){
				if(i == 1)
				{
					iTween.MoveTo (btnClose,iTween.Hash(
						"path",closeOut0,
						"time",0.3f,
						"onComplete","onCompleteFinish",
						"oncompletetarget",gameObject));
				}
				else if(i == 2 || i == 3)
				{
					iTween.MoveTo (btnClose,iTween.Hash(
						"path",closeOut1,
						"time",0.3f,
						"onComplete","onCompleteFinish",
						"oncompletetarget",gameObject));
				}
				else if(i == 0)
				{
					iTween.MoveTo (btnClose,iTween.Hash(
						"path",closeOut2,
						"time",0.3f,
						"onComplete","onCompleteFinish",
						"oncompletetarget",gameObject));
				}
				iTweenEvent.GetEvent(buttomSprite[i], "SpriteBack").Play();
				// isShow is cleared only after 0.21 s, so during that window the panel still reads
				// as shown.
				StartCoroutine(SpriteClose(buttomSprite[i],0.21f));
			}
		}
		// Needs at least five toggles; the fifth is switched on as the resting choice.
		toggle [4].value = true;
	}

	/// <summary>
	/// The method name must match the "onComplete" string passed above. The close button is parked
	/// at a fixed world position.
	/// </summary>
	void onCompleteFinish(){
		btnClose.transform.position = new Vector3(-10.0f, -0.2164718f, 0.0f);
	}
	

	private IEnumerator SpriteClose(GameObject obj,float time){
		yield return new WaitForSeconds(time);
		obj.GetComponent<ButtonSpriteCtr>().isShow = false;
	}

	// Update is called once per frame
	void Update () {
		
	}

	void ButtonClick(GameObject obj){

		// Dispatches on the GameObject name, so each toggle object must be named exactly as in
		// these cases. Each panel case works as a switch: it opens the panel if it is hidden,
		// otherwise it closes everything.
		switch (obj.name) {
		case "HeroToggle":
			BtnVIP.SetActive (false);
			BtnChest.SetActive (false);
			BtnGift.SetActive (false);
			if(!buttomSprite[0].GetComponent<ButtonSpriteCtr>().isShow){
				showSprite(0,"EquipSprite");
			}else{
				CloseClick();
			}
			break;
		case "AchToggle":
			GameObject telllable = Resources.Load("Prefabs/TellLabel") as GameObject;
			// Text and depth are set on the loaded prefab before AddChild copies it, so the copy
			// carries both.
			telllable.GetComponent<UILabel>().text = "暂未开放";
			telllable.GetComponent<UILabel>().depth = 100;
			NGUITools.AddChild(parent,telllable).transform.localPosition = new Vector3(0, -20);
			toggle[4].value = true;
			toggle[1].value = false;
			break;
		case "WeekToggle":
			BtnVIP.SetActive (false);
			BtnChest.SetActive (false);
			BtnGift.SetActive (false);
			if(!buttomSprite[2].GetComponent<ButtonSpriteCtr>().isShow){
				showSprite(2,"ShopSprite");
			}else{
				CloseClick();
			}
			break;
		case "SetToggle":
			BtnVIP.SetActive (false);
			BtnChest.SetActive (false);
			BtnGift.SetActive (false);
			if(!buttomSprite[3].GetComponent<ButtonSpriteCtr>().isShow){
				showSprite(3,"SetSprite");
			}else{
				CloseClick();
			}
			break;
		default:
			
			break;
		}
	}
	
	/// <summary>
	/// spriteName must equal the target panel's GameObject name. The target's isShow is set first,
	/// so a mismatched name would make the loop treat the target as another shown panel.
	/// </summary>
	void showSprite(int spriteIndex,string spriteName){
		bool isChange = false;
		buttomSprite[spriteIndex].GetComponent<ButtonSpriteCtr>().isShow = true;

		for (int i = 0; i < buttomSprite.Length; i++) {
			if(buttomSprite[i].name != spriteName && buttomSprite[i].GetComponent<ButtonSpriteCtr>().isShow){
				isChange = true;
				buttomSprite[i].GetComponent<TweenPosition>().enabled = false;
				// The close button leaves only if it is currently out, along the exit path of the
				// panel being replaced.
				if(btnClose.GetComponent<ButtonSpriteCtr>().isShow){
					if(i == 2 || i == 3){
						iTween.MoveTo (btnClose,iTween.Hash(
							"path",closeOut1,
							"time",0.3f));
					}else if(i == 1){
						iTween.MoveTo (btnClose,iTween.Hash(
							"path",closeOut0,
							"time",0.3f));
					}else if(i == 0){
						iTween.MoveTo (btnClose,iTween.Hash(
							"path",closeOut2,
							"time",0.3f));
					}	
					btnClose.GetComponent<ButtonSpriteCtr>().isShow = false;
				}
				iTweenEvent.GetEvent(buttomSprite[i], "SpriteBack").Play();
				StartCoroutine(change(buttomSprite[i],buttomSprite[spriteIndex],spriteIndex));
			}
		}
		// When no other panel was open, the close button comes in after 0.1 s and the target
		// slides in from its tween start.
		if(!isChange){
			StartCoroutine(BtnCloseOut(0.1f,spriteIndex));
			buttomSprite[spriteIndex].GetComponent<ButtonSpriteCtr>().isShow = true;
			buttomSprite[spriteIndex].GetComponent<TweenPosition>().ResetToBeginning();
			buttomSprite[spriteIndex].GetComponent<TweenPosition>().PlayForward();
		}
	}

	/// <summary>
	/// After the delay, the button is tilted by -17.36 degrees about z. It then jumps to the first
	/// point of the named path as returned by GetPath, and follows the cached shifted path.
	/// </summary>
	IEnumerator BtnCloseOut(float time,int spriteIndex ){
		yield return new WaitForSeconds(time);
		btnClose.transform.localEulerAngles = new Vector3(0,0,-17.36f);
		if(spriteIndex == 0){
			btnClose.transform.position = iTweenPath.GetPath("PathIN2")[0];
			iTween.MoveTo (btnClose,iTween.Hash(
				"path",closePathIN2));
		}else if(spriteIndex == 1){
			btnClose.transform.position = iTweenPath.GetPath("PathIN0")[0];
			iTween.MoveTo (btnClose,iTween.Hash(
				"path",closePathIN0));
		}else if(spriteIndex == 2){
			btnClose.transform.position = iTweenPath.GetPath("PathIN1")[0];
			iTween.MoveTo (btnClose,iTween.Hash(
				"path",closePathIN1));
		}else if(spriteIndex == 3){
			btnClose.transform.position = iTweenPath.GetPath("PathIN1")[0];
			iTween.MoveTo (btnClose,iTween.Hash(
				"path",closePathIN1));
		}
		// This flag is what showSprite checks before sending the button out.
		btnClose.GetComponent<ButtonSpriteCtr>().isShow = true;
		iTweenEvent.GetEvent(btnClose, "BtnCloseRotate").Play();
	}
	/// <summary>
	/// The flags swap at once, so clicks during the wait already see the new panel as shown. The
	/// 0.5 s wait lets the old panel's SpriteBack play before the new panel slides in.
	/// </summary>
	IEnumerator change(GameObject oldSprite,GameObject newSprite,int spriteIndex){
		oldSprite.GetComponent<ButtonSpriteCtr>().isShow = false;
		newSprite.GetComponent<ButtonSpriteCtr>().isShow = true;
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(BtnCloseOut(0.1f,spriteIndex));
		newSprite.GetComponent<TweenPosition>().ResetToBeginning();
		// Forcing local y to -1054 after the reset makes the visible slide start from there.
		newSprite.transform.localPosition = new Vector3(0, -1054, 0);
		newSprite.GetComponent<TweenPosition>().PlayForward();
	}

	void Bianqiang(){
		// A one-shot flag: it is cleared here, then panel 0 is toggled the same way HeroToggle
		// does it.
		if(DataManager.BianQiang){
			DataManager.BianQiang = false;
			BtnVIP.SetActive (false);
			BtnChest.SetActive (false);
			BtnGift.SetActive (false);
			if(!buttomSprite[0].GetComponent<ButtonSpriteCtr>().isShow){
				showSprite(0,"EquipSprite");
			}else{
				CloseClick();
			}
		}
	}
}
