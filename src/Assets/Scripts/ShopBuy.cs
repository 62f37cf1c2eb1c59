/*
 * Runs a shop purchase dialog. Each item button fills one shared set of preview widgets (icon,
 * name, description, quantity and cost labels) and opens BuyPanel through its BookCtr.
 * BuyItemsClick then reads the previewed icon's sprite name to decide what to buy. Consumables are
 * bought with diamonds through DataManager, and equipment purchases are passed on to an
 * EquipToggle object found by tag. Quantity changes one step per click, or repeats each fixed step
 * while the add or minus button is held for over a second, always staying between 1 and 99.
 */
using UnityEngine;

public class ShopBuy : MonoBehaviour
{
	public GameObject TellLabel;

	public GameObject parent;

	public GameObject BtnChest;

	public GameObject BtnCross;

	public GameObject BtnAnger;

	public GameObject BtnVIP;

	public GameObject BtnBuyWeapon;

	public GameObject BtnBuyArmor;

	public GameObject BtnBuyDef;

	public GameObject BtnBuySpirit;

	public GameObject BtnAddNum;

	public GameObject BtnMinusNum;

	public GameObject BtnBuyItems;

	public UIButton BtnLeft;

	public UIButton BtnRight;

	public UISlider slider;

	public UISprite ItemIcon;

	public UISprite ItemBg;

	public UILabel ItemNameLabel;

	public UILabel ItemNum;

	public UILabel AboutItem;

	public UILabel CostNum;

	public GameObject BuyPanel;

	/// <summary>
	/// Per-unit price of the consumable being shown. The quantity handlers use it to rebuild
	/// CostNum as quantity times price.
	/// </summary>
	private int NowPerPrice;

	/// <summary>
	/// Hold flags set by the UIEventListener press callbacks and read in FixedUpdate. The press
	/// handlers leave them unchanged while the VIP item is shown.
	/// </summary>
	private bool MinPressed;

	private bool AddPressed;

	/// <summary>
	/// Seconds the add button has been held. FixedUpdate adds to it while AddPressed is set and
	/// zeroes it once the button is released.
	/// </summary>
	private float AddPressedTime;

	private float MinPressedTime;

	/// <summary>
	/// Unit prices in diamonds, since BuyItemsClick compares the cost derived from them with
	/// DataManager.diamondNum.
	/// </summary>
	private int AngerPerPrice = 10;

	private int CrossPerPrice = 20;

	private int VIPPerPrice = 100;

	private int ChestPerPrice = 5;

	private void Start()
	{
		// Each referenced button GameObject must carry a UIButton, or GetComponent returns null
		// and the subscription throws.
		EventDelegate.Add(this.BtnChest.GetComponent<UIButton>().onClick, delegate
		{
			this.BuyChestClick();
		});
		EventDelegate.Add(this.BtnCross.GetComponent<UIButton>().onClick, delegate
		{
			this.BuyCrossClick();
		});
		EventDelegate.Add(this.BtnAnger.GetComponent<UIButton>().onClick, delegate
		{
			this.BuyAngerClick();
		});
		EventDelegate.Add(this.BtnVIP.GetComponent<UIButton>().onClick, delegate
		{
			this.BuyVIPClick();
		});
		EventDelegate.Add(this.BtnAddNum.GetComponent<UIButton>().onClick, delegate
		{
			this.AddNumClick();
		});
		EventDelegate.Add(this.BtnBuyItems.GetComponent<UIButton>().onClick, delegate
		{
			this.BuyItemsClick();
		});
		EventDelegate.Add(this.BtnBuyWeapon.GetComponent<UIButton>().onClick, delegate
		{
			this.BtnBuyWeaponClick();
		});
		EventDelegate.Add(this.BtnBuyArmor.GetComponent<UIButton>().onClick, delegate
		{
			this.BtnBuyArmorClick();
		});
		EventDelegate.Add(this.BtnBuyDef.GetComponent<UIButton>().onClick, delegate
		{
			this.BtnBuyDefClick();
		});
		EventDelegate.Add(this.BtnBuySpirit.GetComponent<UIButton>().onClick, delegate
		{
			this.BtnBuySpiritClick();
		});
		EventDelegate.Add(this.BtnLeft.onClick, delegate
		{
			this.BtnLeftClick();
		});
		EventDelegate.Add(this.BtnRight.onClick, delegate
		{
			this.BtnRightClick();
		});
		// The add and minus buttons get both a click handler, for a single step, and a press
		// listener, for hold-to-repeat. AddComponent comes first so that UIEventListener.Get finds
		// the listener it attaches to.
		this.BtnAddNum.AddComponent<UIEventListener>();
		UIEventListener.Get(this.BtnAddNum).onPress = delegate(GameObject go, bool state)
		{
			this.AddNumPress(go, state);
		};
		EventDelegate.Add(this.BtnMinusNum.GetComponent<UIButton>().onClick, delegate
		{
			this.MinusNumClick();
		});
		this.BtnMinusNum.AddComponent<UIEventListener>();
		UIEventListener.Get(this.BtnMinusNum).onPress = delegate(GameObject go, bool state)
		{
			this.MinNumPress(go, state);
		};
	}

	private void BtnRightClick()
	{
		// Steps of 0.125 split the slider into eight moves. For example, 0.9 + 0.125 = 1.025 is
		// clamped back to 1.
		this.slider.value += 0.125f;
		if (this.slider.value > 1f)
		{
			this.slider.value = 1f;
		}
	}

	private void BtnLeftClick()
	{
		this.slider.value -= 0.125f;
		if (this.slider.value < 0f)
		{
			this.slider.value = 0f;
		}
	}

	private void BuyItemsClick()
	{
		// Both labels are parsed back into numbers. Every show method writes numeric text into
		// them, so they parse once an item has been shown.
		int num = int.Parse(this.CostNum.text);
		int num2 = int.Parse(this.ItemNum.text);
		// The branch is chosen by the sprite name that the last show method assigned to ItemIcon.
		if (this.ItemIcon.spriteName == "VIP卡")
		{
			DataManager.GetDiamond();
			// An owned VIP blocks a second purchase and shows a notice instead.
			if (DataManager.GetVIP())
			{
				this.CreateNotice("您已经拥有VIP卡了");
			}
			else if (DataManager.diamondNum >= num && !DataManager.GetVIP())
			{
				DataManager.SetVIP(true);
				DataManager.AddDiamond(-num);
				// A successful purchase sets the flag, deducts the diamonds and closes the panel
				// through BookCtr.
				this.BuyPanel.GetComponent<BookCtr>().BackOnClick();
			}
			else
			{
				// Too few diamonds for VIP always triggers the same Android pay call, regardless
				// of the shortfall.
				DataManager.PlayAndroidMethod("Pay", "PAY_CODE_B");
			}
		}
		else if (this.ItemIcon.spriteName == "怒气药水")
		{
			DataManager.GetDiamond();
			DataManager.GetAngerNum();
			if (DataManager.diamondNum >= num)
			{
				DataManager.AddAngerNum(num2);
				DataManager.AddDiamond(-num);
				this.BuyPanel.GetComponent<BookCtr>().BackOnClick();
			}
			else
			{
				// The shortfall picks the pay code. For example, a cost of 60 with 15 diamonds
				// gives 45, which is 50 or less, so PAY_CODE_A. A shortfall of 80 gives
				// PAY_CODE_B, and 101 or more gives PAY_CODE_C.
				int num3 = num - DataManager.diamondNum;
				if (num3 <= 50)
				{
					DataManager.PlayAndroidMethod("Pay", "PAY_CODE_A");
				}
				else if (num3 > 50 && num3 <= 100)
				{
					DataManager.PlayAndroidMethod("Pay", "PAY_CODE_B");
				}
				else
				{
					DataManager.PlayAndroidMethod("Pay", "PAY_CODE_C");
				}
			}
		}
		else if (this.ItemIcon.spriteName == "十字架")
		{
			DataManager.GetDiamond();
			DataManager.GetReLiveNum();
			if (DataManager.diamondNum >= num)
			{
				DataManager.AddReLiveNum(num2);
				DataManager.AddDiamond(-num);
				this.BuyPanel.GetComponent<BookCtr>().BackOnClick();
			}
			else
			{
				int num4 = num - DataManager.diamondNum;
				if (num4 <= 50)
				{
					DataManager.PlayAndroidMethod("Pay", "PAY_CODE_A");
				}
				else if (num4 > 50 && num4 <= 100)
				{
					DataManager.PlayAndroidMethod("Pay", "PAY_CODE_B");
				}
				else
				{
					DataManager.PlayAndroidMethod("Pay", "PAY_CODE_C");
				}
			}
		}
		else if (this.ItemIcon.spriteName == "宝箱")
		{
			DataManager.GetDiamond();
			DataManager.GetChestNum();
			if (DataManager.diamondNum >= num)
			{
				DataManager.AddChestNum(num2);
				DataManager.AddDiamond(-num);
				this.BuyPanel.GetComponent<BookCtr>().BackOnClick();
			}
			else
			{
				int num5 = num - DataManager.diamondNum;
				if (num5 <= 50)
				{
					DataManager.PlayAndroidMethod("Pay", "PAY_CODE_A");
				}
				else if (num5 > 50 && num5 <= 100)
				{
					DataManager.PlayAndroidMethod("Pay", "PAY_CODE_B");
				}
				else
				{
					DataManager.PlayAndroidMethod("Pay", "PAY_CODE_C");
				}
			}
		}
		else if (this.ItemIcon.spriteName == "eq15")
		{
			// Equipment is not paid for here. The tagged EquipToggle handles it, and if no object
			// carries the tag the click does nothing.
			if (null != GameObject.FindGameObjectWithTag("EquipToggle"))
			{
				GameObject.FindGameObjectWithTag("EquipToggle").GetComponent<EquipToggle>().BuyWeaponClick();
			}
		}
		else if (this.ItemIcon.spriteName == "eq25")
		{
			if (null != GameObject.FindGameObjectWithTag("EquipToggle"))
			{
				GameObject.FindGameObjectWithTag("EquipToggle").GetComponent<EquipToggle>().BuyArmorClick();
			}
		}
		else if (this.ItemIcon.spriteName == "eq35")
		{
			if (null != GameObject.FindGameObjectWithTag("EquipToggle"))
			{
				GameObject.FindGameObjectWithTag("EquipToggle").GetComponent<EquipToggle>().BuyShielClick();
			}
		}
		else if (this.ItemIcon.spriteName == "eq45")
		{
			if (null != GameObject.FindGameObjectWithTag("EquipToggle"))
			{
				GameObject.FindGameObjectWithTag("EquipToggle").GetComponent<EquipToggle>().BuySpiritClick();
			}
		}
	}

	private void MinNumPress(GameObject go, bool state)
	{
		// While the VIP item is shown the press state is ignored, so holding cannot start a
		// repeat.
		if (this.ItemIcon.spriteName != "VIP卡")
		{
			this.MinPressed = state;
		}
	}

	private void AddNumPress(GameObject go, bool state)
	{
		if (this.ItemIcon.spriteName != "VIP卡")
		{
			this.AddPressed = state;
		}
	}

	private void MinusNumClick()
	{
		if (this.ItemIcon.spriteName != "VIP卡")
		{
			int count = int.Parse(this.ItemNum.text);
			// Quantity never drops below 1. At 1 the click leaves both labels unchanged.
			if (count - 1 >= 1)
			{
				count--;
				this.ItemNum.text = count.ToString();
				this.CostNum.text = (count * this.NowPerPrice).ToString();
			}
		}
	}

	private void AddNumClick()
	{
		if (this.ItemIcon.spriteName != "VIP卡")
		{
			int count = int.Parse(this.ItemNum.text);
			// Quantity is capped at 99. For example, with a unit price of 10, going from 3 to 4
			// writes a cost of 40.
			if (count + 1 <= 99)
			{
				count++;
				this.ItemNum.text = count.ToString();
				this.CostNum.text = (count * this.NowPerPrice).ToString();
			}
		}
	}

	private void BuyVIPClick()
	{
		// VIP is sold singly, so both quantity buttons are hidden and the quantity is fixed at 1.
		this.BtnAddNum.SetActive(false);
		this.BtnMinusNum.SetActive(false);
		this.ItemIcon.spriteName = "VIP卡";
        this.ItemNameLabel.text = "VIP卡";
		this.ItemBg.spriteName = "紫底";
		this.ItemIcon.width = 112;
		this.ItemIcon.height = 90;
		this.ItemNum.text = "1";
        this.AboutItem.text = "购买VIP卡后，会有长期返利收益哟~";
		// Setting NowPerPrice here lets later quantity changes compute cost at this item's price.
		this.NowPerPrice = this.VIPPerPrice;
		this.CostNum.text = this.VIPPerPrice.ToString();
		this.BuyPanel.GetComponent<BookCtr>().showBook();
	}

	private void BuyAngerClick()
	{
		// Consumables reactivate the quantity buttons and restart at quantity 1 with cost equal to
		// the unit price.
		this.BtnAddNum.SetActive(true);
		this.BtnMinusNum.SetActive(true);
		this.ItemIcon.spriteName = "怒气药水";
		this.ItemNameLabel.text = "怒气药水";
		this.ItemBg.spriteName = "紫底";
		this.ItemIcon.width = 90;
		this.ItemIcon.height = 90;
		this.ItemNum.text = "1";
		this.AboutItem.text = "怒气水能在战斗中使用，一瞬间补满怒气释放奥义哟~";
		this.NowPerPrice = this.AngerPerPrice;
		this.CostNum.text = this.AngerPerPrice.ToString();
		this.BuyPanel.GetComponent<BookCtr>().showBook();
	}

	private void BuyCrossClick()
	{
		this.BtnAddNum.SetActive(true);
		this.BtnMinusNum.SetActive(true);
        this.ItemIcon.spriteName = "十字架";
		this.ItemNameLabel.text = "十字架";
		this.ItemBg.spriteName = "紫底";
		this.ItemIcon.width = 90;
		this.ItemIcon.height = 100;
		this.ItemNum.text = "1";
		this.AboutItem.text = "十字架能使你原地满状态复活，什么哥都不用信了哟~";
		this.NowPerPrice = this.CrossPerPrice;
		this.CostNum.text = this.CrossPerPrice.ToString();
		this.BuyPanel.GetComponent<BookCtr>().showBook();
	}

	private void BuyChestClick()
	{
		this.BtnAddNum.SetActive(true);
		this.BtnMinusNum.SetActive(true);
		this.ItemIcon.spriteName = "宝箱";
		this.ItemNameLabel.text = "宝箱";
		this.ItemBg.spriteName = "紫底";
		this.ItemIcon.width = 104;
		this.ItemIcon.height = 96;
		this.ItemNum.text = "1";
		this.AboutItem.text = "宝箱能开出各种道具，我才不告诉你能开出紫，橙装备！";
		this.NowPerPrice = this.ChestPerPrice;
		this.CostNum.text = this.ChestPerPrice.ToString();
		this.BuyPanel.GetComponent<BookCtr>().showBook();
	}
	
	private void BtnBuySpiritClick()
	{
		// The equipment previews hide the quantity buttons and write the cost straight into
		// CostNum. BuyItemsClick then hands the purchase to EquipToggle.
		this.BtnAddNum.SetActive(false);
		this.BtnMinusNum.SetActive(false);
		this.ItemIcon.spriteName = "eq45";
		this.ItemNameLabel.text = "光精灵";
		this.ItemBg.spriteName = "橙底";
		this.ItemIcon.width = 110;
		this.ItemIcon.height = 110;
		this.ItemNum.text = "1";
		this.AboutItem.text = "与你签订契约的最强精灵,赐予你圣剑并用强大的守护之力守护着你!                     减伤+16%";
		this.CostNum.text = "299";
		this.BuyPanel.GetComponent<BookCtr>().showBook();
	}
	private void BtnBuyDefClick()
	{
		this.BtnAddNum.SetActive(false);
		this.BtnMinusNum.SetActive(false);
		this.ItemIcon.spriteName = "eq35";
		this.ItemNameLabel.text = "圣盾";
		this.ItemBg.spriteName = "橙底";
		this.ItemIcon.width = 110;
		this.ItemIcon.height = 110;
		this.ItemNum.text = "1";
		this.AboutItem.text = "由六翼大天使们集体所创造,绝对防御一切攻击!                                            护盾+1440";
		this.CostNum.text = "299";
		this.BuyPanel.GetComponent<BookCtr>().showBook();
	}
	private void BtnBuyArmorClick()
	{
		this.BtnAddNum.SetActive(false);
		this.BtnMinusNum.SetActive(false);
		this.ItemIcon.spriteName = "eq25";
		this.ItemNameLabel.text = "圣铠";
		this.ItemBg.spriteName = "橙底";
		this.ItemIcon.width = 110;
		this.ItemIcon.height = 110;
		this.ItemNum.text = "1";
		this.AboutItem.text = "大天神亲手用光羽制作的圣凯,象征天神权威,整件铠甲圣气凌人!                           生命+3400";
		this.CostNum.text = "299";
		this.BuyPanel.GetComponent<BookCtr>().showBook();
	}
	private void BtnBuyWeaponClick()
	{
		this.BtnAddNum.SetActive(false);
		this.BtnMinusNum.SetActive(false);
		this.ItemIcon.spriteName = "eq15";
		this.ItemNameLabel.text = "圣剑";
		this.ItemBg.spriteName = "橙底";
		this.ItemIcon.width = 110;
		this.ItemIcon.height = 110;
		this.ItemNum.text = "1";
		this.AboutItem.text = "湖中仙所赐予亚瑟王的圣剑,使出誓约胜利之剑,一定会取得胜利!                 攻击+204";
		this.CostNum.text = "299";
		this.BuyPanel.GetComponent<BookCtr>().showBook();
	}

	private void Update()
	{
	}

	/// <summary>
	/// Hold-to-repeat runs on the fixed timestep, so its rate depends on Time.fixedDeltaTime rather
	/// than on the frame rate.
	/// </summary>
	private void FixedUpdate()
	{
		if (this.AddPressed)
		{
			this.AddPressedTime += Time.fixedDeltaTime;
			// After more than one second held, the quantity steps once per fixed update. With a
			// fixedDeltaTime of 0.02, that is 50 steps per second until it reaches 99.
			if (this.AddPressedTime > 1f)
			{
				int count = int.Parse(this.ItemNum.text);
				if (count + 1 <= 99)
				{
					count++;
					this.ItemNum.text = count.ToString();
					this.CostNum.text = (count * this.NowPerPrice).ToString();
				}
			}
		}
		else
		{
			// Releasing the button resets the timer, so each new hold waits a full second before
			// repeating.
			this.AddPressedTime = 0f;
		}
		if (this.MinPressed)
		{
			this.MinPressedTime += Time.fixedDeltaTime;
			if (this.MinPressedTime > 1f)
			{
				int count = int.Parse(this.ItemNum.text);
				if (count - 1 >= 1)
				{
					count--;
					this.ItemNum.text = count.ToString();
					this.CostNum.text = (count * this.NowPerPrice).ToString();
				}
			}
		}
		else
		{
			this.MinPressedTime = 0f;
		}
	}

	private void CreateNotice(string notice)
	{
		// Loads the TellLabel prefab, sets its text and a depth of 100 on its UILabel, then
		// instantiates it as a child of parent through NGUITools.AddChild.
		GameObject original = Resources.Load("Prefabs/TellLabel") as GameObject;
		original.GetComponent<UILabel>().text = notice;
		original.GetComponent<UILabel>().depth = 100;
		NGUITools.AddChild(this.parent, original);
	}
}
