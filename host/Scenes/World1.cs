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
        Build.Sprite(Build.Node("Map"), "World/map");
        GameObject black = Build.Node("BlackSprite").Inactive();
        Build.Sprite(black, "World/black");
        UILabel eneryLab = Build.Label("EneryLabel", black);
        black.With<WorldBlackSprite>(w => w.eneryLab = eneryLab);
        WorldScroll();

        GameObject ui = Build.UIRoot();
        Build.Node("RecoveryEnery", ui).With<RecoveryEnery>();
        GameObject levels = Build.Node("Levels", ui);
        UIButton[] buttons = new UIButton[worldLevelSpots.Length];
        for (int n = 1; n <= buttons.Length; n++)
        {
            UIButton b = buttons[n - 1] = Build.Button("1-1-" + n, levels, worldLevelSpots[n - 1].x, worldLevelSpots[n - 1].y);
            b.gameObject.With<UISprite>(s => s.spriteName = "level");
            Build.Label("Num", b.gameObject, n.ToString());
            GameObject stars = Build.Node("Star", b.gameObject, 0, -60);
            for (int i = 1; i <= 3; i++) WorldSprite("star" + i, stars, "star", 40 * i - 80, 0);
            b.gameObject.With<BtnSelectLevel>(s => s.blackSprite = black);
        }

        GameObject bar = Build.Node("TopBar", ui, 0, 500);
        GameObject oneBox = WorldGoldBox(ui, "onebox", 0, 150, "10", "1000");
        GameObject tenBox = WorldGoldBox(ui, "tenbox", 10, -200, "90", "10000");
        WorldButton("BtnGoldOne", bar, 40, 0, "goldone").With<BtnGoldOne>(b => b.onebox = oneBox);
        WorldButton("BtnGoldTen", bar, 120, 0, "goldten").With<BtnGoldTen>(b => b.tenbox = tenBox);
        string[] packs = { "Buy5", "Buy10", "Buy20", "Buy30" };
        for (int i = 0; i < packs.Length; i++)
        {
            GameObject d = Build.Button(packs[i], bar, 200 + 60 * i, -80).gameObject;
            Build.Label("Label", d, "￥" + packs[i].Substring(3));
            d.With<BtnBuyDiamond>();
        }
        BookCtr vipBook = WorldBook(ui, "VIPBook", "VIP", "VIP卡：每天领取奖励");
        WorldButton("BtnVIP", bar, -250, 0, "vip").With<BtnVIP>(v => v.vipBookCtr = vipBook);
        WorldBook(ui, "EneryBook", "体力不足", "每20分钟恢复1点体力").gameObject.tag = "Book";
        WorldButton("BtnBack", ui, -250, -500, "back").With<BtnBack>();

        // Both guides point at level 1's button: the highest level of a player still in the guide.
        GameObject[] w = WorldGuideParts(ui, "WorldGuide", -300);
        w[0].transform.parent.gameObject.With<WorldGuideManger>(g => { g.remindButton = buttons[0]; g.guideSprite = w[0]; g.frame = w[1]; g.qipao = w[2]; g.qipaoLabel = w[3]; });
        GameObject[] x = WorldGuideParts(ui, "XuanguanGuide", 300);
        x[0].With<Animator>(a => { a.clips["idle"] = new AnimationClip { loop = true }; a.clips["fly"] = new AnimationClip { loop = true }; a.defaultState = "idle"; });
        x[0].transform.parent.gameObject.With<XuanguanGuide>(g => { g.secondButton = new[] { buttons[0].gameObject }; g.remindFrame = x[1].GetComponent<UISprite>(); g.guideSprite = x[0]; g.qipao = x[2]; g.qipaoLabel = x[3]; });
    }

    // A guide's sprite, its frame (faded out) and its bubble (hidden) with the bubble's label.
    static GameObject[] WorldGuideParts(GameObject ui, string name, float x)
    {
        GameObject guide = Build.Node(name, ui);
        GameObject frame = WorldSprite("Frame", guide, "frame");
        frame.GetComponent<UISprite>().alpha = 0.02f;
        GameObject qipao = WorldSprite("Qipao", guide, "qipao", 0, -250).Inactive();
        return new[] { WorldSprite("GuideSprite", guide, "guide", x, -500), frame, qipao, Build.Label("QipaoLabel", qipao).gameObject };
    }

    static void World1Prefabs()
    {
        Engine.RegisterPrefab("Prefabs/New", () => WorldSprite("New", null, "new"));
    }

    static GameObject WorldSprite(string name, GameObject parent, string sprite, float x = 0, float y = 0)
    {
        GameObject go = Build.Node(name, parent, x, y);
        go.With<UISprite>(s => s.spriteName = sprite);
        return go;
    }

    static GameObject WorldButton(string name, GameObject parent, float x, float y, string sprite)
    {
        GameObject go = Build.Button(name, parent, x, y).gameObject;
        go.With<UISprite>(s => s.spriteName = sprite);
        return go;
    }

    // A page-flip book: six flip frames, its title and text, and a close button in the text.
    static BookCtr WorldBook(GameObject ui, string name, string title, string text)
    {
        GameObject book = Build.Node(name, ui);
        GameObject[] pages = new GameObject[6];
        for (int i = 0; i < 6; i++) pages[i] = WorldSprite("book" + (i + 1), book, "book" + (i + 1)).Inactive();
        GameObject top = Build.Label("Top", book, title).gameObject.Inactive();
        GameObject body = Build.Label("Body", book, text).gameObject.Inactive();
        GameObject btn = Build.Button("BtnClose", body, 0, -150).gameObject;
        return book.With<BookCtr>(b =>
        {
            b.book1 = pages[0]; b.book2 = pages[1]; b.book3 = pages[2]; b.book4 = pages[3]; b.book5 = pages[4]; b.book6 = pages[5];
            b.Top = top; b.Body = body; b.Btn = btn;
        });
    }

    // A box of gold for diamonds (BtnBuyGold reads its CostLabel and GoldNum), with coins that slide in and a close button.
    static GameObject WorldGoldBox(GameObject ui, string name, int coins, float y, string cost, string gold)
    {
        GameObject box = Build.Node(name, ui, 0, y).Inactive();
        WorldSprite("Box", box, "goldbox");
        for (int i = 0; i < coins; i++)
        {
            Vector3 to = new Vector3(40 * i - 180, 60, 0);
            WorldSprite("Coin" + i, box, "gold").With<TweenPosition>(t => { t.from = Vector3.zero; t.to = to; t.duration = 0.5f; t.enabled = false; });
        }
        Build.Label("CostLabel", box, cost).transform.localPosition = new Vector3(-60, -60, 0);
        Build.Label("GoldNum", box, gold).transform.localPosition = new Vector3(60, -60, 0);
        WorldButton("BtnBuyGold", box, 0, -120, "buy").With<BtnBuyGold>();
        UIButton close = Build.Button("BtnClose", box, 160, 100);
        EventDelegate.Add(close.onClick, () => box.SetActive(false));
        return box;
    }

    // The intro scroll, in world units: BoardTop unrolls Paper1 then Paper2 over the map (MapCut), whose
    // points (ChessFadeIn) show once it is 60% out; the piece (ChessJump) jumps to the next point, then it all rolls up.
    static void WorldScroll()
    {
        GameObject top = Build.Node("BoardTop", null, 0, 4.5f);
        Build.Sprite(top, "World/BoardTop").sprite.rect = new Rect(0, 0, 560, 600);
        top.With<BoardTop>(b => b.compleFallingTime = 2);
        GameObject paper1 = Build.Node("Paper1", top);
        Build.Sprite(paper1, "World/paper1");
        paper1.With<Paper1Falling>();
        GameObject paper2 = Build.Node("Paper2", top, 0, -7.4f);
        paper2.tag = "paper2";
        Build.Sprite(paper2, "World/paper2").enabled = false;
        paper2.With<Paper2Falling>();
        GameObject map = Build.Node("MapCut", top, 0, -4.5f);
        map.With<MapCut>();
        Transform[] points = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject p = Build.Node("Point" + i, map, 1.5f * i - 1.5f, i == 1 ? 1 : 0);
            Build.Sprite(p, "World/point");
            if (i > 0) p.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            SpriteRenderer mark = Build.Sprite(Build.Node("Mark", p), "World/mark");
            mark.enabled = false;
            mark.gameObject.SetActive(i > 0);
            p.With<ChessFadeIn>();
            points[i] = p.transform;
        }
        GameObject chess = Build.Node("Chess", map, points[0].localPosition.x, points[0].localPosition.y);
        Build.Sprite(chess, "World/chess");
        chess.With<ChessJump>(c => c.points = points);
    }
}
