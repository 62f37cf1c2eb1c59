/*
 * Represents one cell of an equipment list. EquipCtr calls Init and then ChangeState on a template
 * and clones it into its table, so each clone carries the item's fields, Checked mark, sprites and
 * an ordering name. Clicking a cell runs CheckThis, which marks the first matching entry in the
 * parent EquipCtr's list as equipped and every non-matching entry as unequipped. It then saves,
 * rebuilds the list and tells HeroChoice.
 */
using UnityEngine;

public class Equip : MonoBehaviour {
	public int EquipType;	//武器、防具、盾牌、饰品，
	//1、2、3、4 ； 5 升级消耗饰品
	public int EquipLevel;	//颜色
	public int SLV;	//强化等级
	public bool Equiped;	//是否装备在身上？

	/// <summary>
	/// Found in Start through the "BackGround" tag, so an object with that tag and a HeroChoice
	/// component must exist.
	/// </summary>
	HeroChoice hero_Choice;
	/// <summary>
	/// Ensures only the first matching entry is equipped during a click; it is reset at the end of
	/// CheckThis.
	/// </summary>
	bool hasEquip = false;
	// Use this for initialization
	void Start () {
		EventDelegate.Add(GetComponent<UIButton>().onClick,new EventDelegate.Callback(CheckThis));
		hero_Choice = GameObject.FindGameObjectWithTag("BackGround").GetComponent<HeroChoice>();
	}

	void CheckThis(){
		// The cell's parent transform must carry the EquipCtr whose list is edited.
		foreach(EquipInfo item in transform.parent.GetComponent<EquipCtr>().equip_list){
			// The match includes Equiped, so identical entries after the first keep their value.
			// Example: clicking one of two identical unequipped entries equips the first one,
			// leaves the second unequipped, and unequips every other entry in the list.
			if(item.Equiped == Equiped && item.EquipLevel == EquipLevel && item.EquipType == EquipType && item.SLV == SLV){
				if(!hasEquip){
					item.Equiped =true;
					hasEquip = true;
				}
			}else{
				item.Equiped = false;
			}
		}
		// Only a found match saves and rebuilds. CreateEquip destroys all cells, including this
		// one, but Destroy is deferred, so the reset below still runs.
		if(hasEquip){
			transform.parent.GetComponent<EquipCtr>().SaveEquip();
			transform.parent.GetComponent<EquipCtr>().CreateEquip(transform.parent.GetComponent<EquipCtr>().EQUIP_TYPE);
			hero_Choice.ChangeEquip();
		}
		hasEquip = false;
	}
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// The cell needs a child named "Checked". An equipped item whose type matches one of the four
	/// DataManager constants also writes its values into the matching DataManager slot.
	/// </summary>
	public void Init(int EquipType,int EquipLevel ,int SLV, bool Equiped){
		this.EquipType = EquipType;
		this.EquipLevel = EquipLevel;
		this.SLV = SLV;
		this.Equiped = Equiped;
		if(Equiped){
			transform.FindChild("Checked").gameObject.SetActive(true);
			if(EquipType == DataManager.EQUIP_WEAPON){
				DataManager.nowWeapon.EquipType = EquipType;
				DataManager.nowWeapon.EquipLevel = EquipLevel;
				DataManager.nowWeapon.SLV = SLV;
			}else if(EquipType == DataManager.EQUIP_ARMOR){
				DataManager.nowArmor.EquipType = EquipType;
				DataManager.nowArmor.EquipLevel = EquipLevel;
				DataManager.nowArmor.SLV = SLV;
			}else if(EquipType == DataManager.EQUIP_SHIELD){
				DataManager.nowShiel.EquipType = EquipType;
				DataManager.nowShiel.EquipLevel = EquipLevel;
				DataManager.nowShiel.SLV = SLV;
			}else if(EquipType == DataManager.EQUIP_SPIRIT){
				DataManager.nowSpirit.EquipType = EquipType;
				DataManager.nowSpirit.EquipLevel = EquipLevel;
				DataManager.nowSpirit.SLV = SLV;
			}
		}else{
			transform.FindChild("Checked").gameObject.SetActive(false);
		}
	}

	public void ChangeState(){
		// The five branches differ only in the background sprite; level 0 is drawn like white. The
		// icon name joins type and level, so type 1 at level 3 becomes "eq13".
		if(EquipLevel == DataManager.EQUIP_WHITE || EquipLevel == 0){
			transform.FindChild("Level").GetComponent<UISprite>().spriteName = "白底";
			transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "eq" + EquipType.ToString() + EquipLevel.ToString();
			transform.FindChild("Level").FindChild("SLVLab").GetComponent<UILabel>().text = "+" + SLV;
			if(Equiped){
				SetToggle("白底");
				this.gameObject.name = "0";
			}else{
				// Unequipped cells are named (6 - level) followed by a two-digit 11 - SLV.
				// Example: level 2 at SLV 3 gives "4" + "08" = "408", and SLV 1 gives "410".
				// Equipped cells are named "0".
				string slvOrder;
				if(11 - SLV < 10){
					slvOrder = "0" + (11 - SLV).ToString();
				}else{
					slvOrder = (11 - SLV).ToString();
				}
				name = (6 - this.EquipLevel).ToString() + slvOrder;
			}
		}else if(EquipLevel == DataManager.EQUIP_GREEN){
			transform.FindChild("Level").GetComponent<UISprite>().spriteName = "绿底";
			transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "eq" + EquipType.ToString() + EquipLevel.ToString();
			transform.FindChild("Level").FindChild("SLVLab").GetComponent<UILabel>().text = "+" + SLV;
			if(Equiped){
				SetToggle("绿底");
				this.gameObject.name = "0";
			}else{
				string slvOrder;
				if(11 - SLV < 10){
					slvOrder = "0" + (11 - SLV).ToString();
				}else{
					slvOrder = (11 - SLV).ToString();
				}
				name = (6 - this.EquipLevel).ToString() + slvOrder;
			}
		}else if(EquipLevel == DataManager.EQUIP_BLUE){
			transform.FindChild("Level").GetComponent<UISprite>().spriteName = "蓝底";
			transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "eq" + EquipType.ToString() + EquipLevel.ToString();
			transform.FindChild("Level").FindChild("SLVLab").GetComponent<UILabel>().text = "+" + SLV;
			if(Equiped){
				SetToggle("蓝底");
				this.gameObject.name = "0";
			}else{
				string slvOrder;
				if(11 - SLV < 10){
					slvOrder = "0" + (11 - SLV).ToString();
				}else{
					slvOrder = (11 - SLV).ToString();
				}
				name = (6 - this.EquipLevel).ToString() + slvOrder;
			}
		}else if(EquipLevel == DataManager.EQUIP_PURPLE){
			transform.FindChild("Level").GetComponent<UISprite>().spriteName = "紫底";
			transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "eq" + EquipType.ToString() + EquipLevel.ToString();
			transform.FindChild("Level").FindChild("SLVLab").GetComponent<UILabel>().text = "+" + SLV;
			if(Equiped){
				SetToggle("紫底");
				this.gameObject.name = "0";
			}else{
				string slvOrder;
				if(11 - SLV < 10){
					slvOrder = "0" + (11 - SLV).ToString();
				}else{
					slvOrder = (11 - SLV).ToString();
				}
				name = (6 - this.EquipLevel).ToString() + slvOrder;
			}
		}else if(EquipLevel == DataManager.EQUIP_ORANGE){
			transform.FindChild("Level").GetComponent<UISprite>().spriteName = "橙底";
			transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "eq" + EquipType.ToString() + EquipLevel.ToString();
			transform.FindChild("Level").FindChild("SLVLab").GetComponent<UILabel>().text = "+" + SLV;
			if(Equiped){
				SetToggle("橙底");
				this.gameObject.name = "0";
			}else{
				string slvOrder;
				if(11 - SLV < 10){
					slvOrder = "0" + (11 - SLV).ToString();
				}else{
					slvOrder = (11 - SLV).ToString();
				}
				name = (6 - this.EquipLevel).ToString() + slvOrder;
			}
		}
	}

	/// <summary>
	/// Updates this type's slot (weapon, armor, shield or spirit) under the "EquipToggle"-tagged
	/// object: its background sprite, its button's normal sprite and its icon.
	/// </summary>
	void SetToggle(string spriteName){
		if(EquipType == DataManager.EQUIP_WEAPON){
			GameObject.FindGameObjectWithTag("EquipToggle").transform.FindChild("weapon").FindChild("Background").GetComponent<UISprite>().spriteName = spriteName;
			GameObject.FindGameObjectWithTag("EquipToggle").transform.FindChild("weapon").GetComponent<UIButton>().normalSprite = spriteName;
			GameObject.FindGameObjectWithTag("EquipToggle").transform.FindChild("weapon").FindChild("Icon").GetComponent<UISprite>().spriteName = "eq" + EquipType.ToString() + EquipLevel.ToString();
		}else if(EquipType == DataManager.EQUIP_ARMOR){
			GameObject.FindGameObjectWithTag("EquipToggle").transform.FindChild("armor").FindChild("Background").GetComponent<UISprite>().spriteName = spriteName;
			GameObject.FindGameObjectWithTag("EquipToggle").transform.FindChild("armor").GetComponent<UIButton>().normalSprite = spriteName;
			GameObject.FindGameObjectWithTag("EquipToggle").transform.FindChild("armor").FindChild("Icon").GetComponent<UISprite>().spriteName = "eq" + EquipType.ToString() + EquipLevel.ToString();
		}else if(EquipType == DataManager.EQUIP_SHIELD){
			GameObject.FindGameObjectWithTag("EquipToggle").transform.FindChild("shield").FindChild("Background").GetComponent<UISprite>().spriteName = spriteName;
			GameObject.FindGameObjectWithTag("EquipToggle").transform.FindChild("shield").GetComponent<UIButton>().normalSprite = spriteName;
			GameObject.FindGameObjectWithTag("EquipToggle").transform.FindChild("shield").FindChild("Icon").GetComponent<UISprite>().spriteName = "eq" + EquipType.ToString() + EquipLevel.ToString();
		}else if(EquipType == DataManager.EQUIP_SPIRIT){
			GameObject.FindGameObjectWithTag("EquipToggle").transform.FindChild("spirit").FindChild("Background").GetComponent<UISprite>().spriteName = spriteName;
			GameObject.FindGameObjectWithTag("EquipToggle").transform.FindChild("spirit").GetComponent<UIButton>().normalSprite = spriteName;
			GameObject.FindGameObjectWithTag("EquipToggle").transform.FindChild("spirit").FindChild("Icon").GetComponent<UISprite>().spriteName = "eq" + EquipType.ToString() + EquipLevel.ToString();
		}

	}
}
