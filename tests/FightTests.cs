using UnityEngine;
using Xunit;
using static Saves;

public class FightTests
{
    // "name health atk def hitCD skill skillDamage skillCD skillNums exp itemChance"; skill 3 is poison
    const string Slime = "Slime-Green 60 30 0 2 3 10 2 2 20 100";
    /// <summary>
    /// No skill, and hits every 5 s.
    /// </summary>
    const string Wood = "Wood-Yellow 60 40 0 5 0 0 3 0 30 0";

    [Fact]
    public void LinesFeedTheHeroWhoBeatsTwoMonstersOneAfterTheOther()
    {
        Host host = Battle.Start(1, Slime, Wood);
        Assert.Equal("关卡 2  进度:1/2", Battle.Text(host, "LevelProgress"));
        Assert.Equal("绿史莱姆", Battle.Text(host, "MonNamelab"));

        Battle.Play(host, 1); // swords: the hero hits for his attack, 30
        Assert.Equal("30/60", Battle.Text(host, "MonHealthLabel"));
        Assert.Equal("76/100", Battle.Text(host, "DefLabel")); // the monster hit on its cooldown: 30 less 20 %, on the shield first
        Battle.Play(host, 2); // shields: +20 % of the shield
        // 76 + 20, which is 20 % of the 100 shield.
        Assert.Equal("96/100", Battle.Text(host, "DefLabel"));
        Assert.True(Battle.Within(host, 3, () => host.Look().Contains("/du: sprite du"))); // its 2nd attack: poison on gems
        Battle.Play(host, 3); // coins: +30 gold, saved
        // The 200 the save starts with, plus 30.
        Assert.Equal(230, PlayerPrefs.GetInt("goldNum", 0));

        for (int i = 0; i < 10 && !host.Look().Contains("passPanel"); i++) Battle.Play(host, 1);
        Assert.Equal(20, DataManager.HaveExp); // the first monster is dead: its exp, and a chest (100 % chance) flown to the hero
        Assert.Equal(1, DataManager.HaveChest);
        Assert.Contains("AddBaoxiangBuff", host.Look());
        Assert.True(Battle.Within(host, 2, () => host.Look().Contains("HeroBoy: sprite Hero/HeroBoy playing walk")));
        host.Wait(4.5f); // the map scroll rolls up, the next monster comes
        Assert.DoesNotContain("passPanel", host.Look());
        Assert.Equal("关卡 2  进度:2/2", Battle.Text(host, "LevelProgress"));
        Assert.Equal("黄木桩", Battle.Text(host, "MonNamelab"));

        for (int i = 0; i < 10 && !host.Look().Contains("sucessPanel"); i++) Battle.Play(host, 1);
        Assert.Contains("sucessPanel", host.Look()); // the last is dead: victory
        // 20 + 30, from both monsters.
        Assert.Equal(50, DataManager.HaveExp);
    }

    const string Tough = "Slime-Green 1000 10 0 30 0 0 3 0 20 0"; // slow to attack

    [Fact]
    public void FullAngerPlaysTheRageAttackAndPotionsOrDiamondsFillIt()
    {
        Host host = Battle.Start(1, Tough);
        SavePotions(1);
        SaveDiamonds(10);
        Battle.Play(host, 1);
        Assert.Equal("970/1000", Battle.Text(host, "MonHealthLabel"));
        Assert.Equal("6/100", Battle.Text(host, "AngerLabel")); // the line and a cascade: +3 each

        host.Execute("click AddAnger"); // the potion fills it
        Assert.Equal("100/100", Battle.Text(host, "AngerLabel"));
        Assert.Equal(0, PlayerPrefs.GetInt("AngerNum", 0));
        Assert.True(Battle.Within(host, 1, () => host.Look().Contains("BtnAnger/fireNuqi"))); // full: the rage button burns
        host.Execute("click BtnAnger");
        Assert.Contains("angerIcon/HeroAngerIcon", host.Look());
        Assert.True(Battle.Within(host, 2, () => host.Look().Contains("HeroBoy: sprite Hero/HeroBoy playing skill")));
        host.Wait(1.5f);
        Assert.Equal("610/1000", Battle.Text(host, "MonHealthLabel")); // the rage attack: 12 times the attack
        Assert.Equal("0/100", Battle.Text(host, "AngerLabel"));
        Assert.DoesNotContain("angerIcon", host.Look());

        host.Execute("click AddAnger"); // no potion left: the anger book offers one for 10 diamonds
        Assert.True(Battle.Within(host, 1, () => host.Look().Contains("AngerBook/Body/BtnBuyAnger")));
        host.Execute("click BtnBuyAnger");
        Assert.Equal("100/100", Battle.Text(host, "AngerLabel"));
        Assert.Equal(0, PlayerPrefs.GetInt("DiamondNum", 0));
        host.Wait(0.5f);
        Assert.DoesNotContain("AngerBook/Body", host.Look());
    }

    static string Value(Host host, string bar)
    {
        // A bar that is not shown gives an empty string rather than null.
        return System.Text.RegularExpressions.Regex.Match(host.Look(), "/" + bar + ": value ([0-9.]+)").Groups[1].Value;
    }

    [Fact]
    public void PauseStopsTheMonsterSellsABeadAndExitsToTheMap()
    {
        Host host = Battle.Start(1, "Slime-Green 1000 10 0 3 0 0 3 0 20 0");
        SaveDiamonds(10);
        host.Execute("click BtnGamePause");
        Assert.True(Battle.Within(host, 1, () => host.Look().Contains("PauseBook/Body/BtnResume")));
        string timer = Value(host, "MonCD");
        host.Wait(2);
        Assert.Equal(timer, Value(host, "MonCD")); // the monster's attack timer stands still
        Assert.Equal("covered by Body", host.Execute("drag gem0,0 gem1,0")); // the book covers the board

        host.Execute("click BtnBuy"); // 10 diamonds for an anger bead
        Assert.Equal("1", Battle.Text(host, "HasAngerNum"));
        Assert.Equal(1, PlayerPrefs.GetInt("AngerNum", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("DiamondNum", 0));

        host.Execute("click BtnResume");
        host.Wait(0.5f);
        Assert.DoesNotContain("PauseBook/Body", host.Look());
        // The timer runs again after resume.
        Assert.NotEqual(timer, Value(host, "MonCD"));

        host.Execute("click BtnGamePause");
        Assert.True(Battle.Within(host, 1, () => host.Look().Contains("PauseBook/Body/BtnExit")));
        host.Execute("click BtnExit");
        Assert.True(Battle.Within(host, 1, () => host.Scene == "world1"));
        // Leaving from the pause book must restore normal time on the way to the map.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact] // and, once the hero dies, the defeat panel comes
    public void NearDeathTenDiamondsHealFullyElseAPayRequest()
    {
        Host host = Battle.Start(1, "Slime-Green 1000 600 0 3 0 0 3 0 20 0"); // hits for 600 less 20 %: 480
        SaveDiamonds(10);
        Assert.True(Battle.Within(host, 4, () => host.Look().Contains("BtnAddBlood")));
        host.Wait(0.5f);
        Assert.Equal("120/500", Battle.Text(host, "HeroBloodLabel")); // 100 on the shield, 380 on health
        host.Execute("click BtnAddBlood");
        host.Wait(0.5f);
        Assert.Equal("500/500", Battle.Text(host, "HeroBloodLabel"));
        Assert.Equal(0, PlayerPrefs.GetInt("DiamondNum", 0));
        Assert.DoesNotContain("BtnAddBlood", host.Look());

        Assert.True(Battle.Within(host, 4, () => host.Look().Contains("BtnAddBlood")));
        host.Execute("click BtnAddBlood"); // no diamonds: a pay request
        // The pay request is recorded on AndroidJavaObject.calls rather than shown.
        Assert.Contains(AndroidJavaObject.calls, c => c[0] == "Pay" && c[1] == "PAY_CODE_CURE");
        Assert.True(Battle.Within(host, 4, () => host.Look().Contains("failedPanel")));
        Assert.Contains("HeroBoy: sprite Hero/HeroBoy playing die", host.Look());
    }

    [Fact] // the hero's damage: less his reduction (20 %), on the shield first, then on health
    public void BlowsLessTheReductionFallOnTheShieldFirst()
    {
        Host host = Battle.Start(1, "Slime-Green 1000 100 0 2 0 0 3 0 20 0"); // blows of 100 less 20 %: 80
        // The first blow of 80 leaves 20 of the 100 shield.
        Assert.True(Battle.Within(host, 3, () => Battle.Text(host, "DefLabel") == "20/100"));
        Assert.True(Battle.Within(host, 0.5f, () => Battle.Text(host, "HeroDamage") == ":80"));
        Assert.Equal("500/500", Battle.Text(host, "HeroBloodLabel"));
        // The second blow of 80 takes the last 20 of shield and 60 from health, so 500 − 60 = 440.
        Assert.True(Battle.Within(host, 3, () => Battle.Text(host, "HeroBloodLabel") == "440/500")); // 20 on the shield, 60 on health
        Assert.Equal("0/100", Battle.Text(host, "DefLabel"));

        Battle.Arrange(host, "5465465/4654654/5465465/4654654/5465465/4654654");
        host.Execute("drag gem2,1 gem3,1"); // three hearts: +10 % of his health
        // 440 + 50, which is 10 % of the 500 maximum health.
        Assert.True(Battle.Within(host, 1.5f, () => Battle.Text(host, "HeroBloodLabel") == "490/500"));
    }

    [Fact] // fog falling on gems while a line goes leaves those cells bare, and the next cast covers them
    public void AHazardLandingOnACellThatIsClearedComesWithTheNextCast()
    {
        // The skill covers 42 gems, which is all 7 × 6 cells.
        Host host = Battle.Start(1, "Slime-Green 5000 0 0 3 4 0 1 42 20 0"); // fog on every gem, every 3 s
        Assert.True(Battle.Within(host, 3, () => host.Look().Contains("skillTuoweiBlue")));
        host.Execute("drag " + Battle.Move(Battle.Read(host), 3));
        // The three cleared cells are left bare: 42 − 3.
        Assert.True(Battle.Within(host, 2, () => Fogs(host) == 39));
        Assert.True(Battle.Within(host, 4, () => Fogs(host) == 42));
    }

    static int Fogs(Host host) { return System.Text.RegularExpressions.Regex.Matches(host.Look(), "/fog: sprite").Count; }
}
