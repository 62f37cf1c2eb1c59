/*
 * Shows a daily login reward panel, but only after the guide is complete, and judges days by the
 * server's clock rather than the device's. Start hooks up the get button and, when the network is
 * reachable, runs GetTime, which reads the server time and then calls Login through ShowLogin.
 * Login compares the saved lastLogin date with the server date to decide whether to show the
 * panel. Clicking the get button pays the reward, saves the new date and closes the panel. The
 * loginTimes and lastLogin keys in PlayerPrefs carry the streak between sessions.
 */
using UnityEngine;
using System.Collections;

public class LoginEveryDay : MonoBehaviour {
	
	public UIToggle[] loginObjects;

	/// <summary>
	/// 服务器时间
	/// </summary>
	private System.DateTime ServerTime;
	
	private string timeURL = (System.Environment.GetEnvironmentVariable("TIME_URL") ?? "http://203.0.113.10") + "/Home/GetNowTime";
	
	public GameObject BtnGet;
	
	private BookCtr loginBookCtr;
	
	/// <summary>
	/// 登陆天数
	/// </summary>
	private int loginTimes;
	
	public BookCtr GiftBook;
	
	// Use this for initialization
	/// <summary>
	/// 每日登陆脚本，完成新手引导后才生效。不使用玩家本地电脑的时间，而是从服务器获取时间
	/// </summary>
	void Start () 
	{
		if(DataManager.getCompletGuide())
		{
			loginBookCtr = this.GetComponent<BookCtr>();
			
			EventDelegate.Add(BtnGet.GetComponent<UIButton>().onClick, BtnGetClick);
			if (Application.internetReachability != NetworkReachability.NotReachable) 
			{
				DataManager.IsInternet = true;
				StartCoroutine(GetTime());
			}
		}

	}
	
	/// <summary>
	/// 点击获取奖励
	/// </summary>
	void BtnGetClick()
	{
		// Disabling the collider stops a second click, made before the panel closes, from paying
		// another reward.
		BtnGet.collider.enabled = false;
		// The streak is capped at five days. For example, 3 becomes 4, Reward adds 8 diamonds, and
		// toggles 0 to 3 are ticked.
		loginTimes ++;
		if (loginTimes > 5) 
		{
			loginTimes = 5;
		}
		PlayerPrefs.SetInt("loginTimes", loginTimes);
		Reward ();
		for (int i = 0; i < loginTimes; i++) 
		{
			loginObjects[i].value = true;
		}
		StartCoroutine(CloseLoginPanel());
	}
	
	IEnumerator CloseLoginPanel()
	{
		yield return new WaitForSeconds(1);
		loginBookCtr.BackOnClick();
	}
	
	IEnumerator GetTime()
	{
		WWW www = new WWW(timeURL);
		while(!www.isDone)
		{
			yield return www;
			ServerTime = System.DateTime.Parse(www.text);
			StartCoroutine(ShowLogin());
		}
	}
	
	IEnumerator ShowLogin()
	{
		yield return new WaitForSeconds(0.3f);
		Login ();
	}
	
	/// <summary>
	/// 登陆时检查玩家是否符合赠送奖励条件
	/// </summary>
	void Login()
	{

		loginTimes = PlayerPrefs.GetInt("loginTimes", 0);
		if (loginTimes > 5) {
			loginTimes = 5;
		}
		// With no saved date, the default is one day before the server time, so a first login
		// falls into the one-day branch and shows the panel.
		string lastLogin = PlayerPrefs.GetString("lastLogin", ServerTime.AddDays(-1).ToString());

		System.DateTime lastLoginDate = System.DateTime.Parse(lastLogin);
		// Only calendar dates are compared, so the time of day is ignored. A gap of 0 days matches
		// no branch and shows nothing.
		System.TimeSpan ts = ServerTime.Date - lastLoginDate.Date;

		if (ts.Days == 1) 
		{
			if (loginTimes > 5) 
			{
				loginTimes = 5;
			}
			for (int i = 0; i < loginTimes; i++) 
			{
				loginObjects[i].value = true;
			}
			loginBookCtr.showBook();
		} 
		else if (ts.Days > 1) 
		{
			// If a day was missed, the streak restarts from zero before the panel is shown.
			loginTimes = 0;
			for (int i = 0; i < loginTimes; i++) 
			{
				loginObjects[i].value = true;
			}
			loginBookCtr.showBook();
		}
	}
	
	/// <summary>
	/// 赠送奖励并保存记录
	/// </summary>
	void Reward()
	{
		DataManager.GetDiamond();
		DataManager.AddDiamond(loginTimes * 2);
		
		PlayerPrefs.SetInt("loginTimes", loginTimes);
		// Saving the server time is what makes a later login on the same date show nothing.
		PlayerPrefs.SetString("lastLogin", ServerTime.ToString());
		StartCoroutine(Gift());
	}
	
	IEnumerator Gift()
	{
		yield return new WaitForSeconds(2);
		
		// The gift book opens two seconds after the reward, unless the buygift key is already set
		// to a nonzero value.
		int gift = PlayerPrefs.GetInt("buygift", 0);
		if (gift == 0) 
		{
			GiftBook.showBook();
		}
	}
}
