/*
 * Runs the equipment screen: it shows each of the four equipment slots (weapon, armor, shield,
 * spirit), sells pieces, buys top-tier pieces for diamonds, and runs the strengthen roll. A toggle
 * per slot picks the active slot, and each slot has a table whose EquipCtr holds that slot's
 * equip_list. DataManager.CheckedEquip[slot] picks the viewed entry in that list. SetStrengthInfo
 * copies the selected piece's strengthen level and quality tier into the nowSelect* fields.
 * sliderChange, SetNeedEquipNum, StrengthNowClick and DeleteUsedEquip read those fields, so
 * SetStrengthInfo has to run first after the selection changes. Gold, diamonds and hero stats live
 * in static DataManager members that this class reads, changes and writes back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class EquipToggle : MonoBehaviour {
    /// <summary>
    /// Only one of these two receives ChangeEquip after a sale, chosen by the "playersex"
    /// PlayerPrefs value: 1, the default, picks this one.
    /// </summary>
    public HeroChangeEquip boyChange;
    public HeroChangeEquip girlChange;
    /// <summary>
    /// Turned on for each strengthen roll; its StrengthEquipAnimCtr.StrengthResult is set to 1 on
    /// success and 0 on failure.
    /// </summary>
    public GameObject StrengthLight;
    public UILabel EquipName;
    public UILabel AboutEquip;
    /// <summary>
    /// One object per star, in order; SetStar and SetEquipInfo show indices 0 through the quality
    /// tier.
    /// </summary>
    public GameObject[] star;
    public GameObject[] StrengthStar;
    public UILabel EquipAttributeLab;
    public UILabel HeroLife;
    public UILabel HeroAtk;
    public UILabel HeroDefLife;
    public UILabel HeroDef;
    public UILabel SucessChance;
    /// <summary>
    /// Slider from 0 to 1 that adds extra success chance and scales the diamond cost in
    /// sliderChange.
    /// </summary>
    public UISlider StrengthSlide;
    public UILabel NeedDiamond;
    public UILabel NeedEquipNum;
    public UILabel HasEquipNum;
    /// <summary>
    /// Percentage points the slider can add: 100 minus the base chance for the current strengthen
    /// level, and 0 at max level.
    /// </summary>
    private int CanApproveChance;    // 剩下没有强化成功的概率
    /// <summary>
    /// Zero-based index into the per-level tables, that is SLV - 1, so SLV 1 reads entry 0; set to
    /// 11 when the piece is at max level.
    /// </summary>
    private int nowSelectEquipSLV;  // 当前选中的装备的强化等级
    /// <summary>
    /// Despite the comment, this holds the quality tier (EquipLevel, 0 to 5), which picks among the
    /// new/white/green/blue/purple/orange tables.
    /// </summary>
    private int nowSelectEquipLevel;    // 当前选中的装备类型 
    /// <summary>
    /// Written by SetNeedEquipNum; StrengthNowClick uses it both to check materials and as the
    /// count DeleteUsedEquip removes.
    /// </summary>
    private int nowNeedEquipNum;    // 当前需要的强化装备的数量
    /// <summary>
    /// Slot number 1 to 4, equal to the toggle index plus one; DeleteUsedEquip matches material
    /// entries by this value.
    /// </summary>
    private int nowSelectEquipType; // 当前装备的类型
    #region 强化面板
    public GameObject StrengthPanel;
    public GameObject BtnSale;
    public GameObject SaleBlack;
    public GameObject SaleSprite;
    public GameObject BtnSaleYes;
    public GameObject BtnCancleSale;
    public GameObject BtnCancle;
    public GameObject BtnStrength;
    public GameObject BtnStrengthNow;
    public GameObject AboutSprite;
    public UIButton AboutBtnYes;
    public UILabel ConfirmLabel;
    public UILabel AboutLabel; 
    #endregion


    /// <summary>
    /// These four buttons fit the public Buy*Click handlers below, which Awake does not register,
    /// so they are wired elsewhere.
    /// </summary>
    public UIButton BuyWeapon;
    public UIButton BuyArmor;
    public UIButton BuyShiel;
    public UIButton BuySpirit;
    /// <summary>
    /// Indexed like the toggles; ButtonClick calls CreateEquip on the entry for the clicked slot.
    /// </summary>
    public EquipCtr[] equipTest;
    /// <summary>
    /// Toggle i, table i and DataManager.CheckedEquip[i] all refer to the same slot, and that order
    /// (weapon, armor, shield, spirit) is assumed throughout.
    /// </summary>
    public UIToggle[] equipToggle;
    public Transform[] equipTable;


    public Transform StrengthPanelTop;
    /// <summary>
    /// The EquipCtr of the slot being worked on; Awake, ButtonClick, SetStrengthInfo and
    /// StrengthNowClick all reassign it, and SetNeedEquipNum and DeleteUsedEquip read it.
    /// </summary>
    private EquipCtr eqCtr;
  
    /// <summary>
    /// ButtonClick resets this slider to 0 on every slot change.
    /// </summary>
    public UISlider EquipSlider;
    /// <summary>
    /// Shows the sale value, always NeedGold for the viewed piece divided by 5 with integer
    /// division.
    /// </summary>
    public UILabel EquipPrice;
    private string clickname;
    

    #region equipData
    /// <summary>
    /// Lookup object for names, attributes, costs and chances; every method here reads through this
    /// one instance.
    /// </summary>
    private EquipData equipData = new EquipData();
    #endregion

    #region proficiency
    private static Dictionary<string, int> eo;
    #endregion

    /// <summary>
    /// Registers the button and slider handlers, then fills the first screen from PlayerPrefs
    /// before any slot has been clicked.
    /// </summary>
    void Awake()
    {
        EventDelegate.Add(StrengthSlide.onChange, sliderChange);
        EventDelegate.Add(BtnSale.GetComponent<UIButton>().onClick, SaleClick);
        EventDelegate.Add(BtnStrength.GetComponent<UIButton>().onClick, StrengthClick);
        EventDelegate.Add(BtnCancle.GetComponent<UIButton>().onClick, CancleClick);
        EventDelegate.Add(BtnStrengthNow.GetComponent<UIButton>().onClick, StrengthNowClick);
        EventDelegate.Add(AboutBtnYes.GetComponent<UIButton>().onClick, AboutBtnYesClick);
        EventDelegate.Add(BtnSaleYes.GetComponent<UIButton>().onClick, BtnSaleYesClick);
        EventDelegate.Add(BtnCancleSale.GetComponent<UIButton>().onClick, BtnSaleCancle);
        // Reads the first slot's saved tier and strengthen level from PlayerPrefs, under the keys
        // its EquipCtr names, with defaults "0" and "1". GetEquipName returns an array whose [0]
        // is the name and [1] is the description text used in SetEquipInfo. A saved value that is
        // not an integer makes int.Parse throw.
        EquipName.text = equipData.GetEquipName(1,int.Parse(PlayerPrefs.GetString(equipTable[0].GetComponent<EquipCtr>().ToggleLevel,"0")))[0]+" +"+PlayerPrefs.GetString(equipTable[0].GetComponent<EquipCtr>().ToggleStrengthLevel,"1"); 
        SetStar(int.Parse(PlayerPrefs.GetString(equipTable[0].GetComponent<EquipCtr>().ToggleLevel,"0")));
        // For the toggle that starts on, this records eqCtr and the slot number; every toggle also
        // gets its icons and click listener.
        for (int i = 0; i < equipToggle.Length; i++)
        {
            if (equipToggle[i].value)
            {
                eqCtr = equipTable[i].GetComponent<EquipCtr>();
                nowSelectEquipType = i+1;
            }
            string IconLevel = PlayerPrefs.GetString(equipTable[i].GetComponent<EquipCtr>().ToggleLevel,"0");
            // The frame sprite comes from the tier; for example, saved tier "3" gives the blue
            // frame name from GetIconName.
            equipToggle[i].transform.FindChild("Background").GetComponent<UISprite>().spriteName = GetIconName(IconLevel);
            equipToggle[i].transform.GetComponent<UIButton>().normalSprite = GetIconName(IconLevel);
            // Icon sprite names are "eq", then slot number, then tier; slot 1 at tier 3 gives
            // "eq13".
            equipToggle[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "eq" + (i+1) + IconLevel;
            equipToggle[i].gameObject.AddComponent<UIEventListener>();
            // Assigning onClick, rather than adding to it, leaves ButtonClick as the only click
            // handler on the listener.
            UIEventListener.Get(equipToggle[i].gameObject).onClick = ButtonClick;
        }


        // This GetAttribute overload takes PlayerPrefs key names; SetEquipInfo uses another
        // overload that takes tier and strengthen level.
        HeroAtk.text = equipData.GetAttribute(1, "WeaponLevel","WeaponStrengthLevel").ToString();
        HeroLife.text = equipData.GetAttribute(2, "ArmorLevel", "ArmorStrengthLevel").ToString();
        HeroDefLife.text = equipData.GetAttribute(3, "ShielLevel", "ShielStrengthLevel").ToString();
        // The spirit stat is a percentage, so a "%" is appended here and in SetEquipInfo.
        HeroDef.text = equipData.GetAttribute(4, "SpiritLevel","SpiritStrengthLevel").ToString() + "%";
        // Hides the other slot tables after a short delay rather than at once.
        StartCoroutine(NotShow());
    }
    /// <summary>
    /// Tables other than the first stay active for 0.03 seconds and are then turned off. Unity runs
    /// the start-up callbacks of components on those tables before they are hidden.
    /// </summary>
    IEnumerator NotShow()
    {
        yield return new WaitForSeconds(0.03f);
        for (int i = 0; i < equipTable.Length; i++)
        {
            if(i!=0)
                equipTable[i].gameObject.SetActive(false);
        }
    }
	// Use this for initialization
	void Start () {
        // Runs after every Awake, so the first table's list and CheckedEquip[0] must be ready by
        // now; the label shows NeedGold / 5, for example 1000 gold gives "200".
        EquipPrice.text = (equipData.NeedGold(equipTable[0].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[0]].EquipLevel, equipTable[0].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[0]].SLV) / 5).ToString();
	}
    /// <summary>
    /// Buys a tier-5 weapon. The price comes from PlayerPrefs, default 299 diamonds.
    /// </summary>
    public void BuyWeaponClick()
    {
        int price = PlayerPrefs.GetInt("OrangeWeaponPrice", 299);
        // Reloads DataManager.diamondNum so the comparison uses the current stored balance.
        DataManager.GetDiamond();
        if (DataManager.diamondNum >= price)
        {
            ShowAboutLabel("购买成功");
            DataManager.AddDiamond(-price);
            // Slot 1 is the weapon; tier 5 is the top tier, shown with the orange frame in
            // GetIconName.
            AddEquip(1, 5);
        }
        else
        {
            // With too few diamonds, nothing is deducted and the Android "Pay" method is called
            // instead.
            DataManager.PlayAndroidMethod("Pay", "YOUR_PAY_CODE");
        }
    }
    /// <summary>
    /// Same flow as BuyWeaponClick for slot 4, with its own PlayerPrefs price key.
    /// </summary>
    public void BuySpiritClick()
    {
        int price = PlayerPrefs.GetInt("OrangeSpiritPrice", 299);
        DataManager.GetDiamond();
        if (DataManager.diamondNum >= price)
        {
            ShowAboutLabel("购买成功");
            DataManager.AddDiamond(-price);
            AddEquip(4, 5);
        }
        else
        {
            DataManager.PlayAndroidMethod("Pay", "YOUR_PAY_CODE");
        }
    }
    /// <summary>
    /// Same flow as BuyWeaponClick for slot 3.
    /// </summary>
    public void BuyShielClick()
    {
        int price = PlayerPrefs.GetInt("OrangeShielPrice", 299);
        DataManager.GetDiamond();
        if (DataManager.diamondNum >= price)
        {
            ShowAboutLabel("购买成功");
            DataManager.AddDiamond(-price);
            AddEquip(3, 5);
        }
        else
        {
            DataManager.PlayAndroidMethod("Pay", "YOUR_PAY_CODE");
        }
    }
    /// <summary>
    /// Same flow as BuyWeaponClick for slot 2.
    /// </summary>
    public void BuyArmorClick()
    {
        int price = PlayerPrefs.GetInt("OrangeArmorPrice", 299);
        DataManager.GetDiamond();
        if (DataManager.diamondNum >= price)
        {
            ShowAboutLabel("购买成功");
            DataManager.AddDiamond(-price);
            AddEquip(2, 5);
        }
        else
        {
            DataManager.PlayAndroidMethod("Pay", "YOUR_PAY_CODE");
        }
    }
    /// <summary>
    /// EquipType is 1-based, so it indexes equipTable at EquipType - 1; values outside 1 to the
    /// table count throw.
    /// </summary>
    public void AddEquip(int EquipType, int EquipLevel)
    {
        equipTable[EquipType - 1].GetComponent<EquipCtr>().AddEquip(EquipType, EquipLevel);
        // Rebuilds that slot's displayed list so the new piece appears.
        equipTable[EquipType - 1].GetComponent<EquipCtr>().CreateEquip(EquipType);
        // Recounts materials for the slot in eqCtr, which may differ from the slot just added to.
        SetNeedEquipNum();
    }
    void AboutBtnYesClick()
    {
        iTweenEvent.GetEvent(AboutSprite, "AboutOut").Play();
    }
    /// <summary>
    /// Recomputes the success chance and diamond cost whenever the strengthen slider moves.
    /// </summary>
    void sliderChange()
    {
        // nowSelectEquipSLV + 1 equals the piece's SLV, so this checks that SLV is below
        // DataManager.MAX_EQUIP_STRENGTH_LEVEL. At max it is 11 + 1 = 12, so this branch runs only
        // if the max exceeds 12.
        if ((nowSelectEquipSLV + 1) < DataManager.MAX_EQUIP_STRENGTH_LEVEL)
        {
            // The slider raises the chance linearly from the base to 100. For a base of 60,
            // CanApproveChance is 40: a slider at 0.5 gives 20 + 60 = 80%, and at 1 it gives 100%.
            int NowStrengthChance = (int)(StrengthSlide.value * CanApproveChance) + (100 - CanApproveChance);
            SucessChance.text = NowStrengthChance + "%";
            SetNeedEquipNum();
            // The diamond cost is the tier's table entry for this strengthen level times the
            // slider value, truncated; an entry of 50 with the slider at 0.5 gives 25, and the
            // slider at 0 costs nothing. Tiers outside 0 to 5 leave the label unchanged.
            if (nowSelectEquipLevel == 0)
            {
                NeedDiamond.text = ((int)(equipData.new_equip_need_diamond[nowSelectEquipSLV] * StrengthSlide.value)).ToString();
            }
            else if (nowSelectEquipLevel == 1)
            {
                NeedDiamond.text = ((int)(equipData.white_equip_need_diamond[nowSelectEquipSLV] * StrengthSlide.value)).ToString();
            }
            else if (nowSelectEquipLevel == 2)
            {
                NeedDiamond.text = ((int)(equipData.green_equip_need_diamond[nowSelectEquipSLV] * StrengthSlide.value)).ToString();
            }
            else if (nowSelectEquipLevel == 3)
            {
                NeedDiamond.text = ((int)(equipData.blue_equip_need_diamond[nowSelectEquipSLV] * StrengthSlide.value)).ToString();
            }
            else if (nowSelectEquipLevel == 4)
            {
                NeedDiamond.text = ((int)(equipData.purple_equip_need_diamond[nowSelectEquipSLV] * StrengthSlide.value)).ToString();
            }
            else if (nowSelectEquipLevel == 5)
            {
                NeedDiamond.text = ((int)(equipData.orange_equip_need_diamond[nowSelectEquipSLV] * StrengthSlide.value)).ToString();
            }
        }
        else
        {
            // Shows the max-level text.
            SucessChance.text = "最高级";
        }
    }
    /// <summary>
    /// Resets the slider and the shown diamond cost. If setting the value fires onChange,
    /// sliderChange recomputes the label at the slider's 0 position.
    /// </summary>
    void CancleClick()
    {
        StrengthSlide.value = 0;
        NeedDiamond.text = "0";
    }
    /// <summary>
    /// Carries out one strengthen attempt on the viewed piece of the selected slot. It relies on
    /// the nowSelect* fields and nowNeedEquipNum from SetStrengthInfo, and on the NeedDiamond label
    /// from sliderChange.
    /// </summary>
    void StrengthNowClick()
    {
        // Blocks repeat presses until CanUseStrengthClick turns the collider back on 1.8 seconds
        // later.
        BtnStrengthNow.collider.enabled = false;
        StartCoroutine(CanUseStrengthClick());
        for (int i = 0; i < equipToggle.Length; i++)
        {
            // A slot with an empty equip_list is skipped entirely.
            if (equipToggle[i].value && equipTable[i].GetComponent<EquipCtr>().equip_list.Count > 0)
            {
                // Reloads both balances before any comparison or deduction.
                DataManager.GetGold();
                DataManager.GetDiamond();
                eqCtr = equipTable[i].GetComponent<EquipCtr>();
                if (eqCtr.equip_list[DataManager.CheckedEquip[i]].SLV < DataManager.MAX_EQUIP_STRENGTH_LEVEL)
                {
                    // Checks first that enough material pieces are in the list; if not, nothing is
                    // spent.
                    if (eqCtr.HasEnoughStrengthEquip(eqCtr.equip_list[DataManager.CheckedEquip[i]].EquipType, nowNeedEquipNum, nowSelectEquipLevel, nowSelectEquipSLV))
                    {
                        // The diamond cost is read back from the label, so the label must hold an
                        // integer, as written by sliderChange or CancleClick; other text makes
                        // int.Parse throw.
                        int NowNeedDiamond = int.Parse(NeedDiamond.text);
                        if (DataManager.diamondNum >= NowNeedDiamond)
                        {
                            // Same formula as sliderChange, so the roll uses the chance the player
                            // was shown.
                            int NowStrengthChance = (int)(StrengthSlide.value * CanApproveChance) + (100 - CanApproveChance);
                            // Random.Range with ints excludes the upper bound, so RandomNum is 0
                            // to 99.
                            int RandomNum = Random.Range(0, 100);
                            // The gold check comes after diamonds; both are only spent once all
                            // checks pass, so a failed check costs nothing.
                            if (DataManager.goldNum >= equipData.NeedGold(equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].EquipLevel, equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].SLV))
                            {
                                // Gold is NeedGold for the piece's tier and current SLV; diamonds
                                // are the slider-scaled amount.
                                DataManager.AddGold(-equipData.NeedGold(equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].EquipLevel, equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].SLV));
                                DataManager.AddDiamond(-NowNeedDiamond);
                                // DataManager.SetDate is called right after the deductions, before
                                // the roll is applied.
                                DataManager.SetDate();
                                // Success covers NowStrengthChance of the 100 possible values; at
                                // 70% it succeeds for RandomNum 30 to 99.
                                if (RandomNum >= 100 - NowStrengthChance)
                                {
                                    StrengthLight.SetActive(true);
                                    StrengthLight.GetComponent<StrengthEquipAnimCtr>().StrengthResult = 1;
                                    // SLV goes up on the list entry itself; the hero's now* copies
                                    // in DataManager are not updated here.
                                    equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].SLV += 1;
                                    // Materials are consumed on success and on failure alike.
                                    DeleteUsedEquip(nowNeedEquipNum, nowSelectEquipType, nowSelectEquipLevel);
                                    StartCoroutine(StrengthSucess());
                                }
                                else
                                {
                                    StrengthLight.SetActive(true);
                                    StrengthLight.GetComponent<StrengthEquipAnimCtr>().StrengthResult = 0;
                                    // On failure the piece keeps its SLV; only the materials and
                                    // currency are lost.
                                    DeleteUsedEquip(nowNeedEquipNum, nowSelectEquipType, nowSelectEquipLevel);
                                    StartCoroutine(StrengthFailed());
                                }
                            }
                            else
                            {
                                // Each refusal message ("not enough gold" here, then diamonds and
                                // materials) restarts the label's scale tween and turns it red.
                                AboutLabel.text = "金币不足";
                                AboutLabel.GetComponent<TweenScale>().ResetToBeginning();
                                AboutLabel.GetComponent<TweenScale>().PlayForward();
                                AboutLabel.color = Color.red;
                            }
                        }
                        else
                        {
                            AboutLabel.text = "钻石不足";
                            AboutLabel.GetComponent<TweenScale>().ResetToBeginning();
                            AboutLabel.GetComponent<TweenScale>().PlayForward();
                            AboutLabel.color = Color.red;
                        }
                    }
                    else
                    {
                        AboutLabel.text = "没有足够材料";
                        AboutLabel.GetComponent<TweenScale>().ResetToBeginning();
                        AboutLabel.GetComponent<TweenScale>().PlayForward();
                        AboutLabel.color = Color.red;
                    }
                    // The slider resets after any attempt on a piece below max level, even one
                    // refused for cost.
                    StrengthSlide.value = 0;
                }
                else
                {
                    // At max level no check runs and nothing is spent.
                    AboutLabel.text = "已经最高级";
                    AboutLabel.GetComponent<TweenScale>().ResetToBeginning();
                    AboutLabel.GetComponent<TweenScale>().PlayForward();
                    AboutLabel.color = Color.red;
                }
                // Rebuilds the slot's list so the new SLV and the removed materials show.
                equipTable[i].GetComponent<EquipCtr>().CreateEquip(equipTable[i].GetComponent<EquipCtr>().EQUIP_TYPE);
            }
            // Refreshes the strengthen panel from DataManager's current piece data; this runs on
            // each pass of the loop, for selected and unselected toggles.
            SetStrengthInfo();
        }
    }
    /// <summary>
    /// Turns the strengthen button back on after the 1.8-second lock set in StrengthNowClick.
    /// </summary>
    IEnumerator CanUseStrengthClick()
    {
        yield return new WaitForSeconds(1.8f);
        BtnStrengthNow.collider.enabled = true;
    }
    /// <summary>
    /// The result text waits 0.6 seconds, so it appears after the StrengthLight effect has started.
    /// </summary>
    IEnumerator StrengthFailed()
    {     
        yield return new WaitForSeconds(0.6f);
        AboutLabel.text = "强化失败";
        AboutLabel.GetComponent<TweenScale>().ResetToBeginning();
        AboutLabel.GetComponent<TweenScale>().PlayForward();
        AboutLabel.color = Color.red;
    }
    /// <summary>
    /// Same timing as StrengthFailed; the success text is shown in blue instead of red.
    /// </summary>
    IEnumerator StrengthSucess()
    {
        yield return new WaitForSeconds(0.6f);
        AboutLabel.text = "强化成功";
        AboutLabel.GetComponent<TweenScale>().ResetToBeginning();
        AboutLabel.GetComponent<TweenScale>().PlayForward();
        AboutLabel.color = new Color(0, 0.447058823f, 0.866666667f,1);
    }

    /// <summary>
    /// Slides in the info popup and sets its message; AboutBtnYesClick slides it out.
    /// </summary>
    void ShowAboutLabel(string information)
    {
        iTweenEvent.GetEvent(AboutSprite, "AboutIn").Play();
        ConfirmLabel.text = information;
    }


    /// <summary>
    /// Shows the dark backdrop and the sale confirmation popup; BtnSaleYesClick or BtnSaleCancle
    /// closes both.
    /// </summary>
    void ShowSaleSprite(int ID)
    {
        SaleBlack.SetActive(true);
        iTweenEvent.GetEvent(SaleSprite, "AboutIn").Play();
    }
    /// <summary>
    /// Refreshes the main info area for the selected slot from DataManager.nowWeapon, nowArmor,
    /// nowShiel or nowSpirit.
    /// </summary>
    public void SetEquipInfo()
    {
        for (int i = 0; i < equipToggle.Length; i++)
        {
            if (equipToggle[i].value)
            {
                // The four branches differ only in which piece they read, the stat label and the
                // DataManager stat they write.
                if (i == 0)
                {
                    EquipName.text = equipData.GetEquipName(i + 1, DataManager.nowWeapon.EquipLevel)[0]+" +"+DataManager.nowWeapon.SLV;
                    for (int j = 0; j < star.Length; j++)
                    {
                        // Stars 0 through EquipLevel are shown, so tier 0 shows one star and tier
                        // 3 shows four, as in SetStar.
                        if (j <= DataManager.nowWeapon.EquipLevel)
                        {
                            star[j].SetActive(true);
                        }
                        else
                        {
                            star[j].SetActive(false);
                        }
                    }
                    AboutEquip.text = equipData.GetEquipName(i + 1, DataManager.nowWeapon.EquipLevel)[1];
                    // The description label gets entry [1] of GetEquipName, and this line gets the
                    // piece's own attack bonus.
                    EquipAttributeLab.text = "攻击+" + equipData.GetEquipAttribute(i + 1, DataManager.nowWeapon.EquipLevel, DataManager.nowWeapon.SLV);                   
                    HeroAtk.text = equipData.GetAttribute(i+1, DataManager.nowWeapon.EquipLevel, DataManager.nowWeapon.SLV).ToString();
                    // Writes the hero's attack into DataManager, so other code reading hero_atk
                    // sees the new value.
                    DataManager.hero_atk = equipData.GetAttribute(i + 1, DataManager.nowWeapon.EquipLevel, DataManager.nowWeapon.SLV);
                    // Sale price for the list entry picked by CheckedEquip, which is not
                    // necessarily DataManager.nowWeapon.
                    EquipPrice.text = (equipData.NeedGold(equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].EquipLevel, equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].SLV) / 5).ToString();
                }
                else if (i == 1)
                {
                    EquipName.text = equipData.GetEquipName(i + 1, DataManager.nowArmor.EquipLevel)[0] + " +" + DataManager.nowArmor.SLV;
                    for (int j = 0; j < star.Length; j++)
                    {
                        if (j <= DataManager.nowArmor.EquipLevel)
                        {
                            star[j].SetActive(true);
                        }
                        else
                        {
                            star[j].SetActive(false);
                        }
                    }
                    AboutEquip.text = equipData.GetEquipName(i + 1, DataManager.nowArmor.EquipLevel)[1];
                    EquipAttributeLab.text = "血量+" + equipData.GetEquipAttribute(i + 1, DataManager.nowArmor.EquipLevel, DataManager.nowArmor.SLV);
                    HeroLife.text = equipData.GetAttribute(i + 1, DataManager.nowArmor.EquipLevel, DataManager.nowArmor.SLV).ToString();
                    // Hero health comes from the armor slot.
                    DataManager.hero_health = equipData.GetAttribute(i + 1, DataManager.nowArmor.EquipLevel, DataManager.nowArmor.SLV);
                    EquipPrice.text = (equipData.NeedGold(equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].EquipLevel, equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].SLV) / 5).ToString();
                }
                else if (i == 2)
                {
                    EquipName.text = equipData.GetEquipName(i + 1, DataManager.nowShiel.EquipLevel)[0] + " +" + DataManager.nowShiel.SLV;
                    for (int j = 0; j < star.Length; j++)
                    {
                        if (j <= DataManager.nowShiel.EquipLevel)
                        {
                            star[j].SetActive(true);
                        }
                        else
                        {
                            star[j].SetActive(false);
                        }
                    }
                    AboutEquip.text = equipData.GetEquipName(i + 1, DataManager.nowShiel.EquipLevel)[1];
                    EquipAttributeLab.text = "护盾+" + equipData.GetEquipAttribute(i + 1, DataManager.nowShiel.EquipLevel, DataManager.nowShiel.SLV);
                    HeroDefLife.text = equipData.GetAttribute(i + 1, DataManager.nowShiel.EquipLevel, DataManager.nowShiel.SLV).ToString();
                    // Shield health comes from the shield slot.
                    DataManager.hero_def_health = equipData.GetAttribute(i + 1, DataManager.nowShiel.EquipLevel, DataManager.nowShiel.SLV);
                    EquipPrice.text = (equipData.NeedGold(equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].EquipLevel, equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].SLV) / 5).ToString();
                }
                else if (i == 3)
                {
                    EquipName.text = equipData.GetEquipName(i + 1, DataManager.nowSpirit.EquipLevel)[0] + " +" + DataManager.nowSpirit.SLV;
                    for (int j = 0; j < star.Length; j++)
                    {
                        if (j <= DataManager.nowSpirit.EquipLevel)
                        {
                            star[j].SetActive(true);
                        }
                        else
                        {
                            star[j].SetActive(false);
                        }
                    }
                    AboutEquip.text = equipData.GetEquipName(i + 1, DataManager.nowSpirit.EquipLevel)[1];
                    // The spirit slot's value is a damage-reduction percentage, shown with "%" and
                    // stored as DataManager.hero_def.
                    EquipAttributeLab.text = "减伤+" + equipData.GetEquipAttribute(i + 1, DataManager.nowSpirit.EquipLevel, DataManager.nowSpirit.SLV) + "%";
                    HeroDef.text = equipData.GetAttribute(i + 1, DataManager.nowSpirit.EquipLevel, DataManager.nowSpirit.SLV).ToString()+"%";
                    DataManager.hero_def = equipData.GetAttribute(i + 1, DataManager.nowSpirit.EquipLevel, DataManager.nowSpirit.SLV);
                    EquipPrice.text = (equipData.NeedGold(equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].EquipLevel, equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].SLV) / 5).ToString();
                }
            }
        }
    }

    /// <summary>
    /// Maps a tier string to a frame sprite name: "0" and "1" share the white frame, and "2"
    /// through "5" give green, blue, purple and orange.
    /// </summary>
    string GetIconName(string IconLevel)
    {
        string str = string.Empty;
        if (IconLevel == "1" || IconLevel == "0")
        {
            str = "白底";
        }
        else if (IconLevel == "2")
        {
            str = "绿底";
        }
        else if (IconLevel == "3")
        {
            str = "蓝底";
        }
        else if (IconLevel == "4")
        {
            str = "紫底";
        }
        else if (IconLevel == "5")
        {
            str = "橙底";
        }
        // Any other string, including null, returns the empty string.
        return str;
    }
    /// <summary>
    /// Opens the strengthen panel, then fills it so that the nowSelect* fields are set before the
    /// slider or strengthen button is used.
    /// </summary>
    void StrengthClick()
    {
        StrengthPanel.GetComponent<BookCtr>().showBook();
        SetStrengthInfo();
    }
    /// <summary>
    /// Fills the strengthen panel for the selected slot and sets eqCtr, nowSelectEquipType,
    /// nowSelectEquipSLV, nowSelectEquipLevel and CanApproveChance, which the later strengthen
    /// steps depend on.
    /// </summary>
    public void SetStrengthInfo()
    {
        for (int i = 0; i < equipToggle.Length; i++)
        {
            if (equipToggle[i].value)
            {
                if (i == 0)
                {
                    // Each branch points eqCtr at this slot's table, so material counts and
                    // deletions use the right list.
                    eqCtr = equipTable[i].GetComponent<EquipCtr>();
                    StrengthPanelTop.FindChild("Equip").GetComponent<UISprite>().spriteName = GetIconName(DataManager.nowWeapon.EquipLevel.ToString());
                    StrengthPanelTop.FindChild("Equip").FindChild("Icon").GetComponent<UISprite>().spriteName = "eq" + (i + 1) + DataManager.nowWeapon.EquipLevel;
                    // The weapon-icon sprites are copied from the toggle's icon, so they match
                    // whatever Awake set on it.
                    StrengthPanelTop.FindChild("Equip").FindChild("WeaponIcon").GetComponent<UISprite>().spriteName = equipToggle[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName;
                    StrengthPanelTop.FindChild("NeedEquip").GetComponent<UISprite>().spriteName = GetIconName(DataManager.nowWeapon.EquipLevel.ToString());
                    StrengthPanelTop.FindChild("NeedEquip").FindChild("WeaponIcon").GetComponent<UISprite>().spriteName = equipToggle[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName;
                    StrengthPanelTop.FindChild("EquipNameBG").FindChild("EquipName").GetComponent<UILabel>().text = equipData.GetEquipName(i + 1, DataManager.nowWeapon.EquipLevel)[0] + "  +" + DataManager.nowWeapon.SLV;
                    StrengthPanelTop.FindChild("NowNum").GetComponent<UILabel>().text = "攻击";
                    StrengthPanelTop.FindChild("NowNum").FindChild("Num").GetComponent<UILabel>().text = equipData.GetEquipAttribute(i + 1, DataManager.nowWeapon.EquipLevel, DataManager.nowWeapon.SLV).ToString();
                    StrengthPanelTop.FindChild("NextNum").GetComponent<UILabel>().text = "攻击";
                    nowSelectEquipType = i + 1;
                    SetStrengthStar(DataManager.nowWeapon.EquipLevel);
                    // Below max level, the base chance comes from equip_strength_chance[SLV - 1],
                    // so SLV must be at least 1. For a base of 60, CanApproveChance is 40.
                    if (DataManager.nowWeapon.SLV < DataManager.MAX_EQUIP_STRENGTH_LEVEL)
                    {
                        SucessChance.text = equipData.equip_strength_chance[DataManager.nowWeapon.SLV-1]+"%";
                        CanApproveChance = 100 - equipData.equip_strength_chance[DataManager.nowWeapon.SLV-1];
                        // Stored as the zero-based table index that sliderChange and
                        // SetNeedEquipNum use.
                        nowSelectEquipSLV = DataManager.nowWeapon.SLV - 1;
                        nowSelectEquipLevel = DataManager.nowWeapon.EquipLevel;                        
                    }
                    else
                    {
                        CanApproveChance = 0;
                        // At max level the slider can add nothing (CanApproveChance 0) and the
                        // index is set to 11.
                        nowSelectEquipSLV = 11;
                        nowSelectEquipLevel = DataManager.nowWeapon.EquipLevel;
                        SucessChance.text = "最高级";
                    }
                    // A NeedGold result of -1 is shown as the fully-strengthened text instead of a
                    // cost.
                    if (equipData.NeedGold(DataManager.nowWeapon.EquipLevel, DataManager.nowWeapon.SLV) == -1)
                        StrengthPanelTop.FindChild("GoldIcon").FindChild("GoldNum").GetComponent<UILabel>().text = "已最强化";
                    else
                        StrengthPanelTop.FindChild("GoldIcon").FindChild("GoldNum").GetComponent<UILabel>().text = equipData.NeedGold(DataManager.nowWeapon.EquipLevel, DataManager.nowWeapon.SLV).ToString();
                    // GetNextLevelNum returning 100000 is shown as the max-level text; any other
                    // value is shown as the next attribute value.
                    if (equipData.GetNextLevelNum(i + 1, DataManager.nowWeapon.EquipLevel, DataManager.nowWeapon.SLV) != 100000)
                        StrengthPanelTop.FindChild("NextNum").FindChild("Num").GetComponent<UILabel>().text = equipData.GetNextLevelNum(i + 1, DataManager.nowWeapon.EquipLevel, DataManager.nowWeapon.SLV).ToString();
                    else
                        StrengthPanelTop.FindChild("NextNum").FindChild("Num").GetComponent<UILabel>().text = "已最高级";
                }
                else if (i == 1)
                {
                    eqCtr = equipTable[i].GetComponent<EquipCtr>();
                    StrengthPanelTop.FindChild("Equip").GetComponent<UISprite>().spriteName = GetIconName(DataManager.nowArmor.EquipLevel.ToString());
                    StrengthPanelTop.FindChild("Equip").FindChild("Icon").GetComponent<UISprite>().spriteName = "eq" + (i + 1) + DataManager.nowArmor.EquipLevel;
                    StrengthPanelTop.FindChild("NeedEquip").GetComponent<UISprite>().spriteName = GetIconName(DataManager.nowArmor.EquipLevel.ToString());
                    StrengthPanelTop.FindChild("Equip").FindChild("WeaponIcon").GetComponent<UISprite>().spriteName = equipToggle[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName;
                    StrengthPanelTop.FindChild("NeedEquip").FindChild("WeaponIcon").GetComponent<UISprite>().spriteName = equipToggle[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName;
                    StrengthPanelTop.FindChild("EquipNameBG").FindChild("EquipName").GetComponent<UILabel>().text = equipData.GetEquipName(i + 1, DataManager.nowArmor.EquipLevel)[0] + "  +" + DataManager.nowArmor.SLV;
                    StrengthPanelTop.FindChild("NowNum").GetComponent<UILabel>().text = "血量";
                    StrengthPanelTop.FindChild("NowNum").FindChild("Num").GetComponent<UILabel>().text = equipData.GetEquipAttribute(i + 1, DataManager.nowArmor.EquipLevel, DataManager.nowArmor.SLV).ToString();
                    StrengthPanelTop.FindChild("NextNum").GetComponent<UILabel>().text = "血量";
                    // The armor, shield and spirit branches follow the weapon branch, changing
                    // only the piece read and the stat name.
                    nowSelectEquipType = i + 1;
                    SetStrengthStar(DataManager.nowArmor.EquipLevel);
                    if (DataManager.nowArmor.SLV < DataManager.MAX_EQUIP_STRENGTH_LEVEL)
                    {
                        SucessChance.text = equipData.equip_strength_chance[DataManager.nowArmor.SLV-1] + "%";
                        CanApproveChance = 100 - equipData.equip_strength_chance[DataManager.nowArmor.SLV-1];
                        nowSelectEquipSLV = DataManager.nowArmor.SLV - 1;
                        nowSelectEquipLevel = DataManager.nowArmor.EquipLevel;
                    }
                    else
                    {
                        CanApproveChance = 0;
                        nowSelectEquipSLV = 11;
                        nowSelectEquipLevel = DataManager.nowArmor.EquipLevel;
                        SucessChance.text = "最高级";
                    }
                    if (equipData.NeedGold(DataManager.nowArmor.EquipLevel, DataManager.nowArmor.SLV) == -1)
                        StrengthPanelTop.FindChild("GoldIcon").FindChild("GoldNum").GetComponent<UILabel>().text = "已最强化";
                    else
                        StrengthPanelTop.FindChild("GoldIcon").FindChild("GoldNum").GetComponent<UILabel>().text = equipData.NeedGold(DataManager.nowArmor.EquipLevel, DataManager.nowArmor.SLV).ToString();
                    if (equipData.GetNextLevelNum(i + 1, DataManager.nowArmor.EquipLevel, DataManager.nowArmor.SLV) != 100000)
                        StrengthPanelTop.FindChild("NextNum").FindChild("Num").GetComponent<UILabel>().text = equipData.GetNextLevelNum(i + 1, DataManager.nowArmor.EquipLevel, DataManager.nowArmor.SLV).ToString();
                    else
                        StrengthPanelTop.FindChild("NextNum").FindChild("Num").GetComponent<UILabel>().text = "已最高级";

                }
                else if (i == 2)
                {
                    eqCtr = equipTable[i].GetComponent<EquipCtr>();
                    StrengthPanelTop.FindChild("Equip").GetComponent<UISprite>().spriteName = GetIconName(DataManager.nowShiel.EquipLevel.ToString());
                    StrengthPanelTop.FindChild("Equip").FindChild("Icon").GetComponent<UISprite>().spriteName = "eq" + (i + 1) + DataManager.nowShiel.EquipLevel;
                    StrengthPanelTop.FindChild("NeedEquip").GetComponent<UISprite>().spriteName = GetIconName(DataManager.nowShiel.EquipLevel.ToString());
                    StrengthPanelTop.FindChild("Equip").FindChild("WeaponIcon").GetComponent<UISprite>().spriteName = equipToggle[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName;
                    StrengthPanelTop.FindChild("NeedEquip").FindChild("WeaponIcon").GetComponent<UISprite>().spriteName = equipToggle[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName;
                    StrengthPanelTop.FindChild("EquipNameBG").FindChild("EquipName").GetComponent<UILabel>().text = equipData.GetEquipName(i + 1, DataManager.nowShiel.EquipLevel)[0] + "  +" + DataManager.nowShiel.SLV;
                    StrengthPanelTop.FindChild("NowNum").GetComponent<UILabel>().text = "护盾";
                    StrengthPanelTop.FindChild("NowNum").FindChild("Num").GetComponent<UILabel>().text = equipData.GetEquipAttribute(i + 1, DataManager.nowShiel.EquipLevel, DataManager.nowShiel.SLV).ToString();
                    StrengthPanelTop.FindChild("NextNum").GetComponent<UILabel>().text = "护盾";
                    nowSelectEquipType = i + 1;
                    SetStrengthStar(DataManager.nowShiel.EquipLevel);
                    if (DataManager.nowShiel.SLV < DataManager.MAX_EQUIP_STRENGTH_LEVEL)
                    {
                        SucessChance.text = equipData.equip_strength_chance[DataManager.nowShiel.SLV-1] + "%";
                        CanApproveChance = 100 - equipData.equip_strength_chance[DataManager.nowShiel.SLV-1];
                        nowSelectEquipSLV = DataManager.nowShiel.SLV - 1;
                        nowSelectEquipLevel = DataManager.nowShiel.EquipLevel;
                    }
                    else
                    {
                        CanApproveChance = 0;
                        nowSelectEquipSLV = 11;
                        nowSelectEquipLevel = DataManager.nowShiel.EquipLevel;
                        SucessChance.text = "最高级";
                    }
                    if (equipData.NeedGold(DataManager.nowShiel.EquipLevel, DataManager.nowShiel.SLV) == -1)
                        StrengthPanelTop.FindChild("GoldIcon").FindChild("GoldNum").GetComponent<UILabel>().text = "已最强化";
                    else
                        StrengthPanelTop.FindChild("GoldIcon").FindChild("GoldNum").GetComponent<UILabel>().text = equipData.NeedGold(DataManager.nowShiel.EquipLevel, DataManager.nowShiel.SLV).ToString();
                    if (equipData.GetNextLevelNum(i + 1, DataManager.nowShiel.EquipLevel, DataManager.nowShiel.SLV) != 100000)
                        StrengthPanelTop.FindChild("NextNum").FindChild("Num").GetComponent<UILabel>().text = equipData.GetNextLevelNum(i + 1, DataManager.nowShiel.EquipLevel, DataManager.nowShiel.SLV).ToString();
                    else
                        StrengthPanelTop.FindChild("NextNum").FindChild("Num").GetComponent<UILabel>().text = "已最高级";
                }
                else if (i == 3)
                {
                    eqCtr = equipTable[i].GetComponent<EquipCtr>();
                    StrengthPanelTop.FindChild("Equip").GetComponent<UISprite>().spriteName = GetIconName(DataManager.nowSpirit.EquipLevel.ToString());
                    StrengthPanelTop.FindChild("Equip").FindChild("Icon").GetComponent<UISprite>().spriteName = "eq" + (i + 1) + DataManager.nowSpirit.EquipLevel;
                    StrengthPanelTop.FindChild("NeedEquip").GetComponent<UISprite>().spriteName = GetIconName(DataManager.nowSpirit.EquipLevel.ToString());
                    StrengthPanelTop.FindChild("Equip").FindChild("WeaponIcon").GetComponent<UISprite>().spriteName = equipToggle[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName;
                    StrengthPanelTop.FindChild("NeedEquip").FindChild("WeaponIcon").GetComponent<UISprite>().spriteName = equipToggle[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName;
                    StrengthPanelTop.FindChild("EquipNameBG").FindChild("EquipName").GetComponent<UILabel>().text = equipData.GetEquipName(i+1, DataManager.nowSpirit.EquipLevel)[0] + "  +" + DataManager.nowSpirit.SLV;
                    StrengthPanelTop.FindChild("NowNum").GetComponent<UILabel>().text = "减伤";
                    StrengthPanelTop.FindChild("NowNum").FindChild("Num").GetComponent<UILabel>().text = equipData.GetEquipAttribute(i + 1, DataManager.nowSpirit.EquipLevel, DataManager.nowSpirit.SLV).ToString() + "%";
                    StrengthPanelTop.FindChild("NextNum").GetComponent<UILabel>().text = "减伤";
                    nowSelectEquipType = i + 1;
                    SetStrengthStar(DataManager.nowSpirit.EquipLevel);
                    if (DataManager.nowSpirit.SLV < DataManager.MAX_EQUIP_STRENGTH_LEVEL)
                    {
                        SucessChance.text = equipData.equip_strength_chance[DataManager.nowSpirit.SLV-1] + "%";
                        CanApproveChance = 100 - equipData.equip_strength_chance[DataManager.nowSpirit.SLV-1];
                        nowSelectEquipSLV = DataManager.nowSpirit.SLV - 1;
                        nowSelectEquipLevel = DataManager.nowSpirit.EquipLevel;
                    }
                    else
                    {
                        CanApproveChance = 0;
                        nowSelectEquipSLV = 11;
                        nowSelectEquipLevel = DataManager.nowSpirit.EquipLevel;
                        SucessChance.text = "最高级";
                    }
                    if (equipData.NeedGold(DataManager.nowSpirit.EquipLevel, DataManager.nowSpirit.SLV) == -1)
                        StrengthPanelTop.FindChild("GoldIcon").FindChild("GoldNum").GetComponent<UILabel>().text = "已最强化";
                    else
                        StrengthPanelTop.FindChild("GoldIcon").FindChild("GoldNum").GetComponent<UILabel>().text = equipData.NeedGold(DataManager.nowSpirit.EquipLevel, DataManager.nowSpirit.SLV).ToString();
                    // Only the spirit branch adds "%" to the next value, matching its percentage
                    // stat.
                    if (equipData.GetNextLevelNum(i + 1, DataManager.nowSpirit.EquipLevel, DataManager.nowSpirit.SLV) != 100000)
                        StrengthPanelTop.FindChild("NextNum").FindChild("Num").GetComponent<UILabel>().text = equipData.GetNextLevelNum(i + 1, DataManager.nowSpirit.EquipLevel, DataManager.nowSpirit.SLV).ToString()+"%";
                    else
                        StrengthPanelTop.FindChild("NextNum").FindChild("Num").GetComponent<UILabel>().text = "已最高级";
                }
                // Runs after the branch has set the nowSelect* fields and eqCtr that it reads.
                SetNeedEquipNum();
            }
        }
    }
    /// <summary>
    /// Sells the viewed piece of the selected slot for NeedGold / 5 gold, or first asks for
    /// confirmation on higher-value pieces.
    /// </summary>
    void SaleClick()
    {      
        for (int i = 0; i < equipToggle.Length; i++)
        {
            // A slot with only one piece cannot be sold, so the list always keeps at least one
            // entry.
            if (equipToggle[i].value && equipTable[i].GetComponent<EquipCtr>().equip_list.Count > 1)
            {
                // Tier 3 and up, or SLV 7 and up, opens the confirmation popup; BtnSaleYesClick
                // then does the sale.
                if (equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].EquipLevel >= 3 || equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].SLV >= 7)
                {
                    ShowSaleSprite(i);
                }
                else
                {
                    DataManager.GetGold();
                    // For example, a piece with NeedGold 1500 sells for 300 gold; integer division
                    // drops any remainder.
                    DataManager.AddGold(equipData.NeedGold(equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].EquipLevel, equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].SLV) / 5);
                    // Removes the piece at the CheckedEquip index; that index is not changed here.
                    equipTable[i].GetComponent<EquipCtr>().equip_list.RemoveAt(DataManager.CheckedEquip[i]);
                    // After removal, the last entry in the list is marked Equiped.
                    equipTable[i].GetComponent<EquipCtr>().equip_list[equipTable[i].GetComponent<EquipCtr>().equip_list.Count - 1].Equiped = true;
                    equipTable[i].GetComponent<EquipCtr>().CreateEquip(equipTable[i].GetComponent<EquipCtr>().EQUIP_TYPE);

                    // Picks which hero model refreshes its equipment: 1, the default, is the boy,
                    // and any other value the girl.
                    int playersex = PlayerPrefs.GetInt("playersex", 1);

                    if (playersex == 1)
                    {
                        boyChange.ChangeEquip();
                    }

                    else
                    {
                        girlChange.ChangeEquip();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Closes the sale confirmation without selling.
    /// </summary>
    void BtnSaleCancle()
    {
        SaleBlack.SetActive(false);
        iTweenEvent.GetEvent(SaleSprite, "AboutOut").Play();
    }
    /// <summary>
    /// Confirmed sale: repeats SaleClick's sale steps, without the tier and SLV check, then closes
    /// the popup.
    /// </summary>
    void BtnSaleYesClick()
    {
         for (int i = 0; i < equipToggle.Length; i++)
        {
             // The same more-than-one-piece rule as SaleClick applies.
             if (equipToggle[i].value && equipTable[i].GetComponent<EquipCtr>().equip_list.Count > 1)
             {
                 DataManager.GetGold();
                 DataManager.AddGold(equipData.NeedGold(equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].EquipLevel, equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].SLV) / 5);
                 equipTable[i].GetComponent<EquipCtr>().equip_list.RemoveAt(DataManager.CheckedEquip[i]);
                 equipTable[i].GetComponent<EquipCtr>().equip_list[equipTable[i].GetComponent<EquipCtr>().equip_list.Count - 1].Equiped = true;
                 equipTable[i].GetComponent<EquipCtr>().CreateEquip(equipTable[i].GetComponent<EquipCtr>().EQUIP_TYPE);

                 int playersex = PlayerPrefs.GetInt("playersex",1);

                 if (playersex == 1)
                 {
                     boyChange.ChangeEquip();
                 }

                 else
                 {
                     girlChange.ChangeEquip();
                 }
             }
        }
        // The popup closes even when no sale took place.
        SaleBlack.SetActive(false);
        iTweenEvent.GetEvent(SaleSprite, "AboutOut").Play();
    }
    /// <summary>
    /// Removes up to deleteNum unequipped entries from eqCtr's list whose type and tier match, so
    /// eqCtr must point at the strengthened slot.
    /// </summary>
    void DeleteUsedEquip(int deleteNum, int deleteType,int deleteLevel)
    {
        // Counts down as entries are removed; at 0, no more are taken.
        int NowDeleteNum = deleteNum;
        for (int i = 0; i < eqCtr.equip_list.Count; i++)
        {
            // The equipped piece is never removed as material.
            if (!eqCtr.equip_list[i].Equiped && eqCtr.equip_list[i].EquipType == deleteType && eqCtr.equip_list[i].EquipLevel == deleteLevel)
            {
                if (NowDeleteNum > 0)
                {
                    NowDeleteNum--;
                    eqCtr.equip_list.RemoveAt(i);
                    // RemoveAt shifts later entries down one place, so i is stepped back to check
                    // the entry that moved into this index.
                    i--;
                }
                else
                {
                    // The list is rebuilt and the loop stops only when a further match is found
                    // after the quota is met. Otherwise the loop just ends, and StrengthNowClick
                    // rebuilds the list itself.
                    eqCtr.CreateEquip(nowSelectEquipType);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Handles a click on a slot toggle, matched by GameObject name.
    /// </summary>
    void ButtonClick(GameObject go)
    {
        // Resets the other slider when switching slots.
        EquipSlider.value = 0;
        clickname = go.name;
        // Each case shows only the clicked slot's table, updates the sale price, points eqCtr at
        // that table, clears the message and rebuilds the list through the matching equipTest
        // entry.
        switch (clickname)
        {
            case "weapon":
                for (int i = 0; i < equipTable.Length; i++)
                {
                    if (i == 0)
                    {
                        equipTable[i].gameObject.SetActive(true);
                        EquipPrice.text = (equipData.NeedGold(equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].EquipLevel, equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].SLV) / 5).ToString();
                    }
                    else
                    {
                        equipTable[i].gameObject.SetActive(false);
                    }
                }
                // eqCtr follows the visible table, so later material counts use this slot.
                eqCtr = equipTable[0].GetComponent<EquipCtr>();
                AboutLabel.text = string.Empty;
                // equipTest is indexed like equipTable; the DataManager constant names the slot
                // type.
                equipTest[0].CreateEquip(DataManager.EQUIP_WEAPON);
                break;
            case "armor":
                for (int i = 0; i < equipTable.Length; i++)
                {
                    if (i == 1)
                    {
                        equipTable[i].gameObject.SetActive(true);
                        EquipPrice.text = (equipData.NeedGold(equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].EquipLevel, equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].SLV) / 5).ToString();
                    }
                    else
                    {
                        equipTable[i].gameObject.SetActive(false);
                    }
                }
                eqCtr = equipTable[1].GetComponent<EquipCtr>();
                AboutLabel.text = string.Empty;
                equipTest[1].CreateEquip(DataManager.EQUIP_ARMOR);
                break;
            case "shield":
                for (int i = 0; i < equipTable.Length; i++)
                {
                    if (i == 2)
                    {
                        equipTable[i].gameObject.SetActive(true);
                        EquipPrice.text = (equipData.NeedGold(equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].EquipLevel, equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].SLV) / 5).ToString();
                    }
                    else
                    {
                        equipTable[i].gameObject.SetActive(false);
                    }
                }
                eqCtr = equipTable[2].GetComponent<EquipCtr>();
                AboutLabel.text = string.Empty;
                equipTest[2].CreateEquip(DataManager.EQUIP_SHIELD);
                break;
            case "spirit":
                for (int i = 0; i < equipTable.Length; i++)
                {
                    if (i == 3)
                    {
                        equipTable[i].gameObject.SetActive(true);
                        EquipPrice.text = (equipData.NeedGold(equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].EquipLevel, equipTable[i].GetComponent<EquipCtr>().equip_list[DataManager.CheckedEquip[i]].SLV) / 5).ToString();
                    }
                    else
                    {
                        equipTable[i].gameObject.SetActive(false);
                    }
                }
                eqCtr = equipTable[3].GetComponent<EquipCtr>();
                equipTest[3].CreateEquip(DataManager.EQUIP_SPIRIT);
                AboutLabel.text = string.Empty;
                break;
            // Objects with other names change nothing.
            default:
                break;
        }
    }

	// Update is called once per frame
	void Update () {

	}
    /// <summary>
    /// Looks up how many material pieces the next strengthen needs and shows how many are held, in
    /// red if too few and blue otherwise.
    /// </summary>
    public void SetNeedEquipNum()
    {
        // Same check as sliderChange: SLV below the max level.
        if((nowSelectEquipSLV+1) < DataManager.MAX_EQUIP_STRENGTH_LEVEL)
        {
            // The quality tier picks the table and nowSelectEquipSLV picks the entry; tiers
            // outside 0 to 5 leave nowNeedEquipNum and both labels unchanged.
            if (nowSelectEquipLevel == 0)
            {
                // New-tier table; for example, if entry 0 is 2, a piece at SLV 1 needs 2 matching
                // pieces.
                nowNeedEquipNum = equipData.new_equip_strength_need_equip[nowSelectEquipSLV];
                NeedEquipNum.text = nowNeedEquipNum.ToString();
                // The held count comes from the EquipCtr in eqCtr, filtered by slot, tier and SLV
                // index.
                HasEquipNum.text = eqCtr.HasStrengthEquipNum(nowSelectEquipType, nowNeedEquipNum, nowSelectEquipLevel, nowSelectEquipSLV).ToString();
                // The same count is asked for again for the color check.
                if (eqCtr.HasStrengthEquipNum(nowSelectEquipType, nowNeedEquipNum, nowSelectEquipLevel, nowSelectEquipSLV) < nowNeedEquipNum)
                    HasEquipNum.color = Color.red;
                else
                    HasEquipNum.color = new Color(0, 0.45f, 1f);
            }
            else if (nowSelectEquipLevel == 1)
            {
                nowNeedEquipNum = equipData.white_equip_strength_need_equip[nowSelectEquipSLV];
                NeedEquipNum.text = nowNeedEquipNum.ToString();
                HasEquipNum.text = eqCtr.HasStrengthEquipNum(nowSelectEquipType, nowNeedEquipNum, nowSelectEquipLevel, nowSelectEquipSLV).ToString();
                if (eqCtr.HasStrengthEquipNum(nowSelectEquipType, nowNeedEquipNum, nowSelectEquipLevel, nowSelectEquipSLV) < nowNeedEquipNum)
                    HasEquipNum.color = Color.red;
                else
                    HasEquipNum.color = new Color(0, 0.45f, 1f);
            }
            else if (nowSelectEquipLevel == 2)
            {
                nowNeedEquipNum = equipData.green_equip_strength_need_equip[nowSelectEquipSLV];
                NeedEquipNum.text = nowNeedEquipNum.ToString();
                HasEquipNum.text = eqCtr.HasStrengthEquipNum(nowSelectEquipType, nowNeedEquipNum, nowSelectEquipLevel, nowSelectEquipSLV).ToString();
                if (eqCtr.HasStrengthEquipNum(nowSelectEquipType, nowNeedEquipNum, nowSelectEquipLevel, nowSelectEquipSLV) < nowNeedEquipNum)
                    HasEquipNum.color = Color.red;
                else
                    HasEquipNum.color = new Color(0, 0.45f, 1f);
            }
            else if (nowSelectEquipLevel == 3)
            {
                nowNeedEquipNum = equipData.blue_equip_strength_need_equip[nowSelectEquipSLV];
                NeedEquipNum.text = nowNeedEquipNum.ToString();
                HasEquipNum.text = eqCtr.HasStrengthEquipNum(nowSelectEquipType, nowNeedEquipNum, nowSelectEquipLevel, nowSelectEquipSLV).ToString();
                if (eqCtr.HasStrengthEquipNum(nowSelectEquipType, nowNeedEquipNum, nowSelectEquipLevel, nowSelectEquipSLV) < nowNeedEquipNum)
                    HasEquipNum.color = Color.red;
                else
                    HasEquipNum.color = new Color(0, 0.45f, 1f);
            }
            else if (nowSelectEquipLevel == 4)
            {
                nowNeedEquipNum = equipData.purple_equip_strength_need_equip[nowSelectEquipSLV];
                NeedEquipNum.text = nowNeedEquipNum.ToString();
                HasEquipNum.text = eqCtr.HasStrengthEquipNum(nowSelectEquipType, nowNeedEquipNum, nowSelectEquipLevel, nowSelectEquipSLV).ToString();
                if (eqCtr.HasStrengthEquipNum(nowSelectEquipType, nowNeedEquipNum, nowSelectEquipLevel, nowSelectEquipSLV) < nowNeedEquipNum)
                    HasEquipNum.color = Color.red;
                else
                    HasEquipNum.color = new Color(0, 0.45f, 1f);
            }
            else if (nowSelectEquipLevel == 5)
            {
                nowNeedEquipNum = equipData.orange_equip_strength_need_equip[nowSelectEquipSLV];
                NeedEquipNum.text = nowNeedEquipNum.ToString();
                HasEquipNum.text = eqCtr.HasStrengthEquipNum(nowSelectEquipType, nowNeedEquipNum, nowSelectEquipLevel, nowSelectEquipSLV).ToString();
                if (eqCtr.HasStrengthEquipNum(nowSelectEquipType, nowNeedEquipNum, nowSelectEquipLevel, nowSelectEquipSLV) < nowNeedEquipNum)
                    HasEquipNum.color = Color.red;
                else
                    HasEquipNum.color = new Color(0, 0.45f, 1f);
            }
        }
        else
        {
            // At max level the needed count shows "MAX" and the held count is blanked.
            NeedEquipNum.text = "MAX";
            HasEquipNum.text = " ";
        }
    }
    /// <summary>
    /// Shows stars 0 through EquipLevel; tier 2 shows stars 0, 1 and 2 and hides the rest.
    /// </summary>
    void SetStar(int EquipLevel)
    {
        for (int i = 0; i < star.Length; i++)
        {
            // A negative tier hides every star, and a tier at or beyond the array length shows
            // them all.
            if (i <= EquipLevel)
            {
                star[i].SetActive(true);
            }
            else
            {
                star[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same rule as SetStar, for the star row on the strengthen panel.
    /// </summary>
    void SetStrengthStar(int EquipLevel)
    {
        for (int i = 0; i < StrengthStar.Length; i++)
        {
            if(i<=EquipLevel)
            {
                StrengthStar[i].SetActive(true);
            }
            else
            {
                StrengthStar[i].SetActive(false);
            }
        }
    }
}
