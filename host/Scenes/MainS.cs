// The MainS scene: the hero and spirit, the tab bar with its panels, and the equipment panel (J4–J8).
// Layout in UI pixels under the UI root; the hero's and spirit's colliders sit where no button is, as their clicks test
// the pointer's position. Each part is one section of MainS(); later parts add their own sections.
using UnityEngine;

public static partial class Scenes
{
    static readonly string[] SpiritNames = { "NewSpirit", "WhiteSpirit", "GreenSpirit", "BlueSpirit", "PurpleSpirit", "OrangeSpirit" };

    static void MainS()
    {
        GameObject root = Build.UIRoot();
        Camera cam = root.GetComponentInChildren<Camera>();
        root.With<MainSceneScript>(m => m.uiRoot = root.GetComponent<UIRoot>());

        // ---- Main screen buttons (shells, filled by the shop/chest/gift part) ----
        GameObject vip = Build.Button("BtnVIP", root, 240, 450).gameObject;
        GameObject chest = Build.Button("BtnChest", root, 240, 330).gameObject;
        GameObject gift = Build.Button("BtnGift", root, 240, 210).gameObject;

        // ---- Tab bar (ButtomTonggle): panels slide up from below, the close button flies in along a path ----
        GameObject[] panels = TabBar(root, vip, chest, gift);

        // ---- Equipment panel (EquipSprite): slot tabs, item tables, details, strengthen book, sale confirm ----
        EquipToggle equip = EquipPanel(panels[0]);

        // ---- Hero and spirit (HeroChoice, SpiritChoice), after the equipment so they wear what it saved ----
        HeroAndSpirit(root, cam, equip);
    }

    /// <summary>The tab bar and its four panels (equipment, achievements, shop, settings), each shown by a tab.</summary>
    static GameObject[] TabBar(GameObject root, GameObject vip, GameObject chest, GameObject gift)
    {
        string[] panelNames = { "EquipSprite", "AchSprite", "ShopSprite", "SetSprite" };
        GameObject[] panels = new GameObject[panelNames.Length];
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i] = Build.Node(panelNames[i], root, 0, -1054);
            panels[i].With<TweenPosition>(t => { t.from = new Vector3(0, -1054, 0); t.duration = 0.3f; });
            panels[i].With<ButtonSpriteCtr>();
            TweenEvent(panels[i], "SpriteBack", iTweenEvent.TweenType.MoveTo, "position", new Vector3(0, -1054, 0), "islocal", true, "time", 0.2f);
        }
        GameObject close = Build.Button("BtnClose", root).gameObject;
        close.transform.position = new Vector3(-10f, -0.2164718f, 0);
        close.With<ButtonSpriteCtr>();
        TweenEvent(close, "BtnCloseRotate", iTweenEvent.TweenType.RotateTo, "rotation", Vector3.zero, "time", 0.3f);
        GameObject bar = Build.Node("ButtomTonggle", root, 0, -520);
        for (int i = 0; i < 3; i++)
        {
            string n = i.ToString();
            bar.With<iTweenPath>(p => { p.pathName = "PathIN" + n; p.nodes.AddRange(new[] { new Vector3(0.8f, 0.2f), new Vector3(0.7f, 0.6f), new Vector3(0.6f, 0.8f), new Vector3(0.45f, 0.85f) }); });
            bar.With<iTweenPath>(p => { p.pathName = "PathOut" + n; p.nodes.AddRange(new[] { new Vector3(0.45f, 0.85f), new Vector3(0.8f, 1.2f) }); });
        }
        string[] tabs = { "HeroToggle", "AchToggle", "WeekToggle", "SetToggle", "HomeToggle" };
        UIToggle[] toggles = new UIToggle[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
        {
            bool home = i == 4;
            GameObject tab = Build.Node(tabs[i], bar, -240 + 120 * i, 0);
            tab.With<BoxCollider>();
            toggles[i] = tab.With<UIToggle>(t => { t.group = 1; t.value = home; });
        }
        bar.With<ButtomTonggle>(b =>
        {
            b.parent = root; b.btnClose = close; b.toggle = toggles; b.buttomSprite = panels;
            b.BtnVIP = vip; b.BtnChest = chest; b.BtnGift = gift;
        });
        return panels;
    }

    static void HeroAndSpirit(GameObject root, Camera cam, EquipToggle equip)
    {
        GameObject bg = Build.Node("BackGround", root);
        bg.tag = "BackGround";
        GameObject hero = Build.Node("Hero", bg, -122, -273);
        hero.transform.localScale = Vector3.one * 113.6f;
        hero.With<HeroAjust>();
        equip.boyChange = HeroFigure("Boy", hero, cam);
        equip.girlChange = HeroFigure("Girl", hero, cam);
        GameObject[] spirits = new GameObject[SpiritNames.Length];
        for (int i = 0; i < spirits.Length; i++)
        {
            spirits[i] = SpiritFigure(SpiritNames[i], bg, 60, -180, 90).Inactive();
            spirits[i].With<BoxCollider2D>();
            spirits[i].With<MainSceneSpiritClick>(c => c.cam = cam);
            TweenEvent(spirits[i], "MoveTo", iTweenEvent.TweenType.MoveTo, "position", new Vector3(150, -60, 0), "islocal", true, "time", 0.5f);
            TweenEvent(spirits[i], "ScaleBig", iTweenEvent.TweenType.ScaleTo, "scale", new Vector3(-180, 180, 1), "time", 0.5f, "oncomplete", "ToBigEnd");
            TweenEvent(spirits[i], "MoveBack", iTweenEvent.TweenType.MoveTo, "position", new Vector3(60, -180, 0), "islocal", true, "time", 0.5f);
            TweenEvent(spirits[i], "ScaleBack", iTweenEvent.TweenType.ScaleTo, "scale", new Vector3(-90, 90, 1), "time", 0.5f, "oncomplete", "ToSmallEnd");
        }
        bg.With<HeroChoice>(h => { h.Boy = equip.boyChange.gameObject; h.Girl = equip.girlChange.gameObject; });
        bg.With<SpiritChoice>(s => s.spirit = spirits);
    }

    static void MainSPrefabs()
    {
        foreach (string name in SpiritNames)
        {
            string n = name;
            Engine.RegisterPrefab("Prefabs/" + n, () => SpiritFigure(n, null, 0, 0, 1));
        }
        Engine.RegisterPrefab("Prefabs/TellLabel", () =>
        {
            GameObject tell = Build.Node("TellLabel");
            tell.With<UILabel>();
            tell.With<TweenAlpha>(a => { a.from = 1; a.to = 0; a.duration = 2; });
            return tell;
        });
    }

    static iTweenEvent TweenEvent(GameObject go, string name, iTweenEvent.TweenType type, params object[] values)
    {
        return go.With<iTweenEvent>(e => { e.tweenName = name; e.type = type; e.Values = iTween.Hash(values); });
    }

    static GameObject SpiritFigure(string name, GameObject parent, float x, float y, float scale)
    {
        GameObject spirit = Build.Node(name, parent, x, y);
        spirit.transform.localScale = new Vector3(scale, scale, 1);
        Build.Sprite(spirit, "Spirit/" + name);
        return spirit;
    }

    /// <summary>A hero (inactive until HeroChoice picks it): its renderers, and the tap reaction.</summary>
    static HeroChangeEquip HeroFigure(string name, GameObject parent, Camera cam)
    {
        GameObject hero = Build.Node(name, parent).Inactive();
        hero.With<BoxCollider2D>(c => c.size = new Vector2(1.6f, 3f));
        hero.With<AudioSource>();
        hero.With<Animator>(a =>
        {
            a.defaultState = "idle";
            a.clips["idle"] = new AnimationClip { loop = true };
            a.clips["sucess"] = new AnimationClip { length = 1.5f, loop = true };
        });
        hero.With<MainSceneHeroClick>(m => { m.cam = cam; m.heroclip = new[] { new AudioClip { name = "HeroIdle" }, new AudioClip { name = "HeroWin" } }; });
        return hero.With<HeroChangeEquip>(h =>
        {
            foreach (string part in "weapon def body hand1 hand2 hand3 hand4 hand5 foot1 foot2 foot3 foot4 foot5 foot6 qundi WeaponLight1 WeaponLight2".Split(' '))
                typeof(HeroChangeEquip).GetField(part).SetValue(h, Build.Node(part, hero).With<SpriteRenderer>());
            h.Light = Build.Node("Light", hero);
        });
    }

    /// <summary>The item template of the equipment tables: a prefab asset, copied by EquipCtr for each item.</summary>
    static GameObject EquipTemplate()
    {
        bool was = Engine.BuildingAsset;
        Engine.BuildingAsset = true;
        GameObject item = Build.Node("Equip");
        item.With<UIWidget>();
        item.With<BoxCollider>(c => c.size = new Vector3(100, 100, 1));
        item.With<UIButton>();
        item.With<Equip>();
        Build.Node("Checked", item).With<UISprite>(s => s.spriteName = "选中");
        GameObject level = Build.Node("Level", item);
        level.With<UISprite>();
        Build.Label("SLVLab", level);
        Build.Node("Icon", item).With<UISprite>();
        Engine.BuildingAsset = was;
        return item;
    }

    static GameObject[] StarRow(string name, GameObject parent)
    {
        GameObject[] stars = new GameObject[6];
        for (int i = 0; i < stars.Length; i++) stars[i] = Build.Node(name + i, parent, 40 * i, 0).With<UISprite>(s => s.spriteName = "星").gameObject;
        return stars;
    }

    static GameObject SpriteNode(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = Build.Node(name, parent, x, y);
        go.With<UISprite>();
        return go;
    }

    static EquipToggle EquipPanel(GameObject panel)
    {
        GameObject node = Build.Node("EquipToggle", panel);
        node.tag = "EquipToggle";

        // Slot tabs and one item table per slot (EquipCtr before EquipToggle: they start first).
        string[] slots = { "weapon", "armor", "shield", "spirit" };
        string[] keys = { "Weapon", "Armor", "Shiel", "Spirit" };
        string[] lists = { "WeaopnList", "ArmorList", "ShielList", "SpiritList" };
        GameObject template = EquipTemplate();
        UIToggle[] slotToggles = new UIToggle[4];
        EquipCtr[] ctrs = new EquipCtr[4];
        Transform[] tables = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            int type = i + 1;
            GameObject tab = Build.Button(slots[i], node, -240 + 120 * i, 480).gameObject;
            SpriteNode("Background", tab);
            SpriteNode("Icon", tab);
            slotToggles[i] = tab.With<UIToggle>(t => { t.group = 2; t.value = type == 1; });
            GameObject table = Build.Node(keys[i] + "Table", node, -240, 360);
            table.With<UITable>(t => t.columns = 5);
            ctrs[i] = table.With<EquipCtr>(c =>
            {
                c.ToggleLevel = keys[type - 1] + "Level"; c.ToggleStrengthLevel = keys[type - 1] + "StrengthLevel";
                c.ToggleType = keys[type - 1] + "Type"; c.DataName = lists[type - 1]; c.EQUIP_TYPE = type;
                c.equipTable = table; c.equip = template;
            });
            tables[i] = table.transform;
        }

        // The worn item's details and the hero's stats.
        GameObject info = Build.Node("Info", node, 0, 150);
        GameObject[] stars = StarRow("Star", info);
        UILabel aboutLabel = Build.Label("AboutLabel", node);
        aboutLabel.gameObject.With<TweenScale>(t => { t.from = Vector3.one * 1.5f; t.duration = 0.3f; t.enabled = false; });
        GameObject sale = Build.Button("BtnSale", node, -100, 120).gameObject;
        GameObject strength = Build.Button("BtnStrength", node, 100, 120).gameObject;
        GameObject light = Build.Node("StrengthLight", node).Inactive();
        SpriteNode("Success", light).GetComponent<UISprite>().spriteName = "强化成功";
        SpriteNode("Fail", light).GetComponent<UISprite>().spriteName = "强化失败";
        light.With<StrengthEquipAnimCtr>();

        // The strengthen book (BookCtr): pages, then top (the item), body (chance, diamonds slider, materials), buttons.
        GameObject book = Build.Node("StrengthPanel", node);
        GameObject[] pages = new GameObject[6];
        for (int i = 0; i < 6; i++) pages[i] = Build.Node("book" + (i + 1), book).Inactive().With<UISprite>(s => s.spriteName = "书").gameObject;
        GameObject top = Build.Node("Top", book).Inactive();
        GameObject[] strengthStars = StarRow("StrengthStar", top);
        GameObject icon = SpriteNode("Equip", top);
        SpriteNode("Icon", icon);
        SpriteNode("WeaponIcon", icon);
        SpriteNode("WeaponIcon", SpriteNode("NeedEquip", top));
        Build.Label("EquipName", Build.Node("EquipNameBG", top));
        Build.Label("Num", Build.Label("NowNum", top).gameObject);
        Build.Label("Num", Build.Label("NextNum", top).gameObject);
        Build.Label("GoldNum", Build.Node("GoldIcon", top));
        GameObject body = Build.Node("Body", book).Inactive();
        GameObject slide = Build.Node("StrengthSlide", body, 0, 250);
        slide.With<BoxCollider>(c => c.size = new Vector3(300, 30, 1));
        SpriteNode("Full", slide, 160).GetComponent<UISprite>().spriteName = "钻石";
        GameObject buttom = Build.Node("Buttom", book).Inactive();
        GameObject cancel = Build.Button("BtnCancle", buttom, -150, 150).gameObject;
        GameObject strengthNow = Build.Button("BtnStrengthNow", buttom, 150, 150).gameObject;
        GameObject back = Build.Button("BtnBack", book, 250, 450).gameObject.Inactive();
        book.With<BookCtr>(b =>
        {
            b.book1 = pages[0]; b.book2 = pages[1]; b.book3 = pages[2]; b.book4 = pages[3]; b.book5 = pages[4]; b.book6 = pages[5];
            b.Top = top; b.Body = body; b.Buttom = buttom; b.Btn = back;
        });

        // Sale confirm and the notice box (AboutIn/AboutOut scale them in and out).
        GameObject saleBlack = SpriteNode("SaleBlack", node).Inactive();
        saleBlack.GetComponent<UISprite>().spriteName = "黑底";
        GameObject saleSprite = SpriteNode("SaleSprite", node);
        GameObject about = SpriteNode("AboutSprite", node);
        foreach (GameObject box in new[] { saleSprite, about })
        {
            box.GetComponent<UISprite>().spriteName = "对话框";
            box.transform.localScale = Vector3.zero;
            TweenEvent(box, "AboutIn", iTweenEvent.TweenType.ScaleTo, "scale", Vector3.one, "time", 0.3f);
            TweenEvent(box, "AboutOut", iTweenEvent.TweenType.ScaleTo, "scale", Vector3.zero, "time", 0.3f);
        }
        GameObject saleYes = Build.Button("BtnSaleYes", saleSprite, -100, 200).gameObject;
        GameObject saleNo = Build.Button("BtnCancleSale", saleSprite, 100, 200).gameObject;

        return node.With<EquipToggle>(e =>
        {
            e.equipToggle = slotToggles; e.equipTest = ctrs; e.equipTable = tables;
            e.EquipName = Build.Label("EquipName", info); e.AboutEquip = Build.Label("AboutEquip", info);
            e.EquipAttributeLab = Build.Label("EquipAttributeLab", info); e.EquipPrice = Build.Label("EquipPrice", info);
            e.star = stars;
            e.HeroAtk = Build.Label("HeroAtk", info); e.HeroLife = Build.Label("HeroLife", info);
            e.HeroDefLife = Build.Label("HeroDefLife", info); e.HeroDef = Build.Label("HeroDef", info);
            e.EquipSlider = Build.Node("EquipSlider", node).With<UISlider>(s => s.value = 0);
            e.AboutLabel = aboutLabel; e.BtnSale = sale; e.BtnStrength = strength; e.StrengthLight = light;
            e.StrengthPanel = book; e.StrengthPanelTop = top.transform; e.StrengthStar = strengthStars;
            e.SucessChance = Build.Label("SucessChance", body); e.NeedDiamond = Build.Label("NeedDiamond", body, "0");
            e.NeedEquipNum = Build.Label("NeedEquipNum", body); e.HasEquipNum = Build.Label("HasEquipNum", body);
            e.StrengthSlide = slide.With<UISlider>(s => s.value = 0);
            e.BtnCancle = cancel; e.BtnStrengthNow = strengthNow;
            e.SaleBlack = saleBlack; e.SaleSprite = saleSprite; e.BtnSaleYes = saleYes; e.BtnCancleSale = saleNo;
            e.AboutSprite = about; e.ConfirmLabel = Build.Label("ConfirmLabel", about);
            e.AboutBtnYes = Build.Button("AboutBtnYes", about, 0, 200);
        });
    }
}
