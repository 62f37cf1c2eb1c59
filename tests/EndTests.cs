using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Saves;

/// <summary>The end of a battle in the Level scene: the victory scroll with its rewards and the defeat scroll with the revives.</summary>
public class EndTests
{
    // Sword lines until the panel shows (the monsters come one after another).
    static void PlayUntil(Host host, string panel)
    {
        // Gives up after 20 lines and then fails on the assert.
        for (int i = 0; i < 20 && !host.Look().Contains(panel); i++) Battle.Play(host, 1);
        Assert.Contains(panel, host.Look());
    }

    [Fact]
    public void VictoryCountsAndSavesTheRewardsUnlocksTheNextLevelAndOffersAGift()
    {
        const string slime = "Slime-Green 60 10 0 30 0 0 3 0 20 100", wood = "Wood-Yellow 60 10 0 30 0 0 3 0 30 100"; // slow to attack; a chest each
        Host host = Battle.Start(3, slime, wood);
        DataManager.LevelName = 0; // the level won is level 1
        PlayerPrefs.SetInt("nowexp", 80); // level 1 needs 100
        SaveChests(3);
        SaveDiamonds(150);
        Battle.Play(host, 3); // coins
        PlayUntil(host, "sucessPanel");
        // The save starts with 200 gold, so anything above that was won in this fight.
        int gold = PlayerPrefs.GetInt("goldNum", 0); // gold is saved as it is won
        Assert.True(gold > 200);

        Assert.True(Battle.Within(host, 2, () => host.Look().Contains("Upgread(Clone): sprite Effect/Upgread"))); // the counters run, the hero levels up
        host.Wait(1.5f);
        string look = host.Look();
        // 20 + 30 exp from the two monsters. 80 + 50 = 130 passes the 100 that level 1 needs,
        // leaving 30 at level 2.
        Assert.Contains("Rewards/ExpValue: \"+50\"", look);
        Assert.Contains("Rewards/GoldValue: \"+" + (gold - 200) + "\"", look);
        Assert.Contains("baoxiang/ChestLabel: \"X2\"", look);
        Assert.Equal(new[] { "star1", "star2", "star3" }, Regex.Matches(look, @"successAni/(star\d):").Select(m => m.Groups[1].Value).OrderBy(n => n));
        Assert.Equal(gold, PlayerPrefs.GetInt("goldNum", 0)); // not a second time
        // The 3 saved chests plus the 2 won.
        Assert.Equal(5, PlayerPrefs.GetInt("ChestNum", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("herolevel", 0));
        Assert.Equal(30, PlayerPrefs.GetInt("nowexp", 0));
        Assert.Equal(3, PlayerPrefs.GetInt("StarNum1", 0)); // full health
        Assert.Equal(2, PlayerPrefs.GetInt("MaxLevel", 0));

        Assert.Equal("圣剑", Battle.Text(host, "ItemName")); // the gift offered, for 150 diamonds
        host.Execute("click BtnBuyGift");
        host.Wait(0.5f);
        // The gift cost all 150 saved diamonds.
        Assert.Equal(0, PlayerPrefs.GetInt("DiamondNum", 0));
        Assert.Contains("\"EquipType\":1,\"EquipLevel\":5", PlayerPrefs.GetString("WeaopnList", ""));
        Assert.DoesNotContain("GiftBook/Body", host.Look());

        host.Execute("click BtnAgain"); // the same level again
        // One load came from Start and the second from BtnAgain.
        Assert.Equal(2, host.scenesLoaded.Count(n => n == "Level"));
        Assert.DoesNotContain("sucessPanel", host.Look());
        host.Wait(2.5f);
        PlayUntil(host, "sucessPanel");
        Assert.True(Battle.Within(host, 4, () => host.Look().Contains("successAni/BtnYes")));
        host.Execute("click BtnYes"); // back to the map, where level 2 now shows
        Assert.True(Battle.Within(host, 2, () => host.Scene == "world1"));
        host.Frames(1);
        Assert.Contains("1-1-2/New(Clone)", host.Look());
        Assert.Contains("1-1-1/Star/star3", host.Look());
    }

    [Fact]
    public void DefeatRevivesWithACrossOrDiamondsGivesUpOrGoesToGetStronger()
    {
        const string brute = "Slime-Green 1000 600 0 3 0 0 3 0 20 0"; // hits for 480: two blows kill
        Host host = Battle.Start(1, brute);
        SaveCrosses(1);
        SaveDiamonds(20);
        Assert.True(Battle.Within(host, 10, () => host.Look().Contains("faildAnimation/BtnFuhuo")));
        Assert.Equal(1, PlayerPrefs.GetInt("ReLiveNum", 0)); // the scroll has fallen: the cross is still there
        host.Execute("click BtnFuhuo");
        Assert.Equal(0, PlayerPrefs.GetInt("ReLiveNum", 0));
        Assert.Equal("500/500", Battle.Text(host, "HeroBloodLabel"));
        Assert.Contains("Fuhuo(Clone): sprite Effect/Fuhuo", host.Look());
        host.Wait(1.5f);
        Assert.DoesNotContain("failedPanel", host.Look());
        Battle.Play(host, 1); // the fight goes on
        // The hero's attack of 30 counts down the monster's health: 1000 − 30.
        Assert.Equal("970/1000", Battle.Text(host, "MonHealthLabel"));

        Assert.True(Battle.Within(host, 10, () => host.Look().Contains("faildAnimation/BtnFuhuo")));
        Assert.Equal("0", Battle.Text(host, "HasReLiveCrossNum"));
        host.Execute("click BtnFuhuo"); // no cross: the revive book, for 20 diamonds
        Assert.True(Battle.Within(host, 1, () => host.Look().Contains("FuhuoBook/Body/BtnBuyFuhuo")));
        host.Execute("click BtnBuyFuhuo");
        Assert.Equal(0, PlayerPrefs.GetInt("DiamondNum", 0));
        Assert.Equal("500/500", Battle.Text(host, "HeroBloodLabel"));
        host.Wait(1.5f);
        Assert.DoesNotContain("failedPanel", host.Look());
        Assert.DoesNotContain("FuhuoBook/Body", host.Look());

        Assert.True(Battle.Within(host, 10, () => host.Look().Contains("faildAnimation/BtnYes")));
        host.Execute("click BtnYes"); // give up
        Assert.True(Battle.Within(host, 1, () => host.Scene == "world1"));
        Assert.Contains("FailLevel:level-2", Umeng.GA.Calls);

        host = Battle.Start(1, brute);
        Assert.True(Battle.Within(host, 10, () => host.Look().Contains("faildAnimation/BtnBianqiang")));
        host.Execute("click BtnBianqiang"); // get stronger: the main scene with the equipment panel open
        Assert.True(Battle.Within(host, 1, () => host.Scene == "MainS"));
        host.Wait(0.5f);
        // The equipment panel has slid into place, to within one decimal.
        Assert.Equal(0, Host.Find("EquipSprite").transform.localPosition.y, 1);
        // Static state outlives the test, so the flag is reset for the tests that follow.
        DataManager.BianQiang = false;
    }
}
