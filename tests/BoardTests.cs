using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

/// <summary>What a player reads off the Level scene. Gems are named by cell: gem3,2 is column 3 (from the left), row 2
/// (from the bottom); `look` shows each with its sprite, and `drag gem3,2 gem4,2` swaps two neighbours.</summary>
static class Battle
{
    public static readonly string[] Kinds = { "sword", "shield", "coin", "crystal", "heart", "goldbrick" };

    // A level of two monsters in the format the world map builds (BtnSelectLevel), each "name health atk def hitCD skill skillDamage skillCD skillNums exp itemChance".
    public static Host Start(int seed, params string[] monsters)
    {
        Host host = new Host(seed);
        PlayerPrefs.SetString("completeGuide", "True");
        DataManager.CreateJNI();
        DataManager.hero_atk = 30; DataManager.hero_health = 500; DataManager.hero_def_health = 100; DataManager.hero_def = 20;
        DataManager.HaveGold = DataManager.HaveExp = DataManager.HaveChest = 0;
        DataManager.LevelName = 1;
        string[] keys = { "name", "health", "atkNum", "defNum", "hitCD", "skillType", "skillDamage", "skillCD", "skillNums", "exp", "itemChance" };
        LitJson.JsonData level = new LitJson.JsonData();
        level["background"] = "map2";
        level["monster"] = new LitJson.JsonData();
        for (int i = 0; i < monsters.Length; i++)
        {
            LitJson.JsonData m = new LitJson.JsonData();
            string[] v = monsters[i].Split(' ');
            for (int k = 0; k < keys.Length; k++) m[keys[k]] = v[k];
            level["monster"]["monster" + i] = m;
        }
        DataManager.LevelData = level.ToJson();
        Engine.LoadScene("Level");
        host.Wait(2.5f);
        return host;
    }

    /// <summary>The board as the player sees it: kind 1..6 by [column, row], 0 where no gem shows.</summary>
    public static int[,] Read(Host host)
    {
        int[,] board = new int[7, 6];
        foreach (Match m in Regex.Matches(host.Look(), @"/gem(\d),(\d): sprite (\w+)"))
            board[int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)] = Array.IndexOf(Kinds, m.Groups[3].Value) + 1;
        return board;
    }

    /// <summary>The longest line of one kind through the cell.</summary>
    public static int Line(int[,] b, int x, int y)
    {
        int across = 1, up = 1;
        for (int i = x - 1; i >= 0 && b[i, y] == b[x, y]; i--) across++;
        for (int i = x + 1; i < 7 && b[i, y] == b[x, y]; i++) across++;
        for (int j = y - 1; j >= 0 && b[x, j] == b[x, y]; j--) up++;
        for (int j = y + 1; j < 6 && b[x, j] == b[x, y]; j++) up++;
        return Math.Max(across, up);
    }

    /// <summary>A swap to the right or up after which the longest line through the swapped cells is `length` (0: none) and one of them is of `kind` (0: any).</summary>
    public static string Move(int[,] b, int length, int kind = 0)
    {
        for (int x = 0; x < 7; x++)
            for (int y = 0; y < 6; y++)
                foreach (int[] d in new[] { new[] { 1, 0 }, new[] { 0, 1 } })
                {
                    int x2 = x + d[0], y2 = y + d[1];
                    if (x2 > 6 || y2 > 5) continue;
                    int[,] s = (int[,])b.Clone();
                    s[x, y] = b[x2, y2]; s[x2, y2] = b[x, y];
                    int best = Math.Max(Line(s, x, y), Line(s, x2, y2));
                    int made = Line(s, x, y) >= Line(s, x2, y2) ? s[x, y] : s[x2, y2];
                    if ((length == 0 ? best < 3 : best == length) && (kind == 0 || made == kind)) return "gem" + x + "," + y + " gem" + x2 + "," + y2;
                }
        return null;
    }
}

public class BoardTests
{
    readonly ITestOutputHelper output;
    public BoardTests(ITestOutputHelper output) { this.output = output; }

    [Fact]
    public void Scratch()
    {
        Host host = Battle.Start(1, "Slime-Green 60 30 0 3 3 10 2 2 20 100", "Wood-Yellow 90 40 0 4 0 0 3 0 30 0");
        int[,] b = Battle.Read(host);
        output.WriteLine("4: " + Battle.Move(b, 4) + " 3:" + Battle.Move(b, 3) + " 0:" + Battle.Move(b, 0));
        string mv = Battle.Move(b, 3);
        output.WriteLine(host.Execute("drag " + mv));
        host.Wait(0.1f);
        output.WriteLine(host.Look());
        host.Wait(3);
        output.WriteLine(host.Look());
        foreach (var e in Debug.exceptions) output.WriteLine(e.ToString());
    }
}
