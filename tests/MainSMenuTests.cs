/*
 * Plays the main scene through the host. Each test builds a fresh run with Open, whose callback
 * writes the save before the game starts, then presses buttons with Do. It checks the result in
 * three places: the save through the Saves readers, the scene's look, and the calls recorded on
 * the Android bridge. Pays narrows those calls to payment requests, which tells a purchase that
 * went through (diamonds spent, no request) from one that fell short (one request, save
 * unchanged). FollowGuide and GuideItem walk the main tutorial's eleven steps, pairing each bubble
 * text with the button it waits for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Saves;

// The main scene's shop, chests, daily login, gift, tutorial, fight button and old main screen, played through the host.
public class MainSMenuTests
{
    /// <summary>A new run: the title (which opens the Android bridge), then the main scene.</summary>
    static Host Open(int seed, Action prefs)
    {
        // BianQiang is static on DataManager, so it is set back here; otherwise a value left by an
        // earlier test in the same process would carry into this run.
        DataManager.BianQiang = false;
        Host host = new Host(seed);
        // The callback runs after the host exists but before Start, so what it saves is already
        // there when the title and MainS first read it.
        prefs();
        host.Start();
        Engine.LoadScene("MainS");
        host.Frames(2);
        return host;
    }

    /// <summary>
    /// Each recorded bridge call is an array whose first element names the method; only the Pay
    /// requests are kept, in the order they were made.
    /// </summary>
    static List<string[]> Pays() { return AndroidJavaObject.calls.Where(c => c[0] == "Pay").ToList(); }

    [Fact]
    public void TheShopSellsEachGoodForItsPriceAndAsksToPayWhenShort()
    {
        // A known base of 500 diamonds, one potion, one cross and two chests, so every purchase
        // below can be traced from it.
        Host host = Open(1, () => { SaveDiamonds(500); SavePotions(1); SaveCrosses(1); SaveChests(2); });
        Do(host, "click WeekToggle", "wait 0.5", "click BuyAnger", "wait 0.3");
        Assert.Contains("BuyPanel/Top/ItemNameLabel: \"怒气药水\"", host.Look());
        // The quantity starts at one, so two presses make three potions; 30 diamonds prices a
        // potion at 10, taking potions from 1 to 4 and diamonds from 500 to 470.
        Do(host, "click BtnAddNum", "click BtnAddNum");
        Assert.Contains("BuyPanel/Buttom/CostNum: \"30\"", host.Look());
        Do(host, "click BtnBuyItems", "wait 0.3");
        Assert.DoesNotContain("BuyPanel/Top", host.Look());
        Assert.Equal(4, SavedPotions());
        Assert.Equal(470, SavedDiamonds());

        // One press makes two crosses (1 + 2 = 3), for 40 diamonds, so 20 each.
        Do(host, "click BuyCross", "wait 0.3", "click BtnAddNum", "click BtnBuyItems", "wait 0.3");
        Assert.Equal(3, SavedCrosses());
        // Four presses and one minus leave four chests; 2 + 4 = 6, for 20 diamonds.
        Do(host, "click BuyChest", "wait 0.3", "click BtnAddNum", "click BtnAddNum", "click BtnAddNum", "click BtnAddNum", "click BtnMinusNum");
        Assert.Contains("BuyPanel/Body/ItemNum: \"4\"", host.Look());
        Do(host, "click BtnBuyItems", "wait 0.3");
        Assert.Equal(6, SavedChests());
        Do(host, "click BuyVIP", "wait 0.3");
        Assert.DoesNotContain("BtnAddNum", host.Look());
        Do(host, "click BtnBuyItems", "wait 0.3");
        Assert.Equal("True", PlayerPrefs.GetString("IsVIP", ""));
        Do(host, "click BuyWeapon", "wait 0.3", "click BtnBuyItems", "wait 0.5");
        Assert.Contains("ConfirmLabel: \"购买成功\"", host.Look());
        // The bought weapon is saved at level 5 and not worn.
        Assert.Contains(SavedList("WeaopnList"), e => e.EquipLevel == 5 && !e.Equiped);
        // Potions 30, crosses 40, chests 20, VIP 100 and weapon 299 leave 11 of the 500.
        Assert.Equal(500 - 30 - 40 - 20 - 100 - 299, SavedDiamonds());

        // A second VIP card is refused with a message and costs nothing.
        Do(host, "click BtnCloseBuy", "wait 0.3", "click BuyVIP", "wait 0.3", "click BtnBuyItems");
        Assert.Contains("TellLabel(Clone): \"您已经拥有VIP卡了\"", host.Look());
        Assert.Equal(11, SavedDiamonds());

        // Five diamonds, written with their check value, are fewer than the 20 one cross costs.
        SaveDiamonds(5);
        Do(host, "click BtnCloseBuy", "wait 0.3", "click BuyCross", "wait 0.3", "click BtnBuyItems");
        // Falling short sends exactly one pay request and leaves crosses and diamonds as they
        // were.
        Assert.Equal(new[] { "Pay", "PAY_CODE_A" }, Pays().Single());
        Assert.Equal(3, SavedCrosses());
        Assert.Equal(5, SavedDiamonds());
    }

    [Fact]
    public void ChestsOpenOneOrTenWithTheirRewardsShownAndSaved()
    {
        Host host = Open(1, () => { SaveChests(1); SaveDiamonds(50); SaveGold(500); });
        Do(host, "click BtnChest");
        Assert.Contains("ChestPanel/ChestNum: \"1\"", host.Look());
        Do(host, "click OpenOneChest", "wait 0.6");
        // At 0.6 seconds the chest's trail is showing; the rewards appear 0.4 seconds later.
        Assert.Contains("ChestPanel/Chest/Trail0: sprite 拖尾", host.Look());
        Do(host, "wait 0.4");
        string look = host.Look("ChestPanel");
        // With seed 1 the single chest gives the level-1 weapon eq11 in one slot, saved to the
        // weapon list and counted once in TotalChest.
        Assert.Contains("Slot0/Bg: sprite 白底", look);
        Assert.Contains("Slot0/Item: sprite eq11", look);
        Assert.DoesNotContain("Slot1/", look);
        Assert.Contains("ChestNum: \"0\"", look);
        Assert.Contains(SavedList("WeaopnList"), e => e.EquipLevel == 1);
        Assert.Equal(2, Host.Find("WeaponTable").transform.childCount);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalChest", 0));

        Do(host, "click GetChestItem");
        Assert.DoesNotContain("Slot0/", host.Look("ChestPanel"));
        // With no chests left this press buys ten instead: the 50 diamonds become 10 chests at 5
        // each, the shop's unit price.
        Do(host, "click OpenTenChest");
        Assert.Equal(10, SavedChests());
        Assert.Equal(0, SavedDiamonds());

        // Snapshot taken before opening, so what the slots show can be added to it.
        int[] before = { SavedGold(), SavedDiamonds(), SavedPotions(), SavedCrosses() };
        int items = SavedList("WeaopnList").Count + SavedList("ArmorList").Count + SavedList("ShielList").Count + SavedList("SpiritList").Count;
        Do(host, "click OpenTenChest", "wait 3");
        look = host.Look("ChestPanel");
        int[] shown = new int[4];
        int equipment = 0;
        // Gold and diamond slots add the number on their label, a potion or a cross counts one,
        // and any other slot must be equipment, whose sprite starts with eq.
        for (int i = 0; i < 10; i++)
        {
            string item = Host.Find("Slot" + i + "/Item").GetComponent<UISprite>().spriteName;
            string num = Host.Find("Slot" + i + "/Num").GetComponent<UILabel>().text;
            if (item == "金币图标") shown[0] += int.Parse(num);
            else if (item == "水晶图标") shown[1] += int.Parse(num);
            else if (item == "怒气药水") shown[2]++;
            else if (item == "十字架") shown[3]++;
            else { Assert.StartsWith("eq", item); equipment++; }
        }
        // Each saved count must equal its count before plus what the slots showed, pairing gold,
        // diamonds, potions and crosses by position.
        Assert.Equal(before.Zip(shown, (a, b) => a + b), new[] { SavedGold(), SavedDiamonds(), SavedPotions(), SavedCrosses() });
        Assert.Equal(items + equipment, SavedList("WeaopnList").Count + SavedList("ArmorList").Count + SavedList("ShielList").Count + SavedList("SpiritList").Count);
        Assert.Equal(0, SavedChests());
        // TotalChest keeps adding: 1 from the single chest plus 10.
        Assert.Equal(11, PlayerPrefs.GetInt("TotalChest", 0));
        Assert.DoesNotContain("Trail", look);
        Do(host, "click GetChestItem", "click ChestBack");
        Assert.DoesNotContain("ChestPanel", host.Look());
    }

    [Fact]
    public void ADayAfterTheLastClaimTheBookShowsTheStreakAndAClaimPaysTwiceTheDay()
    {
        Host host = Open(1, () =>
        {
            PlayerPrefs.SetString("completeGuide", "True");
            PlayerPrefs.SetString("lastLogin", DateTime.Today.AddSeconds(-1).ToString()); // yesterday, though less than a day ago
            // A streak of two: day 2 shows as claimed and day 3 is the one on offer.
            PlayerPrefs.SetInt("loginTimes", 2);
            SaveDiamonds(10);
        });
        Do(host, "wait 0.8");
        string look = host.Look("LoginBook");
        Assert.Contains("Day2: on", look);
        Assert.Contains("Day3: off", look);
        // Claiming day 3 pays 6 diamonds (10 → 16), raises the streak to 3 and stamps today as the
        // last claim.
        Do(host, "click BtnGet");
        Assert.Contains("Day3: on", host.Look("LoginBook"));
        Assert.Equal(16, SavedDiamonds());
        Assert.Equal(3, PlayerPrefs.GetInt("loginTimes", 0));
        Assert.Equal(DateTime.Now.Date, DateTime.Parse(PlayerPrefs.GetString("lastLogin", "")).Date);
        // The book closes by itself within 1.3 seconds and the gift book follows a second later.
        Do(host, "wait 1.3");
        Assert.DoesNotContain("LoginBook/Body", host.Look());
        Do(host, "wait 1");
        Assert.Contains("GiftBook/Top/ItemName", host.Look());

        // A second visit on the same day opens no book and pays nothing more.
        Engine.LoadScene("MainS");
        host.Frames(2);
        Do(host, "wait 1");
        Assert.DoesNotContain("LoginBook/Body", host.Look());
        Assert.Equal(16, SavedDiamonds());
    }

    [Theory]
    [InlineData(1, "圣铠")]
    [InlineData(2, "金币礼包")]
    public void TheGiftBookSellsThePackItOffersFor150Diamonds(int seed, string pack)
    {
        // 200 diamonds cover one pack at 150 but not a second.
        Host host = Open(seed, () => { SaveDiamonds(200); SaveGold(500); });
        Do(host, "click BtnGift", "wait 0.3");
        // The seed decides the pack offered: seed 1 the armor, seed 2 the gold pack.
        Assert.Contains("GiftBook/Top/ItemName: \"" + pack + "\"", host.Look());
        Do(host, "click BtnCancle", "wait 0.3");
        Assert.DoesNotContain("GiftBook/Top", host.Look());

        Do(host, "click BtnGift", "wait 0.3", "click BtnBuy", "wait 0.3");
        Assert.DoesNotContain("GiftBook/Top", host.Look());
        // A purchase takes 150 diamonds (200 → 50) and gives either a level-5 armor, not worn, or
        // 60000 gold on top of the 500.
        Assert.Equal(50, SavedDiamonds());
        if (seed == 1) Assert.Contains(SavedList("ArmorList"), e => e.EquipLevel == 5 && !e.Equiped);
        else Assert.Equal(60500, SavedGold());

        // With 50 left the second purchase becomes a single pay request and the save is unchanged.
        Do(host, "click BtnGift", "wait 0.3", "click BtnBuy", "wait 0.3");
        Assert.Equal(new[] { "Pay", "<PAYCODE_GIFT>" }, Pays().Single());
        Assert.DoesNotContain("GiftBook/Top", host.Look());
        Assert.Equal(50, SavedDiamonds());
        Do(host, "click HeroToggle", "wait 0.5", "click armor", "wait 0.3");
        // Only the armor pack adds a row to the armor table; the list then holds the worn level-0
        // armor and the new level-5 one.
        Assert.Equal(seed == 1, host.Look().Contains("ArmorTable/110(Clone)/Icon: sprite eq25"));
        Assert.Equal(seed == 1 ? new[] { "0 True", "5 False" } : new[] { "0 True" }, SavedList("ArmorList").Select(e => e.EquipLevel + " " + e.Equiped));
    }

    /// <summary>
    /// Bubble texts of the main tutorial's eleven steps in order; FollowGuide expects step i to
    /// show entry i.
    /// </summary>
    static readonly string[] GuideTexts =
    {
        "点击宝箱，看看宝箱里能开出什么宝贝吧", "点这里开启一个宝箱", "恭喜你，获得了一把骑兵剑，来领取你的宝贝吧", "你已经拥有了这把武器，去你的装备库中穿上吧",
        "这是你的装备库，进来看一看吧", "来换上你的武器", "你已经装备好了，来强化你的装备吧", "点这里强化你的装备", "恭喜你，你已经学会了强化",
        "关闭装备库吧", "再次开始你的冒险之旅吧",
    };

    // The item the guide points at in the weapon table: the first one not worn, else the worn one.
    static string GuideItem()
    {
        Transform table = Host.Find("WeaponTable").transform;
        // Called at the moment of the click, so it sees the table after the chest's weapon was
        // added.
        foreach (Transform t in table) if (t.name != "0(Clone)") return "WeaponTable/" + t.name;
        return "WeaponTable/0(Clone)";
    }

    /// <summary>
    /// Walks the tutorial from step first to the end: each step waits 1.8 seconds, checks that
    /// step's bubble and that completeGuide is still unset, then clicks its target. The clicks
    /// array runs parallel to GuideTexts, and its null entry is the weapon to wear, picked at run
    /// time by GuideItem.
    /// </summary>
    static void FollowGuide(Host host, int first)
    {
        string[] clicks = { "BtnChest", "OpenOneChest", "GetChestItem", "ChestBack", "HeroToggle", null, "BtnStrength", "BtnStrengthNow", "StrengthPanel/BtnBack", "BtnClose", "BtnFight" };
        for (int i = first; i < clicks.Length; i++)
        {
            Do(host, "wait 1.8");
            Assert.Contains("QipaoLabel: \"" + GuideTexts[i] + "\"", host.Look("MainGuide"));
            Assert.Equal("False", PlayerPrefs.GetString("completeGuide", "False"));
            Do(host, "click " + (clicks[i] ?? GuideItem()));
        }
    }

    [Fact]
    public void TheMainTutorialPointsAtFightThenWalksThroughChestEquipmentAndStrengthen()
    {
        Host host = Open(1, () => { });
        Do(host, "wait 1.2");
        Assert.Contains("QipaoLabel: \"开始你的冒险之旅吧\"", host.Look("MainGuide"));
        // Without startGuide only the closing step appears: the sprite sits 0.2 above BtnFight and
        // the frame on it.
        Assert.Equal(Host.Find("BtnFight").transform.position + new Vector3(0, 0.2f), Host.Find("GuideSprite").transform.position);
        Assert.Equal(Host.Find("BtnFight").transform.position, Host.Find("RemindFrame").transform.position);

        // startGuide as the battle tutorial leaves it, plus a chest to open and 5000 gold for the
        // strengthen step.
        host = Open(1, () => { PlayerPrefs.SetString("startGuide", "True"); SaveChests(1); SaveGold(5000); });
        FollowGuide(host, 0);
        // The last step clears startGuide and sets completeGuide; strengthening raised WeaponLevel
        // to 1, and the final BtnFight click reaches world1 a second later.
        Assert.Equal("True", PlayerPrefs.GetString("completeGuide", ""));
        Assert.Equal("False", PlayerPrefs.GetString("startGuide", ""));
        Assert.DoesNotContain("GuideSprite", host.Look());
        Assert.Equal("1", PlayerPrefs.GetString("WeaponLevel", ""));
        Do(host, "wait 1");
        Assert.Equal("world1", host.Scene);

        // Without a chest the tutorial's first bubble is step 4's, the equipment library, and it
        // runs from there to the end.
        host = Open(1, () => PlayerPrefs.SetString("startGuide", "True"));
        FollowGuide(host, 4);
        Assert.Equal("True", PlayerPrefs.GetString("completeGuide", ""));
    }

    [Fact]
    public void FightLoadsTheTutorialFightWithTheLevelDataOrTheWorldMap()
    {
        // MaxLevel 2 with the guide unfinished still leads to the tutorial fight, carrying level
        // 1's data.
        Host host = Open(1, () => PlayerPrefs.SetInt("MaxLevel", 2));
        Do(host, "click BtnFight", "wait 0.2");
        Assert.Contains("WhiteSprite: sprite 白色", host.Look());
        Do(host, "wait 0.6");
        Assert.Equal("GuideZhandou", host.Scene);
        Assert.Equal(1, DataManager.LevelName);
        LitJson.JsonData level = LitJson.JsonMapper.ToObject(DataManager.LevelData);
        Assert.Equal("map2", level["background"].ToString());
        Assert.Equal(3, level["monster"].Count);
        Assert.Equal("Wood-Yellow", level["monster"][1]["name"].ToString());
        Assert.Equal("1100", level["monster"][2]["health"].ToString());
        // The first two analytics calls report level-0 as started and then finished.
        Assert.Equal(new[] { "StartLevel:level-0", "FinishLevel:level-0" }, Umeng.GA.Calls.Take(2));

        // With the guide done the same button opens the world map.
        host = Open(1, () => PlayerPrefs.SetString("completeGuide", "True"));
        Do(host, "click BtnFight", "wait 0.8");
        Assert.Equal("world1", host.Scene);
    }

    [Fact]
    public void TheOldMainScreenOpensAndClosesItsPanelsAndFightsWithTheHeroUnderTheCheckPoint()
    {
        Host host = Open(1, () => { });
        foreach (string panel in new[] { "Lucky", "Sign" })
        {
            Assert.DoesNotContain(panel + "Panel", host.Look());
            Do(host, "click Btn" + panel);
            Assert.Contains(panel + "Panel/Title", host.Look());
            Do(host, "click Btn" + panel + "Back");
            Assert.DoesNotContain(panel + "Panel", host.Look());
        }
        // The login panel is open on arrival and closes from its own back button.
        Assert.Contains("LoginPanel/Title", host.Look());
        Do(host, "click BtnLoginBack");
        Assert.DoesNotContain("LoginPanel", host.Look());

        Do(host, "click BtnOldFight");
        Assert.Equal("nan", PlayerPrefs.GetString("herotype", ""));
        Assert.Equal("world1", host.Scene);
    }
}
