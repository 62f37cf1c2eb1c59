using System;
using System.Linq;
using System.Reflection;
using PathologicalGames;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>What a player reads off the Level scene. Gems are named by cell: gem3,2 is column 3 (from the left), row 2
/// (from the bottom); `look` shows each with its sprite, and `drag gem3,2 gem4,2` swaps two neighbours.</summary>
static class Battle
{
    /// <summary>
    /// The index plus one is the kind number used in layouts and by Read, so 1 is sword and 6 is
    /// gold brick. A sprite not in this list reads as 0.
    /// </summary>
    public static readonly string[] Kinds = { "sword", "shield", "coin", "crystal", "heart", "goldbrick" };

    /// <summary>
    /// The same field order as Start's format: hit cooldown 3, skill 3 with cooldown 2 on 2 gems,
    /// and a 100 % item chance.
    /// </summary>
    public const string Slime = "Slime-Green 60 30 0 3 3 10 2 2 20 100";

    // A level of two monsters in the format the world map builds (BtnSelectLevel), each "name health atk def hitCD skill skillDamage skillCD skillNums exp itemChance".
    public static Host Start(int seed, params string[] monsters)
    {
        Host host = new Host(seed);
        // Marks the guide complete before the scene loads.
        PlayerPrefs.SetString("completeGuide", "True");
        DataManager.CreateJNI();
        DataManager.hero_atk = 30; DataManager.hero_health = 500; DataManager.hero_def_health = 100; DataManager.hero_def = 20;
        DataManager.HaveGold = DataManager.HaveExp = DataManager.HaveChest = 0;
        DataManager.LevelName = 1;
        DataManager.BianQiang = false;
        string[] keys = { "name", "health", "atkNum", "defNum", "hitCD", "skillType", "skillDamage", "skillCD", "skillNums", "exp", "itemChance" };
        LitJson.JsonData level = new LitJson.JsonData();
        level["background"] = "map2";
        level["monster"] = new LitJson.JsonData();
        for (int i = 0; i < monsters.Length; i++)
        {
            LitJson.JsonData m = new LitJson.JsonData();
            string[] v = monsters[i].Split(' ');
            // Each monster string needs at least the 11 fields named in keys, or this indexes past
            // its end. Every value is stored as a string.
            for (int k = 0; k < keys.Length; k++) m[keys[k]] = v[k];
            // The monsters are keyed monster0, monster1, … in the order given, which is the order
            // they fight.
            level["monster"]["monster" + i] = m;
        }
        DataManager.LevelData = level.ToJson();
        Engine.LoadScene("Level");
        // Gives the Level scene time to build and deal its board before tests read it.
        host.Wait(2.5f);
        return host;
    }

    /// <summary>The board as the player sees it: kind 1..6 by [column, row], 0 where no gem shows.</summary>
    public static int[,] Read(Host host)
    {
        // The board is 7 columns by 6 rows. The pattern reads single digits, which covers these
        // sizes.
        int[,] board = new int[7, 6];
        foreach (Match m in Regex.Matches(host.Look(), @"/gem(\d),(\d): sprite (\w+)"))
            board[int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)] = Array.IndexOf(Kinds, m.Groups[3].Value) + 1;
        return board;
    }

    /// <summary>The text a label shows, by its name.</summary>
    public static string Text(Host host, string name)
    {
        // The name goes into the pattern unescaped, so it must hold no regex metacharacters.
        Match m = Regex.Match(host.Look(), "/" + name + @": ""([^""]*)""");
        return m.Success ? m.Groups[1].Value : null;
    }

    /// <summary>Plays frames until the condition holds (true) or the time is up (false).</summary>
    public static bool Within(Host host, float seconds, Func<bool> condition)
    {
        // Counts 60 frames per second, so 2 s checks 120 times. The condition is checked before
        // each frame and once more after the last one.
        for (int i = 0; i < seconds * 60; i++, host.Frames(1)) if (condition()) return true;
        return condition();
    }

    /// <summary>Whether some gem is pulsing (scaled off its 0.9), as the hint makes it.</summary>
    public static bool Pulsing()
    {
        // Looks at every engine object rather than one host, so only one battle may be live.
        return Engine.Objects.Any(g => g.activeInHierarchy && g.GetComponent<Candy>() != null && Math.Abs(g.transform.localScale.x - 0.9f) > 0.01f);
    }

    /// <summary>For the rule tests: lays out the settled board ("row/row/..." top first, digits = kinds), as the controller keeps it.</summary>
    public static void Arrange(Host host, string layout)
    {
        string[] rows = layout.Split('/');
        SanXiaoController s = GameObject.FindGameObjectWithTag("chessBoard").GetComponent<SanXiaoController>();
        BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
        int[,] kinds = (int[,])typeof(SanXiaoController).GetField("candyKind", own).GetValue(s);
        GameObject[,] gems = (GameObject[,])typeof(SanXiaoController).GetField("mycandy", own).GetValue(s);
        SpawnPool pool = PoolManager.Pools["sanxiaopool"];
        for (int x = 0; x < 7; x++)
            for (int y = 0; y < 6; y++)
            {
                // The layout lists the top row first, so row y comes from rows[5 - y]. It needs 6
                // rows of 7 digits 1..6, because a 0 would index candyPre[-1].
                kinds[x, y] = rows[5 - y][x] - '0';
                // The old gem goes back to the pool before its cell is refilled, so the pool does
                // not grow.
                pool.Despawn(gems[x, y].transform);
                gems[x, y] = pool.Spawn(s.candyPre[kinds[x, y] - 1].name).gameObject;
                gems[x, y].GetComponent<Candy>().show(x, y, kinds[x, y], s.slotWidth, s.slotHeight, 1, 1);
                gems[x, y].transform.position = s.arrayToLocation(x, y);
            }
        host.Frames(1);
    }

    /// <summary>The longest line of one kind through the cell.</summary>
    public static int Line(int[,] b, int x, int y)
    {
        int across = 1, up = 1;
        // Runs both ways from the cell. In a row 1 1 1 2, the cell at column 1 counts 1 + 1 left +
        // 1 right = 3.
        for (int i = x - 1; i >= 0 && b[i, y] == b[x, y]; i--) across++;
        for (int i = x + 1; i < 7 && b[i, y] == b[x, y]; i++) across++;
        for (int j = y - 1; j >= 0 && b[x, j] == b[x, y]; j--) up++;
        for (int j = y + 1; j < 6 && b[x, j] == b[x, y]; j++) up++;
        return Math.Max(across, up);
    }

    /// <summary>A swap of two different gems, to the right or up, after which the longest line through the swapped cells is at least `length` (0: no line) and one of them is of `kind` (0: any).</summary>
    public static string Move(int[,] b, int length, int kind = 0)
    {
        for (int x = 0; x < 7; x++)
            for (int y = 0; y < 6; y++)
                foreach (int[] d in new[] { new[] { 1, 0 }, new[] { 0, 1 } })
                {
                    int x2 = x + d[0], y2 = y + d[1];
                    // Skips swaps off the board and swaps of the same kind, which would change
                    // nothing.
                    if (x2 > 6 || y2 > 5 || b[x, y] == b[x2, y2]) continue;
                    int[,] s = (int[,])b.Clone();
                    s[x, y] = b[x2, y2]; s[x2, y2] = b[x, y];
                    int best = Math.Max(Line(s, x, y), Line(s, x2, y2));
                    // The kind of the cell with the longer line. A tie counts the first cell.
                    int made = Line(s, x, y) >= Line(s, x2, y2) ? s[x, y] : s[x2, y2];
                    // Length 0 asks for a swap where neither cell reaches three, which the game
                    // swaps back. Cells are tried column by column, so the first match is always
                    // the same for a given board.
                    if ((length == 0 ? best < 3 : best >= length) && (kind == 0 || made == kind)) return "gem" + x + "," + y + " gem" + x2 + "," + y2;
                }
        // With no such swap, callers build "drag " with nothing after it.
        return null;
    }

    /// <summary>Plays a line of three or more made with a gem of `kind`, then waits 2 s for it to act.</summary>
    public static void Play(Host host, int kind)
    {
        host.Execute("drag " + Move(Read(host), 3, kind));
        host.Wait(2);
    }
}

public class BoardTests
{
    [Fact]
    public void TheBoardFillsSwapsBackClearsRefillsMakesSuperGemsAndHints()
    {
        Host host = Battle.Start(1, Battle.Slime);
        int[,] board = Battle.Read(host);
        for (int x = 0; x < 7; x++)
            for (int y = 0; y < 6; y++) Assert.True(board[x, y] > 0 && board[x, y] <= 3 && Battle.Line(board, x, y) < 3);

        host.Execute("drag " + Battle.Move(board, 0)); // no line: the two swap back
        host.Wait(1);
        Assert.Equal(board, Battle.Read(host));

        host.Execute("drag gem1,3 gem2,3"); // a sword dropped into column 1 makes four swords there
        host.Wait(3);
        int[,] after = Battle.Read(host);
        Assert.Equal(4, after[1, 2]); // the crystal sword made where the sword was dropped, fallen into the cleared cell below
        for (int x = 0; x < 7; x++)
            for (int y = 0; y < 6; y++) Assert.True(after[x, y] > 0 && Battle.Line(after, x, y) < 3); // refilled, cascades done

        Assert.False(Battle.Pulsing());
        Assert.True(Battle.Within(host, 4, Battle.Pulsing)); // 3 s idle: the gems of a move pulse
    }

    // Rule tests on laid-out boards, rows top first, digits are kinds (1 sword, 4 crystal, 5 heart, 6 gold brick).
    const string Four = "5465465/4654654/5465465/4654654/5415465/1151654";
    [Theory]
    [InlineData(Four, "gem2,1 gem2,0", "4/100")] // four in a row: a crystal sword where the sword went
    [InlineData("5465465/4654654/5465465/4654654/5415465/1151154", "gem2,1 gem2,0", "5/100")] // five in a row
    [InlineData("5465465/4654654/5465465/4614654/5415465/1151654", "gem3,0 gem2,0", "6/100")] // a row and a column of three cross there
    public void SwapsClearLinesMakeSuperGemsAndRefill(string layout, string drag, string anger)
    {
        Host host = Battle.Start(1, Battle.Slime);
        Battle.Arrange(host, layout);
        host.Execute("drag " + drag);
        host.Wait(2.5f);
        int[,] after = Battle.Read(host);
        Assert.Equal(anger, Battle.Text(host, "AngerLabel")); // each line: anger 3, 4 or 5 by its length
        // In all three layouts a crystal sword is left at gem2,0.
        Assert.Equal(4, after[2, 0]);
        for (int x = 0; x < 7; x++)
            for (int y = 0; y < 6; y++) Assert.True(after[x, y] > 0 && Battle.Line(after, x, y) < 3); // refilled, nothing left to clear
    }

    [Fact] // with no move left the board is dealt again; the old gems beside a cell (pairs of 2 and of 3 by gem0,2) bar nothing
    public void ABoardWithNoMoveLeftIsDealtAgain()
    {
        Host host = Battle.Start(4, Battle.Slime);
        Battle.Arrange(host, "6456456/3645645/3564564/6226456/5335645/4224564");
        host.Execute("drag gem6,5 gem6,4"); // no line: they swap back, and no move is found
        // The wait runs on a background thread so that a deal that never ends fails the join after
        // 10 s instead of hanging the test run.
        System.Threading.Thread deal = new System.Threading.Thread(() => host.Wait(3)) { IsBackground = true };
        deal.Start();
        Assert.True(deal.Join(10000)); // the deal ends (it once re-rolled for ever)
        int[,] board = Battle.Read(host);
        for (int x = 0; x < 7; x++)
            for (int y = 0; y < 6; y++) Assert.True(board[x, y] > 0 && board[x, y] <= 3 && Battle.Line(board, x, y) < 3);
    }
}
