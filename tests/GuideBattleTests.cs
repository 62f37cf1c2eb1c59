using UnityEngine;
using Xunit;
using static Saves;

public class GuideBattleTests
{
    /// <summary>
    /// Texts[i] and Moves[i] belong to the same step. Both hold 20 entries in order.
    /// </summary>
    static readonly string[] Texts =
    {
        "主人~请滑动消除三个白剑，攻击怪物", "主人~请再来一次", "主人~请滑动消除3个盾牌，增加护盾", "主人~请再来一次",
        "主人~请滑动消除3个金币，获取生活费", "这是主人的护盾值，能抵挡伤害哟~", "这是主人的生命值，为0了就会被推倒哦！",
        "这里是怪物的攻击时间，时间到了就会打你哦~", "这里是怪物的生命值，为0就任你摆布了啦！",
        "主人~请消除4把白剑，会进化为一把水晶剑，消除数量越多威力越大!", "主人~请消除5把白剑，会进化为一把水晶剑，消除数量不同招式会有变化！",
        "主人~请消除4把水晶剑，触发毁灭攻击！毁灭一切！", "主人~请消除4个盾牌，会进化为一颗红心，并增加很多的护盾值哦~",
        "主人~请消除3颗以上红心，恢复生命力", "主人~请消除4个以上金币，会进化为金砖，获取更多生活费~", "还可以消除3块以上金砖，获取海量生活费！",
        "主人！怒气满了！遵守誓约释放最终奥义，给予怪物致命重创！！", "主人！ 怪物实在太强了！点这里消耗怒气药水加满怒气再来一次吧！！",
        "主人！怒气满了！遵守誓约释放最终奥义，给予怪物致命重创！！", "主人！你获得了一个宝箱，回去打开看看有什么宝物哦！",
    };

    // What the player does at each step: the guided swap, the bubble's confirm, or the button the frame shows.
    static readonly string[] Moves =
    {
        "drag gem0,5 gem1,5", "drag gem5,5 gem4,5", "drag gem3,5 gem2,5", "drag gem1,4 gem1,5", "drag gem0,4 gem0,5",
        "click Qipao", "click Qipao", "click Qipao", "click Qipao",
        "drag gem2,3 gem2,4", "drag gem5,2 gem4,2", "drag gem2,4 gem2,5", "drag gem5,4 gem6,4", "drag gem1,4 gem1,5",
        "drag gem1,4 gem1,5", "drag gem3,5 gem2,5", "click BtnAnger", "click AddAnger", "click BtnAnger", "click BtnBack",
    };

    /// <summary>
    /// An absent label reads as empty, so StartsWith does not throw.
    /// </summary>
    static string Bubble(Host host) { return Battle.Text(host, "GuideLabel") ?? ""; }

    // A new player's first fight is the tutorial. Each of its 20 steps waits for its swap, confirm or button; a swap
    // it does not ask for is refused. The monster dies, its chest starts the main tutorial, and the victory panel's way
    // back (the last step's frame) leads to MainS, where the main tutorial's second stage (the chest) begins.
    [Fact]
    public void TheBattleTutorialLeadsItsStepsAndItsChestStartsTheMainTutorial()
    {
        Host host = new Host(1);
        host.Start();
        // From the title to a male hero, then into the guided fight.
        Do(host, "click Title", "wait 4", "click Male", "click BtnYes", "wait 4.2", "click BtnFight", "wait 1");
        Assert.Equal("GuideZhandou", host.Scene);
        for (int i = 0; i < Texts.Length; i++)
        {
            // Uses StartsWith because the bubble may show more than the step's text.
            Assert.True(Battle.Within(host, 8, () => Bubble(host).StartsWith(Texts[i])), "step " + i);
            if (i == 0)
            {
                // startGuide stays False until the final step sets it True.
                Assert.Equal("False", PlayerPrefs.GetString("startGuide", "False"));
                string look = host.Look();
                foreach (string part in new[] { "Guide/Mengban1", "Guide/SanxiaoFrame", "Guide/SingleFrame", "Guide/PointRight" }) Assert.Contains(part, look);
                int[,] board = Battle.Read(host);
                Assert.StartsWith("covered by Mengban1", host.Execute("drag gem6,1 gem5,1")); // three swords in row 1, not the guided swap
                Assert.StartsWith("covered by Mengban1", host.Execute("click AddAnger"));
                Do(host, "drag gem0,5 gem0,4", "wait 1"); // the guided gem, the wrong way
                // A swap the guide does not ask for leaves the board, the text and the mask as
                // they were.
                Assert.Equal(board, Battle.Read(host));
                Assert.StartsWith(Texts[0], Bubble(host));
                Assert.Contains("Guide/Mengban1", host.Look());
            }
            if (i == Texts.Length - 1)
            {
                // The monster's 740 health is gone by the last step.
                Assert.Equal("0/740", Battle.Text(host, "MonHealthLabel"));
                Assert.Equal("True", PlayerPrefs.GetString("startGuide", ""));
                Assert.Contains("Guide/SuccessFrame", host.Look());
            }
            Do(host, "wait 0.3", Moves[i]); // the bubble grows in
        }
        host.Wait(0.5f);
        Assert.Equal("MainS", host.Scene);
        Assert.True(Battle.Within(host, 2, () => host.Look("MainGuide").Contains("QipaoLabel: \"点击宝箱，看看宝箱里能开出什么宝贝吧\"")));
        // The main tutorial is only beginning, so it is not yet marked complete.
        Assert.Equal("False", PlayerPrefs.GetString("completeGuide", "False"));
    }

    // The potion and rage buttons, free while the guide's sprite flies to the next step, neither skip nor end that step.
    [Fact]
    public void ThePotionAndRageButtonsLeaveTheOtherStepsAlone()
    {
        Host host = new Host(1);
        host.Start();
        Do(host, "click Title", "wait 4", "click Male", "click BtnYes", "wait 4.2", "click BtnFight", "wait 1");
        Assert.True(Battle.Within(host, 8, () => Bubble(host).StartsWith(Texts[0])));
        // Done after step 0. Steps 1 and 2 must still come in order afterwards.
        Do(host, "wait 0.3", Moves[0], "click AddAnger", "click BtnAnger", "wait 3"); // the potion fills the anger, the rage spends it
        for (int i = 1; i <= 2; i++)
        {
            Assert.True(Battle.Within(host, 8, () => Bubble(host).StartsWith(Texts[i])), "step " + i);
            Do(host, "wait 0.3", Moves[i]);
        }
    }
}
