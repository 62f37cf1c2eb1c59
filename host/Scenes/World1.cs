// The World1 scene: the world map with its level buttons, energy, gold and diamond shop, VIP and back buttons,
// the two guides and the intro scroll.
using UnityEngine;

public static partial class Scenes
{
    // One button a row of the level table (Data/convertcsv), in pixels under the UI root.
    static readonly Vector2[] worldLevelSpots =
        { new Vector2(-180, -380), new Vector2(120, -260), new Vector2(-120, -120), new Vector2(180, 10), new Vector2(-150, 150), new Vector2(130, 290) };

    static void World1()
    {
        Build.Camera("Main Camera", "MainCamera", 5);
        GameObject black = Build.Shown("BlackSprite", null, "World/black").Inactive();
        UILabel eneryLab = Build.Label("EneryLabel", black);
        black.With<WorldBlackSprite>(w => w.eneryLab = eneryLab);
        WorldScroll();

        GameObject ui = Build.UIRoot();
        ui.With<RecoveryEnery>();
        ui.With<ShowEnery>(s => { s.eneryLab = Build.Label("EneryCount", ui, "", -120, 500); s.timeLab = Build.Label("EneryTime", ui, "", -120, 460); });
        // One button per spot; adding a spot adds a level button.
        UIButton[] buttons = new UIButton[worldLevelSpots.Length];
        for (int n = 1; n <= buttons.Length; n++)
        {
            // n is one-based, so the names run 1-1-1 to 1-1-6 and each takes spot n - 1.
            UIButton b = buttons[n - 1] = Build.Button("1-1-" + n, ui, worldLevelSpots[n - 1].x, worldLevelSpots[n - 1].y);
            GameObject stars = Build.Node("Star", b.gameObject, 0, -60);
            // Three stars at x -40, 0 and 40 under each button.
            for (int i = 1; i <= 3; i++) Build.Pic("star" + i, stars, "star", 40 * i - 80, 0);
            b.gameObject.With<BtnSelectLevel>(s => s.blackSprite = black);
        }

        // The one box has no coins; the ten box has ten. Each shows its cost and gold as fixed
        // labels.
        GameObject oneBox = WorldGoldBox(ui, "onebox", 0, 150, "10", "1000");
        GameObject tenBox = WorldGoldBox(ui, "tenbox", 10, -200, "90", "10000");
        Build.Button("BtnGoldOne", ui, 40, 500).gameObject.With<BtnGoldOne>(b => b.onebox = oneBox);
        Build.Button("BtnGoldTen", ui, 120, 500).gameObject.With<BtnGoldTen>(b => b.tenbox = tenBox);
        string[] packs = { "Buy5", "Buy10", "Buy20", "Buy30" };
        // The diamond packs sit at x 100, 160, 220 and 280.
        for (int i = 0; i < packs.Length; i++) Build.Button(packs[i], ui, 100 + 60 * i, 420).gameObject.With<BtnBuyDiamond>();
        BookCtr vipBook = WorldBook(ui, "VIPBook", "VIP", "VIP卡：每天领取奖励");
        Build.Button("BtnVIP", ui, -250, 500).gameObject.With<BtnVIP>(v => v.vipBookCtr = vipBook);
        // Nothing here keeps the EneryBook; it carries the Book tag instead.
        WorldBook(ui, "EneryBook", "体力不足", "每20分钟恢复1点体力").gameObject.tag = "Book";
        Build.Button("BtnBack", ui, -250, -500).gameObject.With<BtnBack>();

        // Both guides point at level 1's button: the highest level of a player still in the guide.
        GameObject[] worldParts = WorldGuideParts(ui, "WorldGuide", -300);
        // Parts come back as sprite, frame, bubble and label. The sprite's parent is the guide
        // node, which is where the manager goes.
        worldParts[0].transform.parent.gameObject.With<WorldGuideManger>(g => { g.remindButton = buttons[0]; g.guideSprite = worldParts[0]; g.frame = worldParts[1]; g.qipao = worldParts[2]; g.qipaoLabel = worldParts[3]; });
        GameObject[] xuanguanParts = WorldGuideParts(ui, "XuanguanGuide", 300);
        // Only this guide's sprite gets an Animator with idle and fly.
        Build.Clips(xuanguanParts[0].With<Animator>(), "idle", Build.Clip(1f, true), "fly", Build.Clip(1f, true));
        xuanguanParts[0].transform.parent.gameObject.With<XuanguanGuide>(g => { g.secondButton = new[] { buttons[0].gameObject }; g.remindFrame = xuanguanParts[1].GetComponent<UISprite>(); g.guideSprite = xuanguanParts[0]; g.qipao = xuanguanParts[2]; g.qipaoLabel = xuanguanParts[3]; });
    }

    // A guide's sprite, its frame (faded out) and its bubble (hidden) with the bubble's label.
    static GameObject[] WorldGuideParts(GameObject ui, string name, float x)
    {
        GameObject guide = Build.Node(name, ui);
        GameObject frame = Build.Pic("Frame", guide, "frame");
        // The frame starts almost transparent.
        frame.GetComponent<UISprite>().alpha = 0.02f;
        GameObject qipao = Build.Node("Qipao", guide, 0, -250).Inactive();
        return new[] { Build.Pic("GuideSprite", guide, "guide", x, -500), frame, qipao, Build.Label("QipaoLabel", qipao).gameObject };
    }

    static void World1Prefabs()
    {
        Engine.RegisterPrefab("Prefabs/New", () => Build.Pic("New", null, "new"));
    }

    // A page-flip book with its title (Top) and text (Body), and a close button in the text.
    static BookCtr WorldBook(GameObject ui, string name, string title, string text)
    {
        BookCtr book = Build.Book(name, ui, buttom: false);
        book.Top.With<UILabel>(l => l.text = title);
        book.Body.With<UILabel>(l => l.text = text);
        // With no bottom page, the close button sits in the text.
        book.Btn = Build.Button("BtnClose", book.Body, 0, -150).gameObject;
        return book;
    }

    // A box of gold for diamonds (BtnBuyGold reads its CostLabel and GoldNum), with coins that slide in and a close button.
    static GameObject WorldGoldBox(GameObject ui, string name, int coins, float y, string cost, string gold)
    {
        GameObject box = Build.Node(name, ui, 0, y).Inactive();
        for (int i = 0; i < coins; i++)
        {
            // Coins spread 40 apart, from x -180 for the first to 180 for the tenth.
            Vector3 to = new Vector3(40 * i - 180, 60, 0);
            // Disabled, so each coin waits at the box's center until its tween is started.
            Build.Pic("Coin" + i, box, "gold").With<TweenPosition>(t => { t.from = Vector3.zero; t.to = to; t.duration = 0.5f; t.enabled = false; });
        }
        Build.Label("CostLabel", box, cost, -60, -60);
        Build.Label("GoldNum", box, gold, 60, -60);
        Build.Button("BtnBuyGold", box, 0, -120).gameObject.With<BtnBuyGold>();
        UIButton close = Build.Button("BtnClose", box, 160, 100);
        EventDelegate.Add(close.onClick, () => box.SetActive(false));
        return box;
    }

    // The intro scroll, in world units: BoardTop unrolls Paper1 then Paper2 over the map (MapCut), whose
    // points (ChessFadeIn) show once it is 60% out; the piece (ChessJump) jumps to the next point, then it all rolls up.
    static void WorldScroll()
    {
        GameObject top = Build.Node("BoardTop", null, 0, 4.5f);
        Build.Sprite(top, "World/BoardTop", 560, 600);
        top.With<BoardTop>(b => b.compleFallingTime = 2);
        Build.Shown("Paper1", top, "World/paper1").With<Paper1Falling>();
        GameObject paper2 = Build.Node("Paper2", top, 0, -7.4f);
        paper2.tag = "paper2";
        Build.Sprite(paper2, "World/paper2").enabled = false;
        paper2.With<Paper2Falling>();
        // Local y -4.5 under BoardTop's 4.5, so while BoardTop is unmoved and unscaled the map's
        // center sits at y 0.
        GameObject map = Build.Node("MapCut", top, 0, -4.5f);
        map.With<MapCut>();
        Transform[] points = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // The points sit at x -1.5, 0 and 1.5, with the middle one raised to y 1. The last two
            // are drawn at 0.7 size.
            GameObject p = Build.Shown("Point" + i, map, "World/point", 1.5f * i - 1.5f, i == 1 ? 1 : 0);
            if (i > 0) p.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            SpriteRenderer mark = Build.Shown("Mark", p, "World/mark").GetComponent<SpriteRenderer>();
            mark.enabled = false;
            // Point 0's mark is inactive. The others are active but their renderers start off, so
            // no mark shows at first.
            mark.gameObject.SetActive(i > 0);
            p.With<ChessFadeIn>();
            points[i] = p.transform;
        }
        // The chess piece shares the map as parent with the points, so copying point 0's local
        // position puts it on that point.
        Build.Shown("Chess", map, "World/chess", points[0].localPosition.x, points[0].localPosition.y).With<ChessJump>(c => c.points = points);
    }
}
