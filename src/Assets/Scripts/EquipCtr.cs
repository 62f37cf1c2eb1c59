/*
 * Keeps one equipment list per PlayerPrefs key DataName, stored as LitJson JSON wrapped in an
 * object with an "equip_list" field. A missing key falls back to a default list. The list builds
 * Equip cells by configuring a template and cloning it, and is saved back after changes. Saving
 * also writes the equipped item's level, type and SLV as strings under the keys held in
 * ToggleLevel, ToggleType and ToggleStrengthLevel. DataName must be set before any load or save.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;

public class EquipInfo{
	public int EquipType;	//武器、防具、盾牌、饰品，
	//1、2、3、4 ； 5 升级消耗饰品
	public int EquipLevel;	//颜色
	public int SLV;	//强化等级
	public bool Equiped;	//是否装备在身上？

}

public class EquipList{
	public List<EquipInfo> equip_list;
}

/// <summary>
/// Orders by EquipLevel, highest first: when left is lower it returns 1, which places left after
/// right.
/// </summary>
public class EquipLevelComparer : IComparer<EquipInfo>
{
	public int Compare(EquipInfo left, EquipInfo right)
	{
		if (left.EquipLevel < right.EquipLevel)
		{
			return 1;
		}
		if (left.EquipLevel == right.EquipLevel)
		{
			return 0;
		}
		return -1;
	}
}

public class EquipCtr : MonoBehaviour {
	public string ToggleLevel;
	public string ToggleStrengthLevel;
	public string ToggleType;
	public string DataName;
	public int EQUIP_TYPE;
	public GameObject equipTable, equip;
	/// <summary>
	/// Wraps the list for JSON. After a reload, equip_list refers to the same list, but the sorts
	/// in Start and CreateData replace only m_EquipList.equip_list. equip_list keeps the loaded
	/// order until CreateEquip sorts it.
	/// </summary>
	private EquipList m_EquipList;
	public List<EquipInfo> equip_list;

	void Awake(){
	}

	/// <summary>
	/// Switches this controller to another saved list, reloads it, and appends an unequipped SLV 1
	/// item before saving.
	/// </summary>
	public void BuyEquip(string DataName , int equipType ,int equipLevel ){
		this.DataName = DataName;
		CreateData();
		AddEquip(equipType,equipLevel);
		SaveEquip ();
	}
	// Use this for initialization
	void Start () {
		ReloadEquipData ();
		m_EquipList.equip_list = m_EquipList.equip_list.OrderBy(i => i.EquipLevel).ThenBy(i => i.SLV).ToList();
		CreateEquip(EQUIP_TYPE);
		SaveEquip ();
	}

	public void CreateData(){
		ReloadEquipData ();
		m_EquipList.equip_list = m_EquipList.equip_list.OrderBy(i => i.EquipLevel).ThenBy(i => i.SLV).ToList();
	}

	void ReloadEquipData()
	{
		string equipJson = PlayerPrefs.GetString(DataName, GetDefaultEquipJson());

		m_EquipList = LitJson.JsonMapper.ToObject<EquipList>(equipJson);

		equip_list = m_EquipList.equip_list;
		
	}

	/// <summary>
	/// Counts the unequipped items of the given type and level. Example: NeedNum 2 with three such
	/// items returns true.
	/// </summary>
	public bool HasEnoughStrengthEquip(int EquipType , int NeedNum , int EquipLevel, int EquipSLV){
		int spareNum = 0;
		for(int i = 0;i<equip_list.Count;i++){
			if(equip_list[i].EquipLevel == EquipLevel 
			   && equip_list[i].EquipType == EquipType 
			   && !equip_list[i].Equiped )
			{
				spareNum++;	
			}
		}
		if(spareNum >= NeedNum){
			return true;
		}
		return false;
	}

	public int HasStrengthEquipNum(int EquipType , int NeedNum , int EquipLevel, int EquipSLV){
		int spareNum = 0;
		for(int i = 0;i<equip_list.Count;i++){
			if(equip_list[i].EquipLevel == EquipLevel 
			   && equip_list[i].EquipType == EquipType 
			   && !equip_list[i].Equiped )
			{
				spareNum++;	
			}
		}
		return spareNum;
	}

	public void CreateEquip(int EquipType){
		// Old cells are destroyed by deferred Destroy; a null list stops the build after the
		// clear.
		foreach(Transform t in equipTable.transform){
			Destroy(t.gameObject);
		}
		if(equip_list == null)
			return;
		equip_list = equip_list.OrderBy(i => i.EquipLevel).ThenBy(i => i.SLV).ToList();
		foreach(EquipInfo item in equip_list){
			if(item.Equiped){
				if(item.EquipType == DataManager.EQUIP_WEAPON){
					// Each index refers to the sorted list just built, ascending by level and then
					// SLV, and is stored in slot 0 to 3 by type.
					DataManager.CheckedEquip[0] = equip_list.IndexOf(item);
				}else if(item.EquipType == DataManager.EQUIP_ARMOR){
					DataManager.CheckedEquip[1] = equip_list.IndexOf(item);
				}else if(item.EquipType == DataManager.EQUIP_SHIELD){
					DataManager.CheckedEquip[2] = equip_list.IndexOf(item);
				}else if(item.EquipType == DataManager.EQUIP_SPIRIT){
					DataManager.CheckedEquip[3] = equip_list.IndexOf(item);
				}
			}
			// The template is set up and then cloned, so it keeps the last item's values after the
			// loop.
			equip.GetComponent<Equip>().Init(item.EquipType,item.EquipLevel,item.SLV,item.Equiped);
			equip.GetComponent<Equip>().ChangeState();
			NGUITools.AddChild(equipTable,equip);
		}
		equipTable.GetComponent<UITable>().Reposition();
		equipTable.GetComponent<UITable>().repositionNow = true;
		equipTable.GetComponent<UITable>().sorting = UITable.Sorting.Custom;
		
		//装备类型选择页面
		GameObject.FindGameObjectWithTag("EquipToggle").GetComponent<EquipToggle>().SetEquipInfo();

		SaveEquip ();
	}

	private string GetDefaultEquipJson()
	{
		List<EquipInfo> new_equip_data = new List<EquipInfo>();
		// Each of the four known names gets one equipped item of its type at level 0 and SLV 1;
		// any other name gets an empty list.
		if(DataName.Equals("WeaopnList")){
			EquipInfo new_equip_0 = new EquipInfo();
			new_equip_0.EquipType = DataManager.EQUIP_WEAPON;
			new_equip_0.EquipLevel = 0;
			new_equip_0.SLV = 1;
			new_equip_0.Equiped = true;
			new_equip_data.Add(new_equip_0);
		}else if(DataName.Equals("ArmorList")){
			EquipInfo new_equip_0 = new EquipInfo();
			new_equip_0.EquipType = DataManager.EQUIP_ARMOR;
			new_equip_0.EquipLevel = 0;
			new_equip_0.SLV = 1;
			new_equip_0.Equiped = true;
			new_equip_data.Add(new_equip_0);
		}else if(DataName.Equals("ShielList")){
			EquipInfo new_equip_0 = new EquipInfo();
			new_equip_0.EquipType = DataManager.EQUIP_SHIELD;
			new_equip_0.EquipLevel = 0;
			new_equip_0.SLV = 1;
			new_equip_0.Equiped = true;
			new_equip_data.Add(new_equip_0);
		}else if(DataName.Equals("SpiritList")){
			EquipInfo new_equip_0 = new EquipInfo();
			new_equip_0.EquipType = DataManager.EQUIP_SPIRIT;
			new_equip_0.EquipLevel = 0;
			new_equip_0.SLV = 1;
			new_equip_0.Equiped = true;
			new_equip_data.Add(new_equip_0);
		}

		string Data = "{\"equip_list\":" + LitJson.JsonMapper.ToJson(new_equip_data) + "}";
		return Data;
	}

	public void SaveEquip(){
		// If several items are equipped, the last one in list order is the one written to the
		// three keys.
		foreach (EquipInfo item in equip_list) {
			if(item.Equiped){
				PlayerPrefs.SetString(ToggleLevel,item.EquipLevel.ToString());
				PlayerPrefs.SetString(ToggleType,item.EquipType.ToString());
				PlayerPrefs.SetString(ToggleStrengthLevel,item.SLV.ToString());
			}
		}
		string Data = "{\"equip_list\":" + LitJson.JsonMapper.ToJson(equip_list) + "}";
		PlayerPrefs.SetString(DataName, Data);
	}

	public void AddEquip(int EquipType,int EquipLevel){
		EquipInfo item = new EquipInfo ();
		item.EquipType = EquipType;	//武器、防具、盾牌、饰品，
		item.EquipLevel = EquipLevel;	//颜色
		item.SLV = 1;	//强化等级
		item.Equiped = false;	//是否装备在身上？
		equip_list.Add (item);
		SaveEquip ();
	}
}
