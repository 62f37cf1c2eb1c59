/*
 * Plays the world map through the host. World builds a run with the guide marked done, lets each
 * test adjust the save in its callback, starts the game and loads world1. Tests check the level
 * buttons drawn from MaxLevel, StarNum and HasPlay, and energy spent on a tap and recovered from
 * the LastPlay time. They also cover gold bought with diamonds or a pay request, the VIP book, the
 * world guides and the intro scroll. Ago gives a past moment in the local string form that the
 * tests store as LastPlay.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Saves;

public class WorldTests
{
    // A new run of the game with the guide done, then the world map.
    static Host World(Action prefs)
    {
        Host host = new Host(1);
        // Set before the callback, so a test can still override it, as the guide test does with
        // False.
        PlayerPrefs.SetString("completeGuide", "True");
        prefs();
        host.Start();
        Engine.LoadScene("world1");
        host.Frames(1);
        return host;
    }

    static string Ago(int seconds) { return DateTime.Now.AddSeconds(-seconds).ToString(); }

    [Fact]
    public void LevelsUpToMaxLevelShowAndTappingOneSpendsEnergyAndLoadsIt()
    {
        Host host = World(() =>
        {
            // Three levels unlocked: level 1 with three stars, level 2 with two, level 3 never
            // played.
            PlayerPrefs.SetInt("MaxLevel", 3);
            PlayerPrefs.SetInt("StarNum1", 3);
            PlayerPrefs.SetInt("StarNum2", 2);
            PlayerPrefs.SetInt("HasPlay1", 1);
            PlayerPrefs.SetInt("HasPlay2", 1);
        });
        string look = host.Look();
        Assert.Contains("1-1-1/Star/star3: sprite star", look);
        Assert.Contains("1-1-2/Star/star2: sprite star", look);
        Assert.DoesNotContain("1-1-2/Star/star3", look);
        Assert.DoesNotContain("1-1-3/Star/star1", look);
        // Only the unplayed level 3 carries the New mark, and nothing past MaxLevel is drawn.
        Assert.Contains("1-1-3/New(Clone): sprite new", look);
        Assert.DoesNotContain("1-1-2/New", look);
        Assert.DoesNotContain("1-1-4", look);

        // A tap spends one of the 20 energy points at once; within 0.6 seconds the level scene
        // loads with level 1's three monsters.
        host.Execute("click 1-1-2");
        Assert.Contains("EneryLabel: \"19/20\"", host.Look());
        host.Execute("wait 0.6");
        Assert.Equal("Level", host.Scene);
        Assert.Equal(19, PlayerPrefs.GetInt("EneryNum", 0));
        Assert.Equal(1, DataManager.LevelName);
        LitJson.JsonData monsters = LitJson.JsonMapper.ToObject(DataManager.LevelData)["monster"];
        Assert.Equal(3, monsters.Count);
        Assert.Equal("Slime-Blue", monsters[0]["name"].ToString());
        Assert.Equal("380", monsters[0]["health"].ToString());
        Assert.Equal("Slime-Red", monsters[2]["name"].ToString());

        // No energy and the last play just now, so nothing has come back: the tap opens the
        // shortage book and stays on the map.
        PlayerPrefs.SetInt("EneryNum", 0);
        PlayerPrefs.SetString("LastPlay", Ago(0));
        Engine.LoadScene("world1");
        host.Frames(1);
        host.Execute("click 1-1-2");
        host.Execute("wait 1");
        Assert.Equal("world1", host.Scene);
        Assert.Contains("EneryBook/Top: \"体力不足\"", host.Look());
        Assert.Equal(0, PlayerPrefs.GetInt("EneryNum", 0));
    }

    [Fact]
    public void EnergyComesBackEveryTwentyMinutesUpToTwenty()
    {
        Host host = World(() =>
        {
            PlayerPrefs.SetInt("EneryNum", 15);
            PlayerPrefs.SetString("LastPlay", Ago(45 * 60));
        });
        // 45 minutes hold two whole 20-minute periods, so 15 becomes 17 on arrival.
        Assert.Equal(17, PlayerPrefs.GetInt("EneryNum", 0));
        // 5 of the 20 minutes have gone (the saved time drops its fraction of a second, so maybe one more second).
        int left = DataManager.Seconds;
        // The remaining 15 minutes are 900 seconds less the time already spent, hence 898 or 899.
        Assert.InRange(left, 898, 899);
        host.Frames(1);
        Assert.Contains("EneryCount: \"17/20\"", host.Look());
        // The label shows minutes and unpadded seconds: 898 reads 14:58, and after 2.5 seconds two
        // whole seconds are gone.
        Assert.Contains("EneryTime: \"14:" + left % 60 + "\"", host.Look());
        host.Execute("wait 2.5");
        Assert.Contains("EneryTime: \"14:" + (left - 2) % 60 + "\"", host.Look());

        // The next point comes while on the map and the countdown starts again.
        PlayerPrefs.SetInt("EneryNum", 18);
        // 19½ minutes ago: the point falls due 30 seconds into the 40-second wait, giving 18 + 1 =
        // 19 and a fresh countdown in the 19-minute range.
        PlayerPrefs.SetString("LastPlay", Ago(19 * 60 + 30));
        Engine.LoadScene("world1");
        host.Execute("wait 40");
        Assert.Contains("EneryCount: \"19/20\"", host.Look());
        Assert.Contains("EneryTime: \"19:", host.Look());
        // One short of full with a point due: it fills on arrival, and stays at 20 after the next.
        PlayerPrefs.SetString("LastPlay", Ago(39 * 60 + 58));
        Engine.LoadScene("world1");
        host.Wait(2.5f);
        Assert.Equal(20, PlayerPrefs.GetInt("EneryNum", 0));
        Assert.Contains("EneryCount: \"20/20\"", host.Look());
    }

    // The rule: energy comes back one point per 20 minutes after it was spent. A full bar spent long after
    // the last recovery must not fill again at once.
    [Fact]
    public void EnergySpentFromFullDoesNotComeBackAtOnce()
    {
        // Three hours since LastPlay is nine periods; the bar starts full, so only the spend can
        // change it.
        Host host = World(() => PlayerPrefs.SetString("LastPlay", Ago(180 * 60)));
        host.Execute("click 1-1-1");
        host.Execute("wait 0.6");
        Assert.Equal("Level", host.Scene);
        Engine.LoadScene("world1");
        host.Frames(1);
        // Back on the map the spent point is still missing: 20 − 1 = 19.
        Assert.Equal(19, PlayerPrefs.GetInt("EneryNum", 0));
    }

    [Fact]
    public void GoldIsBoughtWithDiamondsAndDiamondButtonsAskToPay()
    {
        Host host = World(() =>
        {
            SaveGold(500);
            SaveDiamonds(50);
        });
        host.Execute("click BtnGoldOne");
        Assert.Contains("onebox/GoldNum: \"1000\"", host.Look());
        // One box gives 1000 gold for 10 diamonds.
        host.Execute("click onebox/BtnBuyGold");
        Assert.Equal(1500, SavedGold());
        Assert.Equal(40, SavedDiamonds());

        host.Execute("click BtnGoldTen");
        host.Execute("wait 0.6");
        // After 0.6 seconds the ten box has laid out its coins; the first sits at (-180, 60).
        Assert.Equal(new Vector3(-180, 60, 0), Host.Find("tenbox/Coin0").transform.localPosition);
        // With 40 diamonds this buy makes a pay request, the first of five; each diamond pack
        // makes another, and none changes the save.
        host.Execute("click tenbox/BtnBuyGold");
        foreach (string pack in new[] { "Buy5", "Buy10", "Buy20", "Buy30" }) host.Execute("click " + pack);
        Assert.Equal(new[] { "<PAY_CODE_05>", "<PAY_CODE_05>", "<PAY_CODE_06>", "<PAY_CODE_07>", "<PAY_CODE_08>" },
            AndroidJavaObject.calls.Where(c => c[0] == "Pay").Select(c => c[1]));
        Assert.Equal(1500, SavedGold());
        Assert.Equal(40, SavedDiamonds());
    }

    [Fact]
    public void VipOpensItsBookAndBackGoesToTheMainScene()
    {
        Host host = World(() => { });
        Assert.DoesNotContain("VIPBook/Body", host.Look());
        host.Execute("click BtnVIP");
        host.Execute("wait 0.3");
        Assert.Contains("VIPBook/Body: \"VIP卡", host.Look());
        host.Execute("click BtnBack");
        Assert.Equal("MainS", host.Scene);
    }

    [Fact]
    public void TheWorldGuidesPointAtTheHighestLevelUntilTheGuideIsDone()
    {
        Host host = World(() => PlayerPrefs.SetString("completeGuide", "False"));
        host.Execute("wait 1.2");
        Vector3 button = Host.Find("1-1-1").transform.position;
        // MaxLevel is unset, so the highest level is 1-1-1: the sprite sits at (-0.05, 0.2) from
        // it and both frames on it.
        Assert.Equal(button + new Vector3(-0.05f, 0.2f), Host.Find("WorldGuide/GuideSprite").transform.position);
        Assert.Equal(button, Host.Find("WorldGuide/Frame").transform.position);
        Assert.Equal(button, Host.Find("XuanguanGuide/Frame").transform.position);
        string look = host.Look();
        Assert.Contains("WorldGuide/Qipao/QipaoLabel: \"点击进入您能进入的最高关卡\"", look);
        Assert.Contains("XuanguanGuide/Qipao/QipaoLabel: \"点击此处开始战斗\"", look);

        // The tap hides the guide sprite and, with the guide unfinished, loads the tutorial fight
        // instead of the level scene.
        host.Execute("click 1-1-1");
        Assert.DoesNotContain("WorldGuide/GuideSprite", host.Look());
        host.Execute("wait 0.6");
        Assert.Equal("GuideZhandou", host.Scene);

        PlayerPrefs.SetString("completeGuide", "True");
        Engine.LoadScene("world1");
        host.Frames(2);
        // Once the guide is done no guide object is drawn at all.
        Assert.DoesNotContain("Guide", host.Look());
    }

    [Fact] // a world-map guide given more buttons than bubble texts still starts
    public void TheLevelGuideStartsWithTwoButtons()
    {
        Host host = new Host(1);
        PlayerPrefs.SetInt("MaxLevel", 2); // level 2 shows; a new save has not done the guide
        host.Start();
        Engine.LoadScene("world1");
        // Set before the host plays a frame in the new scene.
        Host.Find("XuanguanGuide").GetComponent<XuanguanGuide>().secondButton = new[] { Host.Find("1-1-1"), Host.Find("1-1-2") };
        host.Execute("wait 1.2");
        Assert.Contains("XuanguanGuide/Qipao/QipaoLabel: \"点击此处开始战斗\"", host.Look());
    }

    [Fact]
    public void TheIntroScrollUnrollsThePieceJumpsAndTheScrollRollsUp()
    {
        Host host = World(() => { });
        // The rolled scroll shows first; after 1.8 seconds it has unrolled with the first point,
        // 0.6 seconds later the chess piece stands on it, and three seconds after that scroll and
        // points are gone.
        Assert.Contains("BoardTop/Paper1: sprite World/paper1", host.Look());
        Assert.DoesNotContain("Point", host.Look());
        host.Execute("wait 1.8");
        string look = host.Look();
        Assert.Contains("BoardTop/Paper2: sprite World/paper2", look);
        Assert.DoesNotContain("Paper1: sprite", look);
        Assert.Contains("MapCut/Point1: sprite World/point", look);
        host.Execute("wait 0.6");
        Assert.Equal(Host.Find("Point1").transform.position, Host.Find("Chess").transform.position);
        Assert.Contains("Point0/Mark: sprite", host.Look());
        host.Execute("wait 3");
        look = host.Look();
        Assert.DoesNotContain("Paper", look);
        Assert.DoesNotContain("Point", look);
    }
}
