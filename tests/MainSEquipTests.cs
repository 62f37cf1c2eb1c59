using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Saves;

// The main scene's hero, tab bar and equipment panel, played through the host.
public class MainSEquipTests
{
    /// <summary>
    /// Indexed by equipment type minus one: 1 weapon, 2 armor, 3 shield, 4 spirit. These strings
    /// are PlayerPrefs keys and must match the game's own keys exactly, spelling included.
    /// </summary>
    static readonly string[] Lists = { "WeaopnList", "ArmorList", "ShielList", "SpiritList" };
    static readonly string[] Keys = { "Weapon", "Armor", "Shiel", "Spirit" };

    static Host NewHost(int seed = 1)
    {
        // BianQiang is static and outlives a test; one test sets it to true. Resetting it here
        // makes each test start on the home screen.
        DataManager.BianQiang = false;
        return new Host(seed);
    }

    static void Open(Host host)
    {
        Engine.LoadScene("MainS");
        // Two frames let the scene start up before anything is looked at or clicked.
        host.Frames(2);
    }

    /// <summary>Saves a slot as EquipCtr does (its LitJson list and the worn item's keys); the first item is worn.</summary>
    static void SaveSlot(int type, params (int quality, int slv)[] items)
    {
        // Only the first item is marked worn, so every saved list has exactly one worn entry.
        List<EquipInfo> list = items.Select((e, i) => new EquipInfo { EquipType = type, EquipLevel = e.quality, SLV = e.slv, Equiped = i == 0 }).ToList();
        PlayerPrefs.SetString(Lists[type - 1], "{\"equip_list\":" + LitJson.JsonMapper.ToJson(list) + "}");
        // These two keys hold the worn item's quality and strength level. They are kept in step
        // with the list, and the equip test checks that the game does the same.
        PlayerPrefs.SetString(Keys[type - 1] + "Level", items[0].quality.ToString());
        PlayerPrefs.SetString(Keys[type - 1] + "StrengthLevel", items[0].slv.ToString());
    }

    static float Y(string name) { return Host.Find(name).transform.localPosition.y; }

    [Theory]
    [InlineData(1, "Boy", "Girl", "nan/green/精灵之风男身体")]
    [InlineData(2, "Girl", "Boy", "nv/green/精灵之风女身体")]
    public void TheHeroWearsTheSavedEquipmentAndReactsToTaps(int sex, string hero, string other, string body)
    {
        Host host = NewHost();
        PlayerPrefs.SetInt("playersex", sex);
        // Slot 3 is left unsaved, so the hero wears the default shield.
        SaveSlot(1, (3, 1), (1, 1));
        SaveSlot(2, (2, 1));
        SaveSlot(4, (3, 2));
        Open(host);
        string look = host.Look();
        Assert.Contains(hero + "/weapon: sprite Weapon/common/圣骑锤", look);
        Assert.Contains(hero + "/body: sprite Weapon/" + body, look);
        Assert.Contains(hero + "/def: sprite Weapon/common/盾", look);
        Assert.DoesNotContain("/" + other, look);
        Assert.Contains("BackGround/BlueSpirit", look);
        Assert.DoesNotContain("NewSpirit", look);

        // a pointer that rests on the hero, then on the spirit, without a press sets nothing off
        Camera cam = Host.Find(hero).GetComponent<MainSceneHeroClick>().cam;
        Input.mousePosition = cam.WorldToScreenPoint(Host.Find(hero).transform.position);
        host.Execute("wait 0.2");
        Assert.DoesNotContain("sucess", host.Look(hero));
        Input.mousePosition = cam.WorldToScreenPoint(Host.Find("BlueSpirit").transform.position);
        host.Execute("wait 0.2");
        Assert.Equal(new Vector3(90, 90, 1), Host.Find("BlueSpirit").transform.localScale);

        host.Execute("click " + hero);
        Assert.Contains(hero + ": playing sucess", host.Look(hero));
        host.Execute("wait 3.1");
        host.Execute("click " + hero);
        Assert.Contains(hero + ": playing idle", host.Look(hero));

        Transform spirit = Host.Find("BlueSpirit").transform;
        host.Execute("click BlueSpirit");
        host.Execute("wait 0.6");
        // The first tap flips the spirit (negative x) and doubles its size. The second tap brings
        // it back, with z scale now 0 rather than 1.
        Assert.Equal(new Vector3(-180, 180, 1), spirit.localScale);
        Assert.Equal(new Vector3(150, -60, 0), spirit.localPosition);
        host.Execute("click BlueSpirit");
        host.Execute("wait 0.6");
        Assert.Equal(new Vector3(90, 90, 0), spirit.localScale);
        Assert.Equal(new Vector3(60, -180, 0), spirit.localPosition);

        SaveSlot(1, (5, 1)); // the best weapon shows its golden light
        Open(host);
        Assert.Contains(hero + "/WeaponLight2: sprite Weapon/common/圣剑金光", host.Look());
    }

    [Fact]
    public void EachTabOpensItsPanelAndClosesIt()
    {
        Host host = NewHost();
        Open(host);
        // Each entry holds the tab, its panel sprite and what closes it. The hero tab closes by
        // being tapped again; the others by BtnClose.
        foreach (string[] tab in new[] { new[] { "HeroToggle", "EquipSprite", "HeroToggle" }, new[] { "WeekToggle", "ShopSprite", "BtnClose" }, new[] { "SetToggle", "SetSprite", "BtnClose" } })
        {
            host.Execute("click " + tab[0]);
            host.Execute("wait 1.2"); // the close button flies in
            // A shown panel sits at y 0; a closed one drops to -1054.
            Assert.Equal(0, Y(tab[1]), 1);
            Assert.Contains(tab[0] + ": on", host.Look());
            Assert.DoesNotContain("BtnVIP", host.Look());
            host.Execute("click " + tab[2]);
            host.Execute("wait 0.5");
            Assert.Equal(-1054, Y(tab[1]), 1);
            Assert.Contains("HomeToggle: on", host.Look());
            Assert.Contains("BtnGift", host.Look());
        }
        // The achievements tab is not open yet: it only shows a notice, and the selection falls
        // back to home.
        host.Execute("click AchToggle");
        Assert.Contains("UI Root/TellLabel(Clone): \"暂未开放\"", host.Look());
        Assert.Contains("HomeToggle: on", host.Look());
        Assert.Contains("AchToggle: off", host.Look());

        host = NewHost();
        // With BianQiang set, the equipment panel is open on arrival. The next visit shows the
        // home screen again, so the flag acts once.
        DataManager.BianQiang = true;
        Open(host);
        host.Execute("wait 0.5");
        Assert.Equal(0, Y("EquipSprite"), 1);
        Open(host);
        host.Execute("wait 0.5");
        Assert.Contains("BtnVIP", host.Look());
    }

    [Fact]
    public void ClickingAnItemWearsItSavesItAndRedrawsTheHero()
    {
        Host host = NewHost();
        SaveSlot(1, (1, 1), (3, 1), (2, 2));
        SaveSlot(2, (0, 1), (2, 1));
        SaveSlot(3, (0, 1), (4, 7));
        SaveSlot(4, (0, 1), (5, 1));
        Open(host);
        Do(host, "click HeroToggle", "wait 0.5");
        Assert.Contains("WeaponTable/409(Clone)", host.Look("WeaponTable"));
        // slot tab, item, name label, stat label, what the hero shows
        string[][] slots =
        {
            new[] { "weapon", "310(Clone)", "圣骑锤 +1", "HeroAtk: \"100\"", "Boy/weapon: sprite Weapon/common/圣骑锤" },
            new[] { "armor", "410(Clone)", "精灵之风 +1", "HeroLife: \"1250\"", "Boy/body: sprite Weapon/nan/green/精灵之风男身体" },
            new[] { "shield", "204(Clone)", "鬼面盾 +7", "HeroDefLife: \"1572\"", "Boy/def: sprite Weapon/common/鬼面盾" },
            new[] { "spirit", "110(Clone)", "光精灵 +1", "HeroDef: \"16%\"", "BackGround/OrangeSpirit: sprite" },
        };
        for (int i = 0; i < slots.Length; i++)
        {
            host.Execute("click " + slots[i][0]);
            host.Execute("click " + slots[i][1]);
            string look = host.Look();
            Assert.Contains("Info/EquipName: \"" + slots[i][2] + "\"", look);
            Assert.Contains(slots[i][3], look);
            Assert.Contains(slots[i][4], look);
            // The list's worn entry and the two per-slot keys must agree after every change of
            // worn item.
            EquipInfo worn = SavedList(Lists[i]).Single(e => e.Equiped);
            Assert.Equal(worn.EquipLevel.ToString(), PlayerPrefs.GetString(Keys[i] + "Level", ""));
            Assert.Equal(worn.SLV.ToString(), PlayerPrefs.GetString(Keys[i] + "StrengthLevel", ""));
            Assert.Equal(slots[i][2].Split('+')[1], worn.SLV.ToString());
        }
        // Changing the other slots leaves the worn weapon at quality 3.
        Assert.Equal(3, SavedList("WeaopnList").Single(e => e.Equiped).EquipLevel);
        Assert.DoesNotContain("BackGround/NewSpirit", host.Look());
    }

    [Fact]
    public void StrengthenRollsAndTakesGoldDiamondsAndMaterials()
    {
        Host host = NewHost(1); // the first roll is 25 of 0..100: a 60 % strengthen fails
        // The worn weapon is +5. The two +1 weapons of the same quality are the strengthen
        // material: one is needed, two are held.
        SaveSlot(1, (3, 5), (3, 1), (3, 1));
        SaveGold(5000);
        SaveDiamonds(90);
        Open(host);
        Do(host, "click HeroToggle", "wait 0.5");
        host.Execute("click BtnStrength");
        host.Execute("wait 0.5");
        string book = host.Look("StrengthPanel");
        Assert.Contains("SucessChance: \"60%\"", book);
        Assert.Contains("GoldNum: \"2000\"", book);
        Assert.Contains("NeedEquipNum: \"1\"", book);
        Assert.Contains("HasEquipNum: \"2\"", book);

        host.Execute("click BtnStrengthNow");
        host.Execute("wait 1");
        Assert.Contains("\"强化失败\"", host.Look("AboutLabel"));
        // A failed roll still costs gold (5000 − 2000) and one material, but the level stays. The
        // list is left as [+1, +5].
        Assert.Equal(3000, SavedGold());
        Assert.Equal(new[] { 1, 5 }, SavedList("WeaopnList").Select(e => e.SLV));

        host.Execute("wait 1");
        // A full slider buys certainty: 100 % for 32 diamonds (90 − 32 = 58), on top of the 2000
        // gold (3000 → 1000).
        host.Execute("drag StrengthSlide Full");
        Assert.Contains("SucessChance: \"100%\"", host.Look("Body"));
        Assert.Contains("NeedDiamond: \"32\"", host.Look("Body"));
        host.Execute("click BtnStrengthNow");
        host.Execute("wait 1");
        Assert.Contains("\"强化成功\"", host.Look("AboutLabel"));
        Assert.Contains("EquipName: \"圣骑锤  +6\"", host.Look("Top"));
        Assert.Equal(1000, SavedGold());
        Assert.Equal(58, SavedDiamonds());
        Assert.Equal(6, SavedList("WeaopnList").Single().SLV);

        host.Execute("wait 1");
        // The last material was used on the success, so this attempt is refused and no gold is
        // taken.
        host.Execute("click BtnStrengthNow");
        Assert.Contains("\"没有足够材料\"", host.Look("AboutLabel"));
        Assert.Equal(1000, SavedGold());
    }

    [Theory]
    [InlineData(3, 0, 100, false, "金币不足")]
    [InlineData(3, 5000, 0, true, "钻石不足")]
    [InlineData(11, 5000, 100, false, "已经最高级")]
    public void StrengthenIsRefusedWhenSomethingIsMissing(int slv, int gold, int diamonds, bool slide, string message)
    {
        Host host = NewHost();
        SaveSlot(1, (3, slv));
        SaveGold(gold);
        SaveDiamonds(diamonds);
        Open(host);
        Do(host, "click HeroToggle", "wait 0.5");
        host.Execute("click BtnStrength");
        host.Execute("wait 0.5");
        if (slide) host.Execute("drag StrengthSlide Full");
        host.Execute("click BtnStrengthNow");
        Assert.Contains("\"" + message + "\"", host.Look("AboutLabel"));
        Assert.Equal(gold, SavedGold());
        Assert.Equal(diamonds, SavedDiamonds());
        Assert.Equal(slv, SavedList("WeaopnList").Single().SLV);
    }

    [Fact]
    public void SellingPaysAFifthOfTheCostAndWearsTheBestItemLeft()
    {
        Host host = NewHost();
        // Selling the worn quality-1 item pays 20 and puts on the best item left, quality 3.
        // Selling that one asks first and pays 80.
        SaveSlot(1, (1, 1), (2, 2), (3, 1));
        SaveGold(5000);
        SaveDiamonds(0);
        Open(host);
        Do(host, "click HeroToggle", "wait 0.5");
        host.Execute("click BtnSale");
        Assert.Equal(5020, SavedGold());
        Assert.Equal("3", PlayerPrefs.GetString("WeaponLevel", ""));
        Assert.Contains("Boy/weapon: sprite Weapon/common/圣骑锤", host.Look("Boy"));
        Assert.Equal(2, SavedList("WeaopnList").Count);

        host.Execute("click BtnSale"); // blue: asks first
        Assert.Contains("SaleBlack", host.Look());
        Assert.Equal(5020, SavedGold());
        host.Execute("click BtnSaleYes");
        Assert.Equal(5100, SavedGold());
        Assert.Equal("2", PlayerPrefs.GetString("WeaponLevel", ""));
        Assert.Contains("Boy/weapon: sprite Weapon/common/精灵之风斧", host.Look("Boy"));
        Assert.DoesNotContain("SaleBlack", host.Look());
        // The last item in a slot is not sold.
        host.Execute("click BtnSale"); // the last item stays
        Assert.Single(SavedList("WeaopnList"));
    }

    [Fact]
    public void EquipDataAnswersMaxAtStrengthLevel11()
    {
        EquipData data = new EquipData();
        for (int quality = 0; quality <= 5; quality++)
        {
            // At strength level 11, NeedGold answers -1 and GetNextLevelNum answers 100000. These
            // are the "already max" values the strengthen panel relies on.
            Assert.Equal(-1, data.NeedGold(quality, 11));
            Assert.True(data.NeedGold(quality, 10) > 0);
            for (int type = 1; type <= 4; type++)
            {
                Assert.Equal(100000, data.GetNextLevelNum(type, quality, 11));
                Assert.True(data.GetNextLevelNum(type, quality, 10) > data.GetEquipAttribute(type, quality, 10));
            }
        }
    }
}
