// The Level scene (the battle): the Main Camera (world units, 5x the UI camera's size) shows the hero, the monsters and
// the background wheels; the UI camera (pixels under the UI root) shows the match-3 board, the bars, buttons and panels.
using System;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The order matters: SanxiaoPrefab turns a name's index plus one into its CandyType, so
    /// "sword" is type 1 and "coin" is type 3.
    /// </summary>
    static readonly string[] gemNames = { "sword", "shield", "coin", "crystal", "heart", "goldbrick" };
    /// <summary>
    /// Gems come first, which lets LevelBoard take the first six prefabs as the board's candy
    /// prefabs.
    /// </summary>
    static readonly string[] sanxiaoPool = gemNames.Concat(new[] { "compose", "bigClear2", "smallclear", "FireExp", "ice", "fog", "fire", "du" }).ToArray();
    /// <summary>
    /// TuoweiPrefab shapes each entry by its prefix. Names starting "piaozi" become labels and
    /// names starting "tuowei" become trails. The rest, "skillTuowei..." included, are plain
    /// sprites.
    /// </summary>
    static readonly string[] tuoweiPool = { "tuoweired", "tuoweiblue", "tuoweigold", "tuoweigreen", "tuoweiceng", "skillTuoweiBlue",
        "skillTuoweiRed", "skillTuoweiGreen", "dropbaoxiang", "AddBaoxiangBuff", "piaoziDun", "piaozigold", "piaozixue" };

    static void Level()
    {
        // The GameCtrl sits on the camera tagged MainCamera, which is how GuideZhandou finds it
        // through Camera.main; its view size of 5 is five times the UI camera's size of 1.
        Camera main = Build.Camera("Main Camera", "MainCamera", 5);
        main.gameObject.With<AudioSource>();
        GameCtrl ctrl = main.gameObject.With<GameCtrl>();
        main.gameObject.With<PlayMusic>();
        // The UI root must exist before the board, because the board is parented under it and
        // takes its uicamera from it.
        GameObject ui = Build.UIRoot();
        // LevelWorld runs before LevelBoard, which places the board's BuffPoint under ctrl.Bg.
        LevelWorld(ctrl);
        SanXiaoController board = LevelBoard(ui, ctrl);
        LevelBars(ui, ctrl);
        LevelButtons(ui, ctrl);
        LevelPassMap(ui, ctrl, board);
        LevelEndPanels(ui, ctrl);
    }

    /// <summary>The battlefield: spawn points, the background wheels, the rage cut-in and the exit fade.</summary>
    static void LevelWorld(GameCtrl ctrl)
    {
        // All the world objects below hang under Bg, in world units.
        GameObject bg = Build.Node("Bg");
        ctrl.Bg = bg.transform;
        // The three wheel layers share one position, (0, -3), and differ only in texture.
        Func<string, GameObject> wheel = name => Build.Shown(name, bg, "Level/" + name, 0, -3);
        ctrl.bkFar = wheel("bkFar");
        ctrl.bkMidel = wheel("bkMidel");
        ctrl.bkFront = wheel("bkFront");
        // Both hero spawn points share (-1.4, 1.6); the two monster points mirror them at x = 1.4,
        // and the boss point sits at (1.3, 1.8).
        ctrl.heroBoyToCreate = Build.Node("HeroBoyPoint", bg, -1.4f, 1.6f).transform;
        ctrl.heroToCreare = Build.Node("HeroGirlPoint", bg, -1.4f, 1.6f).transform;
        ctrl.monTransform = new[] { Build.Node("MonsterPoint", bg, 1.4f, 1.6f).transform, Build.Node("MonsterPoint1", bg, 1.4f, 1.6f).transform,
            Build.Node("BossPoint", bg, 1.3f, 1.8f).transform };

        // The rage cut-in: shown when a rage starts, it hides itself (clip event hide) so that the next rage can start.
        GameObject icon = Build.Node("angerIcon", null, 0, 2.5f).Inactive();
        // FadeIN grows the icon from scale zero over 0.3 s when a script plays it by name.
        Build.Tween(icon, "FadeIN", iTweenEvent.TweenType.ScaleFrom, "scale", Vector3.zero, "time", 0.3f);
        icon.With<SetAniActive>();
        // The single looping clip fires "hide" at its end, 1 s in, which SetAniActive is there to
        // receive.
        Build.Clips(icon.With<Animator>(), "show", Build.Clip(1f, true).Event(1f, "hide"));
        ctrl.angerIcon = icon;
        ctrl.HeroAngerIcon = Build.Sprite(Build.Node("HeroAngerIcon", icon), "Weapon/nan/男头像");

        GameObject white = Build.Shown("WhiteSpriteOut", null, "Level/White").Inactive();
        // The fade's from and to are 0 and 1; the object stays hidden until a script shows it.
        white.With<BlackSpriteOut>(b => { b.from = 0; b.to = 1; });
        ctrl.WhiteSpriteOut = white;
    }

    /// <summary>The 7x6 board (tag chessBoard) and its pools. Gems are named by cell, "gem3,2" = column 3, row 2 (row 0 at the bottom).</summary>
    static SanXiaoController LevelBoard(GameObject ui, GameCtrl ctrl)
    {
        // The pool is tagged "pool" and is also the candyPool the board puts gems under, so
        // GemNames on it renames the live gems.
        GameObject pool = Build.Node("sanxiaopool", ui);
        pool.tag = "pool";
        SpawnPool gems = pool.With<SpawnPool>(p => { p.poolName = "sanxiaopool"; p.prefabs = PoolPrefabs(sanxiaoPool, SanxiaoPrefab); });
        pool.With<GemNames>();
        Build.Node("tuoweiPool", ui).With<SpawnPool>(p => { p.poolName = "tuoweiPool"; p.prefabs = PoolPrefabs(tuoweiPool, TuoweiPrefab); });

        GameObject chessBoard = Build.Node("ChessBoard", ui);
        chessBoard.tag = "chessBoard";
        chessBoard.With<AudioSource>();
        Build.Node("SkillSound", chessBoard).With<AudioSource>();
        // The "no moves left" reminder waits hidden below the board, at y = -300.
        GameObject remind = Build.Node("remindPaperBk", chessBoard, 0, -300).Inactive();
        GameObject recreat = Build.Label("recreatRemind", remind, "没有可以消除的了，重新排列").gameObject;
        recreat.With<RemindFade>();
        // Build.With applies these fields before the board's Awake, so the board starts with its
        // full setup.
        SanXiaoController board = chessBoard.With<SanXiaoController>(s =>
        {
            // Seven empty clip slots; nothing is assigned to them here.
            s.soundCommend = new AudioClip[7];
            // Takes six prefabs, the length of gemNames, which are exactly the gems because
            // sanxiaoPool begins with gemNames.
            s.candyPre = gems.prefabs.Take(gemNames.Length).Select(t => t.gameObject).ToArray();
            s.maxcolumn = 7;
            s.maxrow = 6;
            s.origionPoint = Build.Node("origionPoint", chessBoard, -270, -515).transform;
            s.SwapSpeed = 0.2f;
            s.FallingSpeed = 0.3f;
            // These six chances add to 1.00: 0.03 × 3 + 0.35 + 0.3 + 0.26.
            s.gongjidazhaoPro = s.fangyudazhaoPro = s.jinbidazhaoPro = 0.03f;
            s.gongjiPro = 0.35f;
            s.fangyuPro = 0.3f;
            s.jinbiPro = 0.26f;
            s.xiaochuDely = s.fallingDely = 0.2f;
            s.composeDely = 0.3f;
            // All four hazards are given a life of 3.
            s.iceLife = s.duLife = s.fireLife = s.fogLife = 3;
            s.candyPool = pool.transform;
            // Sits in world units under Bg at (-1.4, 1), just below the hero spawn point at y =
            // 1.6.
            s.buffButtom = Build.Node("BuffPoint", ctrl.Bg.gameObject, -1.4f, 1f).transform;
            // The hero's number floats on the left at x = -160 and the monster's on the right at x
            // = 160, both at y = 250.
            s.heropiaozishanghai = Damage("HeroDamage", ui, -160);
            s.monsterpiaozishanghai = Damage("MonsterDamage", ui, 160);
            s.recreatRemind = recreat;
            s.remindPaperBk = remind;
            // Finds the one camera that Build.UIRoot created under the UI root.
            s.uicamera = ui.GetComponentInChildren<Camera>();
        });
        ctrl.sanxiaocontroller = board;
        return board;
    }

    static Transform Damage(string name, GameObject ui, float x)
    {
        // Starts hidden, and the same fanxiang value is given to the pooled piaozi numbers.
        GameObject label = Build.Label(name, ui, "", x, 250).gameObject.Inactive();
        label.With<PiaoziAni>(p => p.fanxiang = 1);
        return label.transform;
    }

    /// <summary>Hero and monster bars (found by tag or as the shield label's parent), labels and the monster's attack icons.</summary>
    static void LevelBars(GameObject ui, GameCtrl ctrl)
    {
        Func<string, string, float, float, string, UILabel> bar = (name, tag, x, y, label) =>
        {
            GameObject b = Build.Node(name, ui, x, y);
            b.tag = tag;
            // A labelled bar starts full (value 1), and one without a label starts empty (value
            // 0).
            b.With<UISlider>(s => s.value = label == null ? 0 : 1);
            // Returns the bar's label, or null for a bar without one, such as MonCD.
            return label == null ? null : Build.Label(label, b);
        };
        bar("HeroHealth", "HeroHealth", -160, 120, "HeroBloodLabel");
        // ctrl.defLab is the label; the tutorial gets the bar itself as its parent.
        ctrl.defLab = bar("DefBar", "Untagged", -160, 90, "DefLabel");
        ctrl.angerLab = bar("AngerBar", "AngerBar", -160, 60, "AngerLabel");
        bar("MonHealth", "MonHealth", 160, 120, "MonHealthLabel");
        bar("MonCD", "MonCD", 160, 90, null);
        ctrl.LevelProgress = Build.Label("LevelProgress", ui, "", 0, 540);
        ctrl.MonLevelLab = Build.Label("MonLevelLab", ui, "", 160, 510);
        // The level and name labels sit at the same point, (160, 510).
        ctrl.MonNamelab = Build.Label("MonNamelab", ui, "", 160, 510);
        string[] icons = { "HitIcon", "IceIcon", "FireIcon", "PoisonIcon", "FogIcon" };
        // Of the five attack-type icons, only the first, HitIcon, starts shown.
        ctrl.MonHitType = icons.Select((n, i) => { GameObject g = Build.Pic(n, ui, n, 270, 450); return i == 0 ? g : g.Inactive(); }).ToArray();
        ctrl.SkillName = Build.Label("SkillName", ui, "", 160, 420);
        // Inactive hides the object in place, so its return value can go unused.
        ctrl.SkillName.gameObject.Inactive();
        ctrl.WillDieRedSprite = Build.Pic("WillDieRedSprite", ui, "WillDieRed").Inactive();
    }

    /// <summary>Pause (book with resume, buy, exit), rage, anger potion with its shop book, and the emergency heal.</summary>
    static void LevelButtons(GameObject ui, GameCtrl ctrl)
    {
        ctrl.BtnGamePause = Build.Button("BtnGamePause", ui, 260, 540);
        // The pause book gets a Top and a Body but no Buttom.
        ctrl.PauseBook = Build.Book("PauseBook", ui, buttom: false); // BtnResumeClick reads its Top
        GameObject body = ctrl.PauseBook.Body;
        ctrl.BtnResume = Build.Button("BtnResume", body, 0, 100);
        ctrl.BtnBuy = Build.Button("BtnBuy", body, 0, 0);
        ctrl.BtnExit = Build.Button("BtnExit", body, 0, -100);
        // The Body collider is 2272 pixels square, twice the 1136 span, so it covers everything.
        // At depth 10 it is deeper than widgetless board buttons, which sit at 0, so Host.Click
        // reports them as covered. At depth 11 its own buttons stay above it. While the book is
        // closed its Body is hidden, so it covers nothing.
        body.With<BoxCollider>(c => c.size = new Vector3(2272, 2272, 1)); // a modal book: it covers the board, under its own buttons
        body.With<UIWidget>(w => w.depth = 10);
        foreach (GameObject g in new[] { ctrl.BtnResume.gameObject, ctrl.BtnBuy.gameObject, ctrl.BtnExit.gameObject }) g.With<UIWidget>(w => w.depth = 11);

        GameObject rage = Build.Button("BtnAnger", ui, -230, 20).gameObject;
        rage.With<BtnAnger>();
        // Giving the rage button its own sprite sets its Depth from that sprite, not from its
        // children.
        rage.With<UISprite>(s => s.spriteName = "BtnAnger"); // GuideZhandou raises the rage button's and the potion icon's (child 0) sprites
        ctrl.fireNuqi = Build.Pic("fireNuqi", rage, "fireNuqi").Inactive();
        GameObject flash = ctrl.tanyishan = Build.Node("tanyishan", rage).Inactive();
        flash.With<ShanDespear>(s => { s.fireAni = ctrl.fireNuqi; s.gameController = ctrl; });
        // The flash loops, and its Despear event fires at 0.4 s, the clip's end.
        Build.Clips(flash.With<Animator>(), "flash", Build.Clip(0.4f, true).Event(0.4f, "Despear"));

        BookCtr angerBook = Build.Book("AngerBook", ui, top: false, buttom: false);
        // Btn is the book's close button; the buy button is handed to AngerPanel instead.
        angerBook.Btn = Build.Button("BtnCloseAnger", angerBook.Body, 200, 150).gameObject;
        UIButton buy = Build.Button("BtnBuyAnger", angerBook.Body, 0, 0);
        angerBook.gameObject.With<AngerPanel>(p => p.BtnAnger = buy);
        GameObject potion = Build.Button("AddAnger", ui, -120, 20).gameObject;
        potion.With<AddAnger>(a => a.AngerBook = angerBook);
        // The icon must be created before HasAngerNum, so that it is the potion button's child 0.
        Build.Pic("Icon", potion, "AngerPotion");
        ctrl.HasAngerNum = Build.Label("HasAngerNum", potion);

        // The heal button starts hidden at (-250, 100).
        ctrl.BtnAddBlood = Build.Button("BtnAddBlood", ui, -250, 100).gameObject.Inactive();
        ctrl.DiamondNum = Build.Label("DiamondNum", ui, "-10").gameObject.Inactive();
        ctrl.DiamondNum.With<TweenAlpha>(t => { t.from = 1; t.to = 0; });
        // The "-10" rises from y = 140 to y = 200 above the heal button while fading from alpha 1
        // to 0.
        ctrl.DiamondNum.With<TweenPosition>(t => { t.from = new Vector3(-250, 140, 0); t.to = new Vector3(-250, 200, 0); });
    }

    /// <summary>The progress-map scroll shown between monsters (passPanel, the parent of FallingMap).</summary>
    static void LevelPassMap(GameObject ui, GameCtrl ctrl, SanXiaoController board)
    {
        // The panel starts hidden.
        ctrl.passPanel = Build.Node("passPanel", ui).Inactive();
        GameObject paper1, paper2;
        GameObject map = Scroll("FallingMap", ctrl.passPanel, "map", out paper1, out paper2);
        map.With<AudioSource>();
        Func<string, int, Transform[]> points = (n, count) =>
        {
            GameObject m = Build.Node(n, map);
            return Enumerable.Range(0, count).Select(i =>
            {
                // Integer division spreads the points across x from -200 to 200: three give -200,
                // 0, 200, and four give -200, -67, 66, 200. The y value alternates -40, 40. With
                // counts of 3, 4 and 5, count - 1 is never zero.
                GameObject point = Build.Pic("Point" + (i + 1), m, "map/point", -200 + 400 * i / (count - 1), (i % 2) * 80 - 40);
                Build.Label((i + 1).ToString(), point, (i + 1).ToString());
                // Each point carries its number, named after that number, and a hidden boss mark.
                Build.Pic("boss", point, "map/boss").Inactive();
                return point.transform;
            }).ToArray();
        };
        map.With<FallingMap>(f =>
        {
            f.completeFallingTime = 1f;
            f.walkTime = 1f;
            f.paper1 = paper1;
            f.paper2 = paper2;
            f.ThreePoints = points("ThreePointMap", 3);
            f.FourPoints = points("FourPointsMap", 4);
            f.FivePoints = points("FivePointsMap", 5);
            // Each map container is recovered as the parent of its first point.
            f.ThreePointMap = f.ThreePoints[0].parent.gameObject;
            f.FourPointsMap = f.FourPoints[0].parent.gameObject;
            f.FivePointsMap = f.FivePoints[0].parent.gameObject;
            f.chess = Build.Pic("chess", map, "map/chess").transform;
            f.sounds = new AudioClip[2];
            f.sanxiaocontroller = board;
        });
    }

    /// <summary>A falling scroll (FallingMap, FallingSuccess, FallingFaild): a clipping panel, its "buttom" mark and two hidden papers.</summary>
    static GameObject Scroll(string name, GameObject parent, string art, out GameObject paper1, out GameObject paper2)
    {
        GameObject scroll = Build.Node(name, parent);
        // Clips to a 560 × 583 region around the scroll's centre.
        scroll.With<UIPanel>(p => p.baseClipRegion = new Vector4(0, 0, 560, 583));
        Build.Node("buttom", scroll, 0, -250);
        // Both papers start hidden: paper1 at y = 250 and paper2 at the centre.
        paper1 = Build.Pic("paper1", scroll, art + "/paper1", 0, 250).Inactive();
        paper2 = Build.Pic("paper2", scroll, art + "/paper2").Inactive();
        return scroll;
    }

    /// <summary>Victory: the scroll (FallingSuccess) drops, then successAni's clip calls showLabel, which shows the counters
    /// (GoldNumTo, ExpNumTo), the chests and the buttons; the gift book (SucessBuy) opens after 1.5 s. Defeat: the scroll
    /// (FallingFaild, tag FailedButtom) drops and shows revive, give up and get stronger; no cross opens the revive book.
    /// Uses ctrl.sanxiaocontroller and ctrl.WhiteSpriteOut: call LevelWorld and LevelBoard first.</summary>
    static void LevelEndPanels(GameObject ui, GameCtrl ctrl)
    {
        // Every picture and text from these two helpers starts hidden.
        Func<string, GameObject, float, float, GameObject> pic = (n, parent, x, y) => Build.Pic(n, parent, "end/" + n, x, y).Inactive();
        Func<string, GameObject, float, float, string, UILabel> text = (n, parent, x, y, t) =>
        {
            UILabel l = Build.Label(n, parent, t, x, y);
            l.gameObject.SetActive(false);
            return l;
        };
        GameObject paper1, paper2;

        GameObject win = ctrl.sucessPanel = Build.Node("sucessPanel", ui).Inactive();
        GameObject scroll = Scroll("FallingSuccess", win, "end", out paper1, out paper2);
        GameObject ani = Build.Node("successAni", win, 0, 150).Inactive();
        Build.Clips(ani.With<Animator>(), "show", Build.Clip(0.5f).Event(0.5f, "showLabel"));
        // The array order is not left to right: star1 is at the centre, star2 at +80, star3 at
        // -80, star4 at -40 and star5 at +40.
        GameObject[] stars = { pic("star1", ani, 0, 80), pic("star2", ani, 80, 80), pic("star3", ani, -80, 80), pic("star4", ani, -40, 80), pic("star5", ani, 40, 80) };
        GameObject rewards = Build.Node("Rewards", ani, 105, -80);
        UILabel exp = text("exp", rewards, -260, 0, "经验"), expValue = text("ExpValue", rewards, -180, 0, "+0"), goldValue = text("GoldValue", rewards, 20, 0, "+0");
        expValue.gameObject.With<ExpNumTo>();
        goldValue.gameObject.With<GoldNumTo>();
        // Gold and chest are kept as their UISprites, which StartShowLabel and FallingSuccess
        // take.
        UISprite gold = pic("gold", rewards, -60, 0).GetComponent<UISprite>(), chest = pic("baoxiang", rewards, 140, 0).GetComponent<UISprite>();
        UILabel chestLabel = Build.Label("ChestLabel", chest.gameObject);
        UIButton yes = Build.Button("BtnYes", ani, -200, -200), again = Build.Button("BtnAgain", ani, 0, -200), back = Build.Button("BtnBack", ani, 200, -200);
        Build.Label("Label", back.gameObject, "返回主城"); // the battle tutorial raises it (GuideManager.successButtomLabel)
        // All three buttons start hidden, for StartShowLabel to reveal.
        foreach (UIButton b in new[] { yes, again, back }) b.gameObject.SetActive(false);
        ani.With<SucessPanel>();
        ani.With<StartShowLabel>(s => { s.exp = exp; s.expValue = expValue; s.gold = gold; s.goldValue = goldValue; s.baoxiang = chest; s.confirm = yes; s.replay = again; s.bianqiang = back; });

        BookCtr gift = Build.Book("GiftBook", win, top: false, buttom: false);
        GameObject body = gift.Body;
        UIButton buy = Build.Button("BtnBuyGift", body, -100, -200), cancel = Build.Button("BtnCancle", body, 100, -200);
        gift.gameObject.With<SucessBuy>(s =>
        {
            s.BtnBuy = buy;
            s.BtnCancle = cancel;
            s.Icon = Build.Node("Icon", body, 0, 100).With<UISprite>();
            s.ItemName = Build.Label("ItemName", body);
            s.ItemNum = Build.Label("ItemNum", body);
            s.labname = Build.Label("ItemInfo", body);
        });
        GameObject black = Build.Shown("BlackSpriteOut", null, "Level/Black").Inactive();
        // With runs the setter immediately, so paper1 and paper2 are read here, before the failure
        // scroll reuses the same variables.
        scroll.With<FallingSuccess>(f =>
        {
            f.completeFallingTime = 1;
            f.paper1 = paper1; f.paper2 = paper2;
            f.BuyObj = gift.gameObject; f.successAni = ani; f.BtnYes = yes; f.BlackSpriteOut = black;
            f.exp = exp; f.expValue = expValue; f.gold = gold; f.goldValue = goldValue; f.ChestLabel = chestLabel; f.baoxiang = chest;
            f.star1 = stars[0]; f.star2 = stars[1]; f.star3 = stars[2]; f.star4 = stars[3]; f.star5 = stars[4];
            f.sanxiaocontroller = ctrl.sanxiaocontroller;
        });

        GameObject lose = ctrl.failedPanel = Build.Node("failedPanel", ui).Inactive();
        scroll = Scroll("FallingFaild", lose, "end", out paper1, out paper2);
        // Reuses the scroll variable; the success scroll is already fully set up.
        scroll.tag = "FailedButtom";
        GameObject failed = Build.Node("faildAnimation", lose, 0, 150).Inactive();
        UIButton revive = Build.Button("BtnFuhuo", failed, -200, -200);
        ctrl.HasReLiveCrossNum = Build.Label("HasReLiveCrossNum", revive.gameObject);
        // The revive book is built under the UI root, not under failedPanel.
        BookCtr fuhuoBook = Build.Book("FuhuoBook", ui, top: false, buttom: false);
        fuhuoBook.Btn = Build.Button("BtnCloseFuhuo", fuhuoBook.Body, 200, 150).gameObject;
        UIButton pay = Build.Button("BtnBuyFuhuo", fuhuoBook.Body, 0, -200);
        fuhuoBook.gameObject.With<FuhuoPanel>(p => p.Fuhuo = pay);
        scroll.With<FallingFaild>(f =>
        {
            f.completeFallingTime = 1;
            f.paper1 = paper1; f.paper2 = paper2;
            f.fuhuoBook = fuhuoBook; f.faildAnimation = failed; f.buttonFuhuo = revive.gameObject;
            // These buttons are created inside the setter, so they exist before FallingFaild's
            // Awake runs.
            f.BtnYes = Build.Button("BtnYes", failed, 0, -200);
            f.BtnBianqiang = Build.Button("BtnBianqiang", failed, 200, -200);
            f.sanxiaocontroller = ctrl.sanxiaocontroller;
            f.WhiteSpriteOut = ctrl.WhiteSpriteOut;
        });
    }

    /// <summary>A pool's prefabs: assets (in no scene) that the SpawnPool copies.</summary>
    static List<Transform> PoolPrefabs(string[] names, Func<string, GameObject> build)
    {
        // BuildAsset keeps the built objects out of the scene, so only the pools' copies appear in
        // play.
        return names.Select(n => Engine.BuildAsset(() => build(n)).transform).ToList();
    }

    /// <summary>The sanxiaopool's prefabs: gems, then effects and hazard overlays.</summary>
    static GameObject SanxiaoPrefab(string n)
    {
        GameObject g = Build.Node(n);
        // Non-gems give an index of -1 and so a kind of 0: "coin" gives 3, while "ice" gives 0.
        int kind = Array.IndexOf(gemNames, n) + 1;
        if (kind > 0)
        {
            g.With<Candy>(c => c.type = (CandyType)kind);
            g.With<UISprite>(s => s.spriteName = n);
            // Each gem gets a 98 × 95 pixel collider, so a player can click or drag it.
            g.With<BoxCollider>(c => c.size = new Vector3(98, 95, 1));
            // Only these two gem types get a child slider.
            if (kind == (int)CandyType.dun || kind == (int)CandyType.xue) Build.Node("slider", g).With<UISlider>();
        }
        else if (n == "compose") g.With<AudioSource>();
        else if (n == "ice" || n == "fog" || n == "fire" || n == "du") g.With<UISprite>(s => s.spriteName = n);
        // These checks stand outside the if-else chain, so "fire" and "du" also get their effect
        // children on top of their sprites.
        if (n == "fire") Build.Node("FireEffect", g).With<DuDespear>();
        if (n == "du")
        {
            GameObject exp = Build.Node("DuExp", g).Inactive();
            exp.With<DuDespear>();
            // The burst starts hidden, and its looping clip fires setDespear at 0.5 s, its end.
            Build.Clips(exp.With<Animator>(), "boom", Build.Clip(0.5f, true).Event(0.5f, "setDespear"));
        }
        return g;
    }

    /// <summary>The tuoweiPool's prefabs: trails, chests and buffs, and floating numbers.</summary>
    static GameObject TuoweiPrefab(string n)
    {
        GameObject g = Build.Node(n);
        // Floating numbers are labels with no sprite, so they return before the sprite is added.
        if (n.StartsWith("piaozi"))
        {
            g.With<UILabel>();
            g.With<PiaoziAni>(p => p.fanxiang = 1);
            return g;
        }
        g.With<UISprite>(s => s.spriteName = n);
        // Sprites whose names don't start with "tuowei", "skillTuowei..." among them, stop here
        // with no trail parts.
        if (!n.StartsWith("tuowei")) return g;
        g.With<Tuowei>();
        Build.Node("trail", g).With<TrailRenderer>();
        // Trails carry a hidden animated buff child and a hidden animated exp child.
        GameObject buff = Build.Node("buff", g).Inactive();
        buff.With<Animator>();
        buff.With<AudioSource>();
        Build.Node("exp", g).Inactive().With<Animator>();
        return g;
    }

    static void LevelPrefabs()
    {
        // A foreach variable is new on each pass in C#, so each builder keeps its own hero name.
        foreach (string sex in new[] { "HeroBoy", "HeroGirl" }) Engine.RegisterPrefab("Prefabs/" + sex, () => HeroPrefab(sex));
        Engine.RegisterPrefab("Prefabs/Slime", () => MonsterPrefab("Slime", typeof(ChangeSlime)));
        Engine.RegisterPrefab("Prefabs/Wood", () => MonsterPrefab("Wood", typeof(ChangeWood)));
        // The level-up (shown by ExpNumTo) and revive effects at the hero: each hides itself when its clip ends.
        foreach (string n in new[] { "Upgread", "Fuhuo" })
            Engine.RegisterPrefab("Prefabs/" + n, () =>
            {
                // Both effects are placed at the hero spawn point, (-1.4, 1.6).
                GameObject e = Build.Shown(n, null, "Effect/" + n, -1.4f, 1.6f);
                e.With<SetAniActive>();
                Build.Clips(e.With<Animator>(), "play", Build.Clip(1f, true).Event(1f, "hide"));
                // Upgread's copy starts hidden and Fuhuo's starts shown.
                return n == "Upgread" ? e.Inactive() : e;
            });
        foreach (string colour in new[] { "蓝色", "红色", "绿色" })
            Engine.RegisterPrefab("Prefabs/怪物技能" + colour, () => Build.Shown("怪物技能" + colour, null, "Effect/" + colour));
    }

    /// <summary>Prefabs/HeroBoy|HeroGirl: the child of the same name carries the hero's scripts and animations.</summary>
    static GameObject HeroPrefab(string sex)
    {
        GameObject root = Build.Node(sex);
        // The child shares the root's name, so paths read "HeroBoy/HeroBoy".
        GameObject hero = Build.Node(sex, root);
        Build.Sprite(hero, "Hero/" + sex);
        hero.With<AudioSource>();
        hero.With<HeroSound>(s => s.Sound = new AudioClip[10]);
        hero.With<HeroHealth>();
        hero.With<AngerBar>(a => a.maxAnger = 100);
        hero.With<HeroDefHealth>();
        hero.With<Hero>();
        // One clip object serves all three attacks: at 0.3 s it fires HitMonster, at 0.6 s
        // SkillEnd, and at 0.7 s it returns to idle.
        AnimationClip atk = Build.Clip(0.7f, false, "idle").Event(0.3f, "HitMonster").Event(0.6f, "SkillEnd");
        // "die" has no next state and does not loop, so it holds its state, and "walk" and "idle"
        // loop.
        Build.Clips(hero.With<Animator>(), "idle", Build.Clip(1f, true), "atk1", atk, "atk2", atk, "atk3", atk,
            "skill", Build.Clip(1.3f, false, "idle").Event(0.6f, "HitMonster").Event(1.2f, "SkillEnd"),
            "hit", Build.Clip(0.3f, false, "idle"), "die", Build.Clip(1f), "walk", Build.Clip(0.5f, true), "win", Build.Clip(1f, false, "idle"));
        GameObject effect = Build.Shown("HeroAngerButtomEffect", hero, "Hero/angerEffect", 0, -0.5f).Inactive();
        // Starts at scale zero; ScaleIn grows it to full size over 0.3 s, and ScaleOut shrinks it
        // back.
        effect.transform.localScale = Vector3.zero;
        Build.Tween(effect, "ScaleIn", iTweenEvent.TweenType.ScaleTo, "scale", Vector3.one, "time", 0.3f);
        Build.Tween(effect, "ScaleOut", iTweenEvent.TweenType.ScaleTo, "scale", Vector3.zero, "time", 0.3f);
        return root;
    }

    /// <summary>Prefabs/Slime|Wood: the child carries the monster's scripts and animations; its Body gets recoloured.</summary>
    static GameObject MonsterPrefab(string kind, Type recolour)
    {
        GameObject root = Build.Node(kind);
        GameObject mon = Build.Node(kind, root);
        // Only the Body child gets the recolouring component passed in as a type.
        Build.Shown("Body", mon, "Monster/" + kind).AddComponent(recolour);
        GameObject skill = Build.Node("Skill", mon, 0, 0.8f).Inactive();
        mon.With<AudioSource>();
        mon.With<MonsterSound>(s => s.MonsterClips = new AudioClip[2]);
        mon.With<Health>();
        mon.With<CoolDown>();
        mon.With<Monster>(m => m.SkillObject = skill);
        // "idle" fires IsIdle at 0 s, and "die" fires Die at its end, 1 s in. In "hit",
        // MonDajiSound and HitEvent both fire at 0.4 s.
        Build.Clips(mon.With<Animator>(), "jump", Build.Clip(0.5f, false, "idle").Event(0f, "JumpOutSound"),
            "idle", Build.Clip(1f, true).Event(0f, "IsIdle"),
            "hit", Build.Clip(0.8f, false, "idle").Event(0.05f, "HitStartEvent").Event(0.4f, "MonDajiSound").Event(0.4f, "HitEvent").Event(0.75f, "HitEnd"),
            "skill", Build.Clip(1f, false, "idle").Event(0.5f, "SkillEvent").Event(0.95f, "SkillEnd"),
            "ishit", Build.Clip(0.3f, false, "idle"), "die", Build.Clip(1f).Event(1f, "Die"));
        return root;
    }
}

/// <summary>Names each gem on the board after its cell, "gem&lt;column&gt;,&lt;row&gt;" (row 0 at the bottom), so that a player can name it.</summary>
class GemNames : MonoBehaviour
{
    void LateUpdate()
    {
        // Runs in LateUpdate, after the frame's updates, so each name follows its gem's current
        // column and row after a swap or a fall; Host.Find can then reach it as, for example,
        // "gem3,2".
        foreach (Candy c in GetComponentsInChildren<Candy>()) c.name = "gem" + c.column + "," + c.row;
    }
}
