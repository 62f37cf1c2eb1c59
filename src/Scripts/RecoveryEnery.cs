/*
 * Restores the energy kept in PlayerPrefs over real time, capped at 20. On start and on each focus
 * change it credits one point per elapsed DataManager.RecovryTime minutes since "LastPlay", then
 * sets DataManager.Seconds to the time left in the current interval. A once-per-second repeat
 * counts Seconds down, adds a point at zero, and publishes minutes and two-digit seconds for
 * display.
 */
using UnityEngine;
using System;


public class RecoveryEnery : MonoBehaviour {
	void Awake(){
	}
	// Use this for initialization
	void Start () {
		int thisEneryNum = PlayerPrefs.GetInt ("EneryNum", 20);
		string lastTime = PlayerPrefs.GetString ("LastPlay","null");
		DateTime dt;
		if (lastTime.Equals("null")) {
			PlayerPrefs.SetString ("LastPlay", DateTime.Now.ToString());
			dt = DateTime.Now;
		}else{
			dt = DateTime.Parse(lastTime);
		}
		TimeSpan ts = DateTime.Now - dt;
		int addNum = (int)(ts.TotalMinutes / DataManager.RecovryTime);
		if (addNum > 0 && thisEneryNum < 20) {
			thisEneryNum += addNum;
			if (thisEneryNum > 20) {
				thisEneryNum = 20;
			}
			DataManager.hasChangedEnery = true;
			// LastPlay moves only when points are added, so elapsed time keeps building while
			// energy is full or less than one interval has passed.
			PlayerPrefs.SetString("LastPlay",DateTime.Now.ToString());
			PlayerPrefs.SetInt("EneryNum",thisEneryNum);
		}
		// With RecovryTime 5 and 12 minutes 30 seconds elapsed, addNum is 2 and the leftover is 2
		// minutes 30 seconds, so Seconds becomes 300 - (120 + 30) = 150.
		DataManager.Seconds = (DataManager.RecovryTime * 60) - (((int)(ts.TotalMinutes - addNum * DataManager.RecovryTime) * 60) + ts.Seconds);
		InvokeRepeating ("SetLabTime",0f,1.0f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/**
	 * 暂停
	 * */
	void OnApplicationFocus(bool Foucus){
		int thisEneryNum = PlayerPrefs.GetInt ("EneryNum", 20);
		string lastTime = PlayerPrefs.GetString ("LastPlay","null");
		DateTime dt;
		if (lastTime.Equals("null")) {
			PlayerPrefs.SetString ("LastPlay", DateTime.Now.ToString());
			dt = DateTime.Now;
		}else{
			dt = DateTime.Parse(lastTime);
		}
		TimeSpan ts = DateTime.Now - dt;
		int addNum = (int)(ts.TotalMinutes / DataManager.RecovryTime);
		
		if (addNum > 0 && thisEneryNum < 20) {
			thisEneryNum += addNum;
			if (thisEneryNum > 20) {
				thisEneryNum = 20;
			}
			DataManager.hasChangedEnery = true;
			PlayerPrefs.SetString("LastPlay",DateTime.Now.ToString());
			PlayerPrefs.SetInt("EneryNum",thisEneryNum);
		}
		DataManager.Seconds = (DataManager.RecovryTime * 60) - (((int)(ts.TotalMinutes - addNum * DataManager.RecovryTime) * 60) + ts.Seconds);
	}

	/**
	 * 设置时间
	 * */
    void SetLabTime() {
        DataManager.Seconds--;
        int min = (int)(DataManager.Seconds / 60f);
        int sec = DataManager.Seconds - 60 * min;
        // At 0:00 the countdown restarts at a full interval and grants one point only if energy is
        // below 20.
        if (min == 0 && sec == 0) {
            DataManager.Seconds = DataManager.RecovryTime * 60;
            int thisEnergyNum = PlayerPrefs.GetInt("EneryNum", 20);
            if (thisEnergyNum < 20) {
                thisEnergyNum++;
                DataManager.hasChangedEnery = true;
                PlayerPrefs.SetInt("EneryNum", thisEnergyNum );
                PlayerPrefs.SetString("LastPlay", DateTime.Now.ToString());
            }
        }
        DataManager.MinNum = min.ToString();
        // Pads single-digit seconds, so 7 becomes "07".
        if (sec >= 10) {
            DataManager.SecNum = sec.ToString();
        } else {
            DataManager.SecNum = "0" + sec.ToString();
        }
    }

	/**
	 * 退出游戏所在地方
	 * ***/
	void OnApplicationQuit(){
		string lastTime =PlayerPrefs.GetString("LastPlay","null");
		if(lastTime.Equals("null")){
			PlayerPrefs.SetString("LastPlay",DateTime.Now.ToString());
		}
	}
}
