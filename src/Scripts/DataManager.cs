/*
 * Holds the game's global state in static fields and saves currencies, settings and tutorial flags
 * through PlayerPrefs. It also holds a small bridge to the Android activity. Each counted item
 * (gold, diamonds, revive coins, anger beads, trails) is saved twice: once as the visible count
 * and once as a shadow value kept at k*count-1, with a fixed multiplier k per item. Each Get
 * method reloads both values and rebuilds the count as (shadow+1)/k whenever they disagree, so the
 * Add methods and the consume checks always write both keys together. CreateJNI must run before
 * any Android call has an effect.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 计算伤害表格
/// </summary>
public static class DataManager {

    public static int LevelName = 0;//当前关卡
    public static string LevelData = string.Empty;//关卡走法数据
    public static int HaveExp = 0;//当前任务中获得经验
    public static int MAX_LEVEL = 99;
    public static int HeroNowLevel = 1;//英雄当前等级
    public static int hero_atk = 0;//英雄伤害
    public static int hero_def = 0;//英雄护盾
    public static int hero_health = 0;
    public static int hero_def_health = 0;//显示用 计算结算时的伤害值  英雄血量
    public static int goldNum = 0;//金币数
	/// <summary>
	/// Shadow of goldNum, kept at 2*goldNum-1 so that (goldDef+1)/2 gives the count back; the load
	/// default of 399 comes back as 200 gold.
	/// </summary>
	private static int goldDef  = 0;
    public static int HaveGold = 0;//本次关卡获得金币数
    public static int HaveChest = 0;//本次关卡添加的拓尾数量
    
    public static int Seconds = 0;//体力倒计时
    public static string MinNum = "20";
    public static string SecNum = "00";

    public static int diamondNum = 0;//钻石数
	/// <summary>
	/// Diamond shadow, held at 3*diamondNum-1; the load default of -1 gives (-1+1)/3 = 0 diamonds.
	/// </summary>
	private static int diamondDef  = 0;
    public static int ReLiveNum = 0;//复活币数
	/// <summary>
	/// Revive shadow with multiplier 4, e.g. 2 revives are stored as 7 and read back as (7+1)/4 =
	/// 2.
	/// </summary>
	private static int ReLiveDef  = 0;
    public static int AngerNum = 0;//狂暴珠数量
    public static int ChestNum = 0;//拓尾数量
	/// <summary>
	/// Trail shadow with multiplier 6, kept at 6*ChestNum-1.
	/// </summary>
	private static int ChestNumDef  = 0;

    public static bool BianQiang;

    //装备类型
    public static int EQUIP_WEAPON = 1;
    public static int EQUIP_ARMOR = 2;
    public static int EQUIP_SHIELD = 3;
    public static int EQUIP_SPIRIT = 4;
    //装备品质
    public static int EQUIP_WHITE = 1;
    public static int EQUIP_GREEN = 2;
    public static int EQUIP_BLUE = 3;
    public static int EQUIP_PURPLE = 4;
    public static int EQUIP_ORANGE = 5;

    //装备信息
    public static EquipInfo nowWeapon = new EquipInfo();
    public static EquipInfo nowArmor = new EquipInfo();
    public static EquipInfo nowShiel = new EquipInfo();
    public static EquipInfo nowSpirit = new EquipInfo();

    /// <summary>
    /// 携带的装备id
    /// </summary>
    public static int[] CheckedEquip = new int[4];
    

    /// <summary>
    /// 装备强化等级上限
    /// </summary>
    public const int MAX_EQUIP_STRENGTH_LEVEL = 11;

    /// <summary>
    /// 判断初始化计时器基友
    /// </summary>
    public static bool hasInitTimeObject = false;

    /// <summary>
    /// 判断初始化支付类基友
    /// </summary>
    public static bool hasInitPayObject = false;
	
	public static bool hasChangedEnery=false;
	public const int RecovryTime=20;
	/// <summary>
	/// Anger bead shadow with multiplier 5, kept at 5*AngerNum-1.
	/// </summary>
	private static int AngerNumDef = 0;
	public static bool IsVIP;
	public static bool IsSoundPlay;
	
    /// <summary>
    /// Caches the Unity player class and its current activity in jc and jo; until this runs, jo
    /// stays null, every PlayAndroidMethod call does nothing and GetAndroidBool returns false.
    /// </summary>
    public static void CreateJNI(){
		jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
	/// <summary>
	/// 调用安卓无参方法
	/// </summary>
	/// <param name="MethodName">Method name.</param>
	public static void PlayAndroidMethod(string MethodName){
		if (jo!=null) {
			jo.Call(MethodName);	
		}
	
	
	}
	/// <summary>
	/// 调用安卓类 判断网络是否连接
	/// </summary>
	/// <param name="MethodName">Method name.</param>
	/// <param name="msg">Message.</param>
	public static void PlayAndroidMethod(string MethodName, string msg){
		// Any exception from the Java call is rethrown unchanged to the caller.
		try {
			if (jo!=null) {
				jo.Call(MethodName,msg);	
			}
		
		}
		catch(System.Exception){
			
			throw;
		
		}
		
		
	
	}
	/// <summary>
	/// 安卓调用支付类
	/// </summary>
	/// <param name="MethodName">Method name.</param>
	/// <param name="msg">Message.</param>
	/// <param name="about">About.</param>
	public static void PlayAndroidMethod(string MethodName, string msg,string about){
		try {
			if (jo!=null) {
				jo.Call(MethodName,msg,about);	
			}
		
		}
		catch(System.Exception){
			
			throw;
		
		}
		
		
		
	}


	/// <summary>
	/// 安卓网络判断的返回值
	/// </summary>
	/// <returns><c>true</c>, if android bool was gotten, <c>false</c> otherwise.</returns>
	/// <param name="param">Parameter.</param>
	public static bool GetAndroidBool(string param){
		bool result=false;
		// Invokes the named no-argument Java method and returns its boolean; with no cached
		// activity the result stays false.
		if (jo!=null) {
			return jo.Call<bool>(param);	
		}
	
		return result;
	
	}
    /// <summary>
    /// 增加金币
    /// </summary>
    public static void AddGold(int num)
    {
        // Both values move together: adding 50 to 200 gold with shadow 399 gives 250 and 499, and
        // (499+1)/2 = 250 still holds.
        goldNum += num;
        goldDef += 2*num;
        PlayerPrefs.SetInt("goldNum",goldNum);
		PlayerPrefs.SetInt("goldDef",goldDef);
    }
	/// <summary>
	/// 取得金币数
	/// </summary>
	public static void GetGold(){
		// First-run defaults are 200 gold and shadow 399. If the saved count differs from
		// (shadow+1)/2, the shadow wins, so a changed goldNum key alone is undone on load.
		goldNum=PlayerPrefs.GetInt("goldNum",200);
		goldDef=PlayerPrefs.GetInt("goldDef",399);
		if (goldNum!=(goldDef+1)/2) {
			goldNum=(goldDef+1)/2;
		}
	}

    /// <summary>
    /// 增加钻石
    /// </summary>
    public static void AddDiamond(int num)
    {
        // The shadow grows by 3 per diamond, keeping diamondDef = 3*diamondNum-1.
        diamondNum += num;
		diamondDef += 3*num;
        PlayerPrefs.SetInt("DiamondNum",diamondNum);
		PlayerPrefs.SetInt("DiamondDef",diamondDef);
    }
	/// <summary>
	/// 取得钻石数
	/// </summary>
	public static void GetDiamond(){
		diamondNum=PlayerPrefs.GetInt("DiamondNum",0);
		diamondDef=PlayerPrefs.GetInt("DiamondDef",-1);
		if (diamondNum!=(diamondDef+1)/3) {
			diamondNum=(diamondDef+1)/3;
		}
	}

    /// <summary>
    /// 增加复活钻石
    /// </summary>
    public static void AddReLiveNum(int num)
    {
        ReLiveNum += num;
		ReLiveDef +=4 * num;
        PlayerPrefs.SetInt("ReLiveNum", ReLiveNum);
		PlayerPrefs.SetInt("ReLiveDef",ReLiveDef);
    }
	/// <summary>
	/// 取得复活钻石
	/// </summary>
	public static void GetReLiveNum(){
		ReLiveNum=PlayerPrefs.GetInt("ReLiveNum",0);
		ReLiveDef=PlayerPrefs.GetInt("ReLiveDef",-1);
		if(ReLiveNum!=(ReLiveDef+1)/4){
			ReLiveNum=(ReLiveDef+1)/4;
		}
	}
    /// <summary>
    /// 判断复活钻石是否可用
    /// </summary>
    /// <returns></returns>
    public static bool CanReLive()
    {
		
		// Reloads and reconciles from PlayerPrefs instead of using the in-memory count, then
		// consumes one revive and saves both keys; with zero revives nothing is written and false
		// is returned.
		ReLiveNum=PlayerPrefs.GetInt("ReLiveNum",0);
		ReLiveDef=PlayerPrefs.GetInt("ReLiveDef",-1);
		if(ReLiveNum!=(ReLiveDef+1)/4){
			ReLiveNum=(ReLiveDef+1)/4;
		}
        if (ReLiveNum > 0)
        {
            // Subtracting 4 from the shadow keeps the relation: 3 revives (shadow 11) become 2
            // (shadow 7).
            ReLiveNum -= 1;
			ReLiveDef -=4;
            PlayerPrefs.SetInt("ReLiveNum", ReLiveNum);
			PlayerPrefs.SetInt("ReLiveDef",ReLiveDef);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 增加狂暴珠
    /// </summary>
    public static void AddAngerNum(int num)
    {
        AngerNum += num;
		AngerNumDef += 5 * num;
        PlayerPrefs.SetInt("AngerNum",AngerNum);
		PlayerPrefs.SetInt("AngerNumDef",AngerNumDef);
    }
	/// <summary>
	/// 取得狂暴珠数量
	/// </summary>
	public static void GetAngerNum(){
		AngerNum=PlayerPrefs.GetInt("AngerNum",0);
		AngerNumDef=PlayerPrefs.GetInt("AngerNumDef",-1);
		if (AngerNum!=(AngerNumDef+1)/5) {
			AngerNum=(AngerNumDef+1)/5;
		}
	}

    /// <summary>
    /// 判断大招是否可用
    /// </summary>
    /// <returns></returns>
    public static bool CanAngerSkill()
    {
    	// Same reload, reconcile and consume steps as CanReLive, using multiplier 5; returns false
    	// without writing when no beads are left.
    	AngerNum=PlayerPrefs.GetInt("AngerNum",0);
		AngerNumDef=PlayerPrefs.GetInt("AngerNumDef",-1);
		if (AngerNum!=(AngerNumDef+1)/5) {
			AngerNum=(AngerNumDef+1)/5;
		}
        if (AngerNum > 0)
        {
            AngerNum -= 1;
			AngerNumDef -=5;
            PlayerPrefs.SetInt("AngerNum",AngerNum);
			PlayerPrefs.SetInt("AngerNumDef",AngerNumDef);
            return true;
        }
        return false;
    }


    /// <summary>
    /// 增加拓尾
    /// </summary>
    public static void AddChestNum(int num)
    {
        ChestNum += num;
		// ChestNumDef grows by 6 per trail.
		ChestNumDef += 6 * num;
        PlayerPrefs.SetInt("ChestNum",ChestNum);
		PlayerPrefs.SetInt("ChestNumDef",ChestNumDef);
    }
	/// <summary>
	/// 取得拓尾数量
	/// </summary>
	public static void GetChestNum(){
		ChestNum=PlayerPrefs.GetInt("ChestNum",0);
		ChestNumDef=PlayerPrefs.GetInt("ChestNumDef",-1);
		if (ChestNum!=(ChestNumDef+1)/6) {
			ChestNum=(ChestNumDef+1)/6;
		}
	}
	
	public static void SetVIP(bool IsVIP)
	{
		// Stored as the text from bool.ToString; the IsVIP parameter shadows the static field, so
		// only PlayerPrefs changes here.
		PlayerPrefs.SetString("IsVIP",IsVIP.ToString());
			
	}
	public static bool GetVIP()
	{
		// bool.Parse accepts the stored text regardless of case; a missing key reads as false.
		bool result=bool.Parse(PlayerPrefs.GetString("IsVIP","false"));
		return result;	
	}
	
	public static void SetSound(bool IsSound)
	{
		// Updates both the in-memory flag that the sound players check and the saved setting.
		IsSoundPlay=IsSound;
		PlayerPrefs.SetString("IsSound",IsSound.ToString());
	}
	/// <summary>
	/// 播放背景音乐
	/// </summary>
	/// <returns><c>true</c>, if BG music was gotten, <c>false</c> otherwise.</returns>
	public static bool GetBGMusic(){
		return bool.Parse(PlayerPrefs.GetString("BGMusic","true"));
	}
	public static void SetBGMusic(bool IsMusicOn){
		PlayerPrefs.SetString("BGMusic",IsMusicOn.ToString());
	}
	/// <summary>
	/// 取得音效
	/// </summary>
	public static void GetSound()
	{
		// A missing key means sound is on.
		IsSoundPlay=bool.Parse(PlayerPrefs.GetString("IsSound","true"));
	}
    /// <summary>
    /// 取得金币经验钻石数据端真实性校验
    /// </summary>
    /// <returns></returns>
	public static bool CheckGold()
    {

		// Rebuilds goldNum from the shadow without touching storage; the result is always true.
		if (goldNum!=(goldDef+1)/2) {
			goldNum=(goldDef+1)/2;
		}
		return true;

    }
	/// <summary>
	/// 设置金币经验钻石数据端
	/// </summary>
	/// <returns></returns>
    public static void SetDate()
    {

        // Reconciles first so that the pair written below keeps goldDef = 2*goldNum-1; only gold
        // is saved here.
        if (goldNum != (goldDef + 1) / 2)
        {
            goldNum = (goldDef + 1) / 2;
        }

        PlayerPrefs.SetInt("goldNum", goldNum);
        PlayerPrefs.SetInt("goldDef", goldDef);
  
    }
		
	#region  新手引导
	public static bool startGuide;
	public static bool completeGuide;
	/// <summary>
	/// 设置新手引导开启状态数据存储
	/// </summary>
	/// <param name="value">If set to <c>true</c> value.</param>
	public static void setStartGuide(bool value){
		PlayerPrefs.SetString("startGuide",value.ToString());
	}
	/// <summary>
	/// 设置新手引导完成状态数据存储
	/// </summary>
	/// <param name="value">If set to <c>true</c> value.</param>
	public static void setCompleteGuide(bool value){
		PlayerPrefs.SetString("completeGuide",value.ToString());
	}
	/// <summary>
	/// 取得新手引导开启状态
	/// </summary>
	/// <returns><c>true</c>, if start guide was gotten, <c>false</c> otherwise.</returns>
	public static bool getStartGuide(){
		// Exact match against "True", the text bool.ToString writes; any other stored value, or a
		// missing key, reads as false.
		startGuide=PlayerPrefs.GetString("startGuide","False").Equals("True");
		return startGuide;
	}
	/// <summary>
	/// 取得新手引导完成状态
	/// </summary>
	/// <returns><c>true</c>, if complet guide was gotten, <c>false</c> otherwise.</returns>
	public static bool getCompletGuide(){
		// Same exact "True" comparison as getStartGuide, applied to the completion key.
		completeGuide=PlayerPrefs.GetString("completeGuide","False").Equals("True");
		return completeGuide;
	}
	#endregion
	public static bool IsInternet;
	public static AndroidJavaClass jc=null;
	public static AndroidJavaObject jo=null;
}
