/*
 * Offers one randomly picked gift for 150 diamonds. Start picks EquipType and fills the icon,
 * name, count and description labels, and hooks up the buy and cancel buttons. BuyClick reads the
 * diamond balance. With enough diamonds it deducts 150, grants the matching reward and closes the
 * panel. Otherwise it sends a pay request and leaves the panel open.
 */
using UnityEngine;

public class SucessBuy : MonoBehaviour {
	public GameObject BuyPanel;
	public UIButton BtnBuy;
	public UISprite Icon;
	public UILabel labname;
	public UILabel ItemName;
	public UILabel ItemNum;
	/// <summary>
	/// 1 to 4 give equipment of types 1 to 4, 5 ten anger items, 6 six revives, 7 60000 gold, and 8
	/// 300 diamonds.
	/// </summary>
	private int EquipType;
	public UIButton BtnCancle;

	// Use this for initialization
	void Start () {
		EventDelegate.Add (BtnBuy.onClick, BuyClick);
		EventDelegate.Add (BtnCancle.onClick, BtnCanlceClick);
		// Integer Random.Range excludes its maximum, so EquipType is 1 through 8 and every branch
		// below can be chosen.
		EquipType = Random.Range(1,9);

		// Only the display is set here; BuyClick grants the reward from the same EquipType.
		if(EquipType == 1){
			Icon.spriteName = "eq15";
			ItemNum.text = "X1";
			labname.text = "湖中仙所赐予亚瑟王的圣剑，使出誓约胜利之剑，一定会取得胜利。"+
				"                            攻击+204";
			ItemName.text = "圣剑";
		}else if(EquipType == 2){
			Icon.spriteName = "eq25";
			ItemNum.text = "X1";
			labname.text = "大天神亲手用光羽制作的圣凯，象征天神权威，整件铠甲圣气凌人。"+
				"                          生命+3400";
			ItemName.text = "圣铠";
		}else if(EquipType == 3){
			Icon.spriteName = "eq35";
			ItemNum.text = "X1";
			labname.text = "由六翼大天使们集体所创造，绝对防御一切攻击。"+
				"     护盾+1440";
			ItemName.text = "圣盾";
		}else if(EquipType == 4){
			Icon.spriteName = "eq45";
			ItemNum.text = "X1";
			labname.text = "与你签订契约的最强精灵，赐予你圣剑并用强大的守护之力守护着你。"+
				"                        减伤+16%";
			ItemName.text = "光精灵";
		}else if(EquipType == 5){
			Icon.spriteName = "大怒气药水";
			ItemNum.text = "X10";
			labname.text = "怒气水能在战斗中使用，一瞬间补满怒气释放奥义哟~";
			ItemName.text = "怒气水";
		}else if(EquipType == 6){
			Icon.spriteName = "大十字架";
			ItemNum.text = "X6";
			labname.text = "十字架能使你原地满状态复活，什么哥都不用信了哟~";
			ItemName.text = "十字架";
		}else if(EquipType == 7){
			Icon.spriteName = "jinbi";
			ItemNum.text = "X10";
			ItemNum.text = "X60000";
			labname.text = "大量金闪闪的金币有木有，日常开销全靠它了哟~";
			ItemName.text = "金币礼包";
		}else if(EquipType == 8){
			Icon.spriteName = "大钻石";
			ItemNum.text = "X300";
			labname.text = "英雄大陆统一的货币，可以购买很多东西";
			ItemName.text = "钻石礼包";
		}
	}
	/**
	 * 点击取消事件
	 * */
	void BtnCanlceClick(){
		GetComponent<BookCtr>().BackOnClick();
	}

	/**
	 * 点击确定购买的事件
	 * */
	void BuyClick(){
		if (EquipType == 1) {
			DataManager.GetDiamond();
			if (DataManager.diamondNum >= 150) {
				DataManager.AddDiamond(-150);
				EquipCtr equip = new EquipCtr ();
				// Branches 1 to 4 share this shape: when an object tagged EquipToggle exists, the
				// item goes through its AddEquip. Otherwise EquipCtr.BuyEquip is used with the
				// list name for that type.
				if (null != GameObject.FindGameObjectWithTag("EquipToggle"))
					GameObject.FindGameObjectWithTag("EquipToggle").GetComponent<EquipToggle>().AddEquip(1, 5);
				else
					equip.BuyEquip ("WeaopnList", 1, 5);
			// The panel closes only after a successful purchase; with too few diamonds it stays
			// open while the pay request runs.
			GetComponent<BookCtr>().BackOnClick();
			}else{
				//弹出兑换钻石界面
				DataManager.PlayAndroidMethod("Pay","<PAYCODE_GIFT>");
			}
		}else if (EquipType == 2) {
			DataManager.GetDiamond();
			if (DataManager.diamondNum >= 150) {
				DataManager.AddDiamond(-150);
				EquipCtr equip = new EquipCtr ();
				if (null != GameObject.FindGameObjectWithTag("EquipToggle"))
					GameObject.FindGameObjectWithTag("EquipToggle").GetComponent<EquipToggle>().AddEquip(2, 5);
				else
					equip.BuyEquip ("ArmorList", 2, 5);
			GetComponent<BookCtr>().BackOnClick();
			}else{
				//弹出兑换钻石界面
				DataManager.PlayAndroidMethod("Pay","<PAYCODE_GIFT>");
			}
		}else if (EquipType == 3) {
			DataManager.GetDiamond();
			if (DataManager.diamondNum >= 150) {
				DataManager.AddDiamond(-150);
				EquipCtr equip = new EquipCtr ();
				if (null != GameObject.FindGameObjectWithTag("EquipToggle"))
					GameObject.FindGameObjectWithTag("EquipToggle").GetComponent<EquipToggle>().AddEquip(3, 5);
				else
					equip.BuyEquip ("ShielList", 3, 5);
			GetComponent<BookCtr>().BackOnClick();
			}else{
				//弹出兑换钻石界面
				DataManager.PlayAndroidMethod("Pay","<PAYCODE_GIFT>");
			}
		}else if (EquipType == 4) {
			DataManager.GetDiamond();
			if (DataManager.diamondNum >= 150) {
				DataManager.AddDiamond(-150);
				EquipCtr equip = new EquipCtr ();
				if (null != GameObject.FindGameObjectWithTag("EquipToggle"))
					GameObject.FindGameObjectWithTag("EquipToggle").GetComponent<EquipToggle>().AddEquip(4, 5);
				else
					equip.BuyEquip ("SpiritList", 4, 5);
			GetComponent<BookCtr>().BackOnClick();
			}else{
				//弹出兑换钻石界面
				DataManager.PlayAndroidMethod("Pay","<PAYCODE_GIFT>");
			}
		}else if (EquipType == 5) {
			DataManager.GetDiamond();
			DataManager.GetAngerNum();
			if (DataManager.diamondNum >= 150) {
				DataManager.AddDiamond(-150);
				DataManager.AddAngerNum(10);

				// The anger counter label is refreshed from DataManager.AngerNum only when it
				// exists in the current scene.
				if(null!=GameObject.FindGameObjectWithTag("AngerText")){
					GameObject.FindGameObjectWithTag("AngerText").GetComponent<UILabel>().text = DataManager.AngerNum.ToString();
				}
				GetComponent<BookCtr>().BackOnClick();
			}else{
				//弹出兑换钻石界面
				DataManager.PlayAndroidMethod("Pay","<PAYCODE_GIFT>");
			}
		}else if (EquipType == 6) {
			DataManager.GetDiamond();
			DataManager.GetReLiveNum();
			if (DataManager.diamondNum >= 150) {
				DataManager.AddDiamond(-150);
				DataManager.AddReLiveNum(6);
				// The revive counter label is updated only if an object tagged FuhuoText is
				// present.
				if(null!=GameObject.FindGameObjectWithTag("FuhuoText")){
					GameObject.FindGameObjectWithTag("FuhuoText").GetComponent<UILabel>().text = DataManager.ReLiveNum.ToString();
				}
				GetComponent<BookCtr>().BackOnClick();
			}else{
				//弹出兑换钻石界面
				DataManager.PlayAndroidMethod("Pay","<PAYCODE_GIFT>");
			}
		}else if (EquipType == 7) {
			DataManager.GetDiamond();
			DataManager.GetGold();
			if (DataManager.diamondNum >= 150) {
				DataManager.AddDiamond(-150);
				// Gives 60000 gold in exchange for the 150 diamonds deducted just above.
				DataManager.AddGold(60000);
				GetComponent<BookCtr>().BackOnClick();
			}else{
				//弹出兑换钻石界面
				DataManager.PlayAndroidMethod("Pay","<PAYCODE_GIFT>");
			}
		}else if (EquipType == 8) {
			DataManager.GetDiamond();
			if (DataManager.diamondNum >= 150) {
				// The net effect is +150 diamonds: 150 is deducted, then 300 is added in a
				// separate call.
				DataManager.AddDiamond(-150);
				DataManager.AddDiamond(300);
				GetComponent<BookCtr>().BackOnClick();
			}else{
				//弹出兑换钻石界面
				DataManager.PlayAndroidMethod("Pay","<PAYCODE_GIFT>");
			}
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
