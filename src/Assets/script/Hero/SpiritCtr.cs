/*
 * Runs the hero-creation scroll. The player picks a gender with toggles, gets a random name from
 * the matching built-in list, and confirms, which stores the choice in PlayerPrefs and plays a
 * dissolve that closes the scroll. The scroll is unrolled by tweening the spiritPanel clip offset
 * y from 178 to -224 through onPanelUpdate, and closed by tweening it back from -224 to 178
 * through onDestroyUpdate. sexType is the state shared by the toggle, name and confirm handlers.
 * FlyInOver, OpenJuanzhou and ScaleFinished have no callers in this class and run only when
 * invoked by name from outside it.
 */
using UnityEngine;
using System.Collections;

public class SpiritCtr : MonoBehaviour
{
	public GameObject heroboy;
	public GameObject herogirl;
	public GameObject upgread;	    		//升级特效
	private Animator anim;

	public UIPanel	spiritPanel;			//卷轴UIPanel
	public GameObject juanzhou;				//卷轴
	public Sprite juanzhou2;				//展开卷轴
	public UIButton BtnYes;					//完成按钮
	public GameObject yesSprite;
	public GameObject destroy_par;			//消散烟尘
	public GameObject Light;				//烟尘
	public UILabel NameLab;					//英雄姓名
	public UIButton RandName;				//随机姓名按钮
	public GameObject whiteSprite;			//白底
	public GameObject yellowSprite;			//黄底
	public UIToggle[] sex;					//性别选择
	
	//随机姓名库
	private string[] maleName = new string[]{ "奥丁", "里昂扎布德", 
		"刹琪斯", "布兰奇", "因菲雷琪", "萨菲罗斯", "克劳德" };
	
	private string[] femaleName = new string[]{ "爱丽莎", "托托莉.苏菲尔", 
		"莉莉丝", "泰蕾莎", "克蕾雅", "圣女贞德", "瓦尔基里" };
	
	// 2为女，1为男
	private int sexType = 2;
	
	public GameObject BtnClickObj;
	public GameObject HandObj;

	void Start ()
	{
		anim = GetComponent<Animator> ();	
		
		// The first name comes from the female list because sexType starts at 2.
		int ran = Random.Range (0, femaleName.Length);
		NameLab.text = femaleName [ran];
		//绑听回调
		EventDelegate.Add (BtnYes.onClick, BtnYesClick);
		EventDelegate.Add (RandName.onClick, RandNameClick);
		for (int i=0; i<sex.Length; i++) {
			// Each toggle gets a listener that routes clicks to SexClick, which chooses its branch
			// by the toggle's GameObject name.
			sex [i].gameObject.AddComponent<UIEventListener> ();
			UIEventListener.Get(sex[i].gameObject).onClick = SexClick;
		}
		iTweenEvent.GetEvent (gameObject, "SpiritInScal").Play ();
		iTweenEvent.GetEvent (gameObject, "SpiritInEvent").Play ();
		// The dissolve particles get the ThirdPanel sorting layer here, before PanelDestory
		// activates them.
		destroy_par.GetComponent<ParticleRenderer>().renderer.sortingLayerName = "ThirdPanel";
		
	}

	#region//控件回调
	/// <summary>
	/// 性别选择回调函数
	/// </summary>
	private void SexClick (GameObject go)
	{
		switch (go.name)
		{
			case "Male" :
				// Guarded by the current sexType, so clicking the gender that is already selected
				// neither replays the effect nor rerolls the name.
				if (sexType == 2) {
					herogirl.SetActive (false);
					heroboy.SetActive (true);
					upgread.SetActive (true);
					upgread.GetComponent<Animator>().Play(0);
					sexType = 1;
					int ran = Random.Range (0, maleName.Length);
					NameLab.text = maleName [ran];
				}
				break;
			case "Female " :
				if (sexType == 1) {
					heroboy.SetActive (false);
					herogirl.SetActive (true);
					upgread.SetActive (true);
					upgread.GetComponent<Animator>().Play(0);
					sexType = 2;
					int ran = Random.Range (0, femaleName.Length);
					NameLab.text = femaleName [ran];
				}
				break;
		}
	}

	/// <summary>
	/// 随机姓名按钮回调函数
	/// </summary>
	private void RandNameClick ()
	{
		// The index range comes from maleName but is used for either list; both arrays hold seven
		// names, so it is valid for both.
		int ran = Random.Range (0, maleName.Length);
		if (sexType == 2) {
			NameLab.text = femaleName [ran];
		} else  if(sexType == 1){
			NameLab.text = maleName [ran];
		}
	}
	
	/// <summary>
	/// 完成按钮回调。
	/// </summary>
	private void BtnYesClick ()
	{
		HandObj.SetActive (false);
		BtnClickObj.SetActive (false);
		// Stores 1 for male or 2 for female under playersex.
		PlayerPrefs.SetInt ("playersex", sexType);
		
		if (sexType == 1) {
			// Sends a different code to the Android side for each gender; any other sexType sends
			// nothing.
			DataManager.PlayAndroidMethod ("Sex", "007");
		}
		else if (sexType == 2) {
			DataManager.PlayAndroidMethod ("Sex", "008");
		}
		
		string playerName = NameLab.text;
		// The name is URL-escaped before saving, so non-ASCII names are stored under playername in
		// percent-encoded form.
		playerName = WWW.EscapeURL (playerName);
		PlayerPrefs.SetString ("playername", playerName);
		yesSprite.SetActive (true);
		// The close runs in timed steps: 0.5 s later Light turns on, and another 0.5 s later
		// PanelDestory starts its two tweens.
		StartCoroutine (StartDestroy ());
	}

	/// <summary>
	/// 开启烟尘
	/// </summary>
	private IEnumerator StartDestroy()
	{
		yield return new WaitForSeconds (0.5f);
		Light.SetActive (true);
		
		StartCoroutine (PanelDestory());
	}
	
	/// <summary>
	/// 关闭界面动画
	/// </summary>
	private IEnumerator PanelDestory()
	{
		yield return new WaitForSeconds (0.5f);
		
		yellowSprite.SetActive (true);
		if (yellowSprite != null) {
			// yellowSprite is destroyed one second after being shown. onParUpdate checks it for
			// null because the 2 s particle tween outlives it.
			Destroy (yellowSprite, 1);
		}
		// Reverses the unrolling: the clip offset y goes from -224 to 178 in 1 s, then
		// onDescomplete shows whiteSprite.
		iTween.ValueTo (gameObject,iTween.Hash ("from",-224f,"to",178f,"easetype",iTween.EaseType.linear,"onupdate","onDestroyUpdate","oncompletetarget",gameObject,"oncomplete","onDescomplete",
		                                        "time",1,"ignoretimescale",true));
		// Moves the smoke and the yellow backing together over 2 s. onParcomplete then stops
		// emission and destroys the smoke one second later.
		iTween.ValueTo (gameObject,iTween.Hash ("from",-4.036964,"to",4.1059873,"easetype",iTween.EaseType.linear,"onupdate","onParUpdate","oncompletetarget",gameObject,"oncomplete","onParcomplete",
		                                        "time",2f,"ignoretimescale",true));
		destroy_par.SetActive (true);
	}
	#endregion
	
	
	#region//方法
	private void onDescomplete ()
	{
		whiteSprite.SetActive (true);
	}

	private void onParcomplete ()
	{
		destroy_par.GetComponent<ParticleEmitter>().emit = false;
		Destroy (destroy_par, 1);
	}
	
	/// <summary>
	/// 动画播放完成
	/// </summary>
	private void FlyInOver ()
	{
		Open ();
	}
	
	/// <summary>
	/// 播放卷轴动画
	/// </summary>
	private void Open ()
	{
		anim.SetTrigger ("open");
	}

	/// <summary>
	/// 控制卷轴展开与关闭
	/// </summary>
	private void OpenJuanzhou ()
	{
		// Slides the clip offset y from 178 down to -224 in 0.5 s, passing each value to
		// onPanelUpdate.
		iTween.ValueTo (gameObject, iTween.Hash ("from", 178f, "to", -224f, "easetype", iTween.EaseType.linear, "onupdate", "onPanelUpdate", "oncompletetarget", gameObject, "oncomplete", "oncomplete"
		                                         , "time", 0.5f,"ignoretimescale",true));
	}
	
	/// <summary>
	/// 卷轴y轴与UIPanel的offset刷新
	/// </summary>
	/// <param name="offsetY">卷轴y轴.</param>
	private void onPanelUpdate (float offsetY)
	{
		spiritPanel.GetComponent<UIPanel> ().clipOffset = new Vector2 (-32.1f, offsetY);
		if (juanzhou != null) {
			// The roller follows the clip edge at offsetY - 240 until its y passes -388, which
			// happens once offsetY drops below -148 (for example, -150 gives -390). After that it
			// stops moving, switches to the opened sprite juanzhou2 and plays its juanzhouscale
			// event.
			if (juanzhou.transform.localPosition.y < -388) {
				juanzhou.GetComponent<SpriteRenderer> ().sprite = juanzhou2;
				iTweenEvent.GetEvent (juanzhou, "juanzhouscale").Play ();
			} else {
				juanzhou.transform.localPosition = new Vector3 (-18.57077f, offsetY-240, 0);
			}
		}
	}

	/// <summary>
	/// 消散特效
	/// </summary>
	private void onDestroyUpdate (float offsetY)
	{
		spiritPanel.GetComponent<UIPanel> ().clipOffset = new Vector2 (-32.1f, offsetY);	
	}
	
	/// <summary>
	/// 烟尘y轴更新
	/// </summary>
	private void onParUpdate (float parY)
	{
		destroy_par.transform.localPosition = new Vector3 (0, parY, 0);
		if (yellowSprite != null) {
			yellowSprite.transform.localPosition = new Vector3 (-0.35f, parY, 0);
		}
	}

	/// <summary>
	/// 卷轴展开动画监听函数
	/// </summary>
	public void ScaleFinished ()
	{
		// Re-shows BtnClickObj, which BtnYesClick hides again on confirm.
		BtnClickObj.SetActive (true);
	}
	#endregion
}
