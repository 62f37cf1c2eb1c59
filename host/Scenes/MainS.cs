// The MainS scene: the hero and spirit, the tab bar with its panels, and the equipment panel; the shop, chests,
// daily login, gift, main tutorial, fight button and old main screen.
// Layout in UI pixels under the UI root; the hero's and spirit's colliders sit where no button is, as their clicks test
// the pointer's position.
using UnityEngine;

public static partial class Scenes
{
    static readonly string[] SpiritNames = { "NewSpirit", "WhiteSpirit", "GreenSpirit", "BlueSpirit", "PurpleSpirit", "OrangeSpirit" };

    /// <summary>
    /// Construction order matters. TabBar must run before EquipPanel and ShopPanel, which use its
    /// panels. MainGuide reads fields filled by TabBar, ChestPanel and EquipPanel, so it must come
    /// last.
    /// </summary>
    static void MainS()
    {
        GameObject root = Build.UIRoot();
        Camera cam = root.GetComponentInChildren<Camera>();
        root.With<MainSceneScript>(m => m.uiRoot = root.GetComponent<UIRoot>());

        // ---- Main screen buttons (shells: the chest panel and the books below wire them) ----
        GameObject vip = Build.Button("BtnVIP", root, 240, 450).gameObject;
        GameObject chest = Build.Button("BtnChest", root, 240, 330).gameObject;
        GameObject gift = Build.Button("BtnGift", root, 240, 210).gameObject;

        // ---- Tab bar (ButtomTonggle): panels slide up from below, the close button flies in along a path ----
        GameObject[] panels = TabBar(root, vip, chest, gift);

        // ---- Equipment panel (EquipSprite): slot tabs, item tables, details, strengthen book, sale confirm ----
        EquipToggle equip = EquipPanel(panels[0]);

        // ---- Hero and spirit (HeroChoice, SpiritChoice), after the equipment so they wear what it saved ----
        HeroAndSpirit(root, cam, equip);

        // ---- Shop panel (ShopSprite): the goods, the list's arrows and slider, the buy book (ShopBuy) ----
        ShopPanel(panels[2], root);

        // ---- Chests: BtnChest opens the chest panel (OpenChest, ten trails, reward slots, pool baoxiang) ----
        OpenChest chests = ChestPanel(root, chest, equip);

        // ---- Books: VIP (BtnVIP), gift (BtnGift; BuyGift and SucessBuy's offer), daily login (LoginEveryDay) ----
        MainBooks(root, vip, gift);

        // ---- Fight button (BtnFight) with its fades; the old main screen (MainScreenListerner); GameQuit ----
        GameObject fight = FightButton(root);
        OldMainScreen(root);
        root.With<GameQuit>();

        // ---- Main tutorial (MianScenceGuideManager): the fight button, then chest, equipment, strengthen, fight ----
        MainGuide(root, fight, chests, equip, root.GetComponentInChildren<ButtomTonggle>());
    }

    /// <summary>The tab bar and its four panels (equipment, achievements, shop, settings), each shown by a tab.</summary>
    static GameObject[] TabBar(GameObject root, GameObject vip, GameObject chest, GameObject gift)
    {
        // The index order is relied on: MainS passes panels[0] to EquipPanel and panels[2] to
        // ShopPanel. Reordering the names hands them the wrong panel.
        string[] panelNames = { "EquipSprite", "AchSprite", "ShopSprite", "SetSprite" };
        GameObject[] panels = new GameObject[panelNames.Length];
        for (int i = 0; i < panels.Length; i++)
        {
            // Each panel starts at y -1054, below the screen. Its TweenPosition starts from that
            // point, and SpriteBack moves it back there.
            panels[i] = Build.Node(panelNames[i], root, 0, -1054);
            panels[i].With<TweenPosition>(t => { t.from = new Vector3(0, -1054, 0); t.duration = 0.3f; });
            panels[i].With<ButtonSpriteCtr>();
            Build.Tween(panels[i], "SpriteBack", iTweenEvent.TweenType.MoveTo, "position", new Vector3(0, -1054, 0), "islocal", true, "time", 0.2f);
        }
        GameObject close = Build.Button("BtnClose", root, -5680, -122.96f).gameObject; // parked off screen as the game parks it (world -10, -0.2164718)
        close.With<ButtonSpriteCtr>();
        Build.Tween(close, "BtnCloseRotate", iTweenEvent.TweenType.RotateTo, "rotation", Vector3.zero, "time", 0.3f);
        GameObject bar = Build.Node("ButtomTonggle", root, 0, -520);
        // PathIN0..2 and PathOut0..2 all carry the same nodes. n is copied on each pass because a
        // for variable is shared across passes, so a lambda run later would see the last value.
        for (int i = 0; i < 3; i++)
        {
            string n = i.ToString();
            // The in path ends at (0.45, 0.85), where the out path starts, so the close button
            // leaves from the spot it arrived at.
            bar.With<iTweenPath>(p => { p.pathName = "PathIN" + n; p.nodes.AddRange(new[] { new Vector3(0.8f, 0.2f), new Vector3(0.7f, 0.6f), new Vector3(0.6f, 0.8f), new Vector3(0.45f, 0.85f) }); });
            bar.With<iTweenPath>(p => { p.pathName = "PathOut" + n; p.nodes.AddRange(new[] { new Vector3(0.45f, 0.85f), new Vector3(0.8f, 1.2f) }); });
        }
        string[] tabs = { "HeroToggle", "AchToggle", "WeekToggle", "SetToggle", "HomeToggle" };
        UIToggle[] toggles = new UIToggle[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
        {
            bool home = i == 4;
            // The five tabs sit 120 apart at x -240, -120, 0, 120, 240.
            GameObject tab = Build.Node(tabs[i], bar, -240 + 120 * i, 0);
            tab.With<BoxCollider>();
            // Group 1 makes the tabs exclusive, and only HomeToggle (i == 4) starts on. The slot
            // tabs use group 2 so the two sets don't switch each other off.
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
        // The hero lives under the UI root, so this scale turns the figures' unit sizes into UI
        // pixels. For example, the 1.6 × 3 collider covers about 182 × 341 pixels.
        hero.transform.localScale = Vector3.one * 113.6f;
        hero.With<HeroAjust>();
        // boyChange and girlChange must be set here before HeroChoice reads their gameObjects
        // below.
        equip.boyChange = HeroFigure("Boy", hero, cam);
        equip.girlChange = HeroFigure("Girl", hero, cam);
        GameObject[] spirits = new GameObject[SpiritNames.Length];
        for (int i = 0; i < spirits.Length; i++)
        {
            // Every spirit starts inactive at (60, -180) with scale 90.
            spirits[i] = Build.Shown(SpiritNames[i], bg, "Spirit/" + SpiritNames[i], 60, -180).Inactive();
            spirits[i].transform.localScale = new Vector3(90, 90, 1);
            spirits[i].With<BoxCollider2D>();
            spirits[i].With<MainSceneSpiritClick>(c => c.cam = cam);
            // MoveTo and ScaleBig send the spirit to (150, -60) at twice the size. MoveBack and
            // ScaleBack return it to its starting spot at size 90. A negative x scale mirrors the
            // sprite. The oncomplete names are messages sent to the spirit's own object, where its
            // components receive them.
            Build.Tween(spirits[i], "MoveTo", iTweenEvent.TweenType.MoveTo, "position", new Vector3(150, -60, 0), "islocal", true, "time", 0.5f);
            Build.Tween(spirits[i], "ScaleBig", iTweenEvent.TweenType.ScaleTo, "scale", new Vector3(-180, 180, 1), "time", 0.5f, "oncomplete", "ToBigEnd");
            Build.Tween(spirits[i], "MoveBack", iTweenEvent.TweenType.MoveTo, "position", new Vector3(60, -180, 0), "islocal", true, "time", 0.5f);
            Build.Tween(spirits[i], "ScaleBack", iTweenEvent.TweenType.ScaleTo, "scale", new Vector3(-90, 90, 1), "time", 0.5f, "oncomplete", "ToSmallEnd");
        }
        bg.With<HeroChoice>(h => { h.Boy = equip.boyChange.gameObject; h.Girl = equip.girlChange.gameObject; });
        bg.With<SpiritChoice>(s => s.spirit = spirits);
    }

    // The notice that AchToggle adds to the UI root. (The spirit prefabs serve HeroChangeEquip.spiritPos, which the scene leaves unset.)
    static void MainSPrefabs()
    {
        Engine.RegisterPrefab("Prefabs/TellLabel", () =>
        {
            // With no parent the notice is a root object. It fades from full to clear over 2
            // seconds.
            GameObject tell = Build.Label("TellLabel", null).gameObject;
            tell.With<TweenAlpha>(a => { a.from = 1; a.to = 0; a.duration = 2; });
            return tell;
        });
    }

    /// <summary>A hero (inactive until HeroChoice picks it): its renderers, and the tap reaction.</summary>
    static HeroChangeEquip HeroFigure(string name, GameObject parent, Camera cam)
    {
        GameObject hero = Build.Node(name, parent).Inactive();
        // In local units; at the hero's 113.6 scale this is about 182 × 341 UI pixels.
        hero.With<BoxCollider2D>(c => c.size = new Vector2(1.6f, 3f));
        hero.With<AudioSource>();
        Build.Clips(hero.With<Animator>(), "idle", Build.Clip(1f, true), "sucess", Build.Clip(1.5f, true));
        hero.With<MainSceneHeroClick>(m => { m.cam = cam; m.heroclip = new[] { new AudioClip { name = "HeroIdle" }, new AudioClip { name = "HeroWin" } }; });
        return hero.With<HeroChangeEquip>(h =>
        {
            // Each name is looked up by reflection. It must match a public field of
            // HeroChangeEquip exactly, and the field must accept a SpriteRenderer. A renamed field
            // still compiles, but GetField then returns null and SetValue throws when the scene is
            // built.
            foreach (string part in "weapon def body hand1 hand2 hand3 hand4 hand5 foot1 foot2 foot3 foot4 foot5 foot6 qundi WeaponLight1 WeaponLight2".Split(' '))
                typeof(HeroChangeEquip).GetField(part).SetValue(h, Build.Node(part, hero).With<SpriteRenderer>());
            h.Light = Build.Node("Light", hero);
        });
    }

    /// <summary>The item template of the equipment tables: a prefab asset, copied by EquipCtr for each item.</summary>
    static GameObject EquipTemplate()
    {
        // Built without a parent, since BuildAsset turns it into the asset that EquipCtr copies.
        GameObject item = Build.Node("Equip");
        item.With<UIWidget>();
        // The 100 × 100 collider gives each item its click area.
        item.With<BoxCollider>(c => c.size = new Vector3(100, 100, 1));
        item.With<UIButton>();
        item.With<Equip>();
        Build.Pic("Checked", item, "选中");
        Build.Label("SLVLab", Build.Pic("Level", item, ""));
        Build.Pic("Icon", item, "");
        return item;
    }

    static GameObject[] StarRow(string name, GameObject parent)
    {
        GameObject[] stars = new GameObject[6];
        // Six stars 40 apart, at x 0 to 200.
        for (int i = 0; i < stars.Length; i++) stars[i] = Build.Pic(name + i, parent, "星", 40 * i, 0);
        return stars;
    }

    static EquipToggle EquipPanel(GameObject panel)
    {
        GameObject node = Build.Node("EquipToggle", panel);
        node.tag = "EquipToggle";

        // Slot tabs and one item table per slot (EquipCtr before EquipToggle: they start first).
        string[] slots = { "weapon", "armor", "shield", "spirit" };
        // keys and lists are used as spelled. keys[i] forms the table's name and EquipCtr's three
        // toggle names; for example, "Shiel" gives ShielTable, ShielLevel, ShielStrengthLevel and
        // ShielType.
        string[] keys = { "Weapon", "Armor", "Shiel", "Spirit" };
        string[] lists = { "WeaopnList", "ArmorList", "ShielList", "SpiritList" };
        GameObject template = Engine.BuildAsset(EquipTemplate);
        UIToggle[] slotToggles = new UIToggle[4];
        EquipCtr[] ctrs = new EquipCtr[4];
        Transform[] tables = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // type runs 1 to 4, so EQUIP_TYPE is one-based and keys[type - 1] is keys[i]. Only the
            // type-1 (weapon) tab starts on.
            int type = i + 1;
            GameObject tab = Build.Button(slots[i], node, -240 + 120 * i, 480).gameObject;
            Build.Pic("Background", tab, "");
            Build.Pic("Icon", tab, "");
            slotToggles[i] = tab.With<UIToggle>(t => { t.group = 2; t.value = type == 1; });
            // All four tables sit at the same spot (-240, 360), five items to a row.
            GameObject table = Build.Node(keys[i] + "Table", node, -240, 360);
            table.With<UITable>(t => t.columns = 5);
            // type and table are per-pass locals, so each EquipCtr gets its own slot even if the
            // lambda runs later.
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
        // The tween is disabled so it doesn't play when the scene opens.
        aboutLabel.gameObject.With<TweenScale>(t => { t.from = Vector3.one * 1.5f; t.duration = 0.3f; t.enabled = false; });
        GameObject sale = Build.Button("BtnSale", node, -100, 120).gameObject;
        GameObject strength = Build.Button("BtnStrength", node, 100, 120).gameObject;
        GameObject light = Build.Node("StrengthLight", node).Inactive();
        Build.Pic("Success", light, "强化成功");
        Build.Pic("Fail", light, "强化失败");
        light.With<StrengthEquipAnimCtr>();

        // The strengthen book (BookCtr): pages, then top (the item), body (chance, diamonds slider, materials), buttons.
        BookCtr book = Build.Book("StrengthPanel", node);
        GameObject top = book.Top, body = book.Body, buttom = book.Buttom;
        GameObject[] strengthStars = StarRow("StrengthStar", top);
        GameObject icon = Build.Pic("Equip", top, "");
        Build.Pic("Icon", icon, "");
        Build.Pic("WeaponIcon", icon, "");
        Build.Pic("WeaponIcon", Build.Pic("NeedEquip", top, ""), "");
        Build.Label("EquipName", Build.Node("EquipNameBG", top));
        Build.Label("Num", Build.Label("NowNum", top).gameObject);
        Build.Label("Num", Build.Label("NextNum", top).gameObject);
        Build.Label("GoldNum", Build.Node("GoldIcon", top));
        GameObject slide = Build.Node("StrengthSlide", body, 0, 250);
        slide.With<BoxCollider>(c => c.size = new Vector3(300, 30, 1));
        Build.Node("Full", slide, 160);
        GameObject cancel = Build.Button("BtnCancle", buttom, -150, 150).gameObject;
        GameObject strengthNow = Build.Button("BtnStrengthNow", buttom, 150, 150).gameObject;
        // MainGuide reaches this button through StrengthPanel's BookCtr.Btn, so it must stay
        // assigned on the book itself.
        book.Btn = Build.Button("BtnBack", book.gameObject, 250, 450).gameObject.Inactive();

        // Sale confirm and the notice box (AboutIn/AboutOut scale them in and out).
        GameObject saleBlack = Build.Pic("SaleBlack", node, "黑底").Inactive();
        GameObject saleSprite = Build.Node("SaleSprite", node);
        GameObject about = Build.Node("AboutSprite", node);
        foreach (GameObject box in new[] { saleSprite, about })
        {
            // The boxes start at scale zero, so they are unseen until AboutIn grows them to full
            // size. AboutOut shrinks them back.
            box.transform.localScale = Vector3.zero;
            Build.Tween(box, "AboutIn", iTweenEvent.TweenType.ScaleTo, "scale", Vector3.one, "time", 0.3f);
            Build.Tween(box, "AboutOut", iTweenEvent.TweenType.ScaleTo, "scale", Vector3.zero, "time", 0.3f);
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
            e.StrengthPanel = book.gameObject; e.StrengthPanelTop = top.transform; e.StrengthStar = strengthStars;
            e.SucessChance = Build.Label("SucessChance", body); e.NeedDiamond = Build.Label("NeedDiamond", body, "0");
            e.NeedEquipNum = Build.Label("NeedEquipNum", body); e.HasEquipNum = Build.Label("HasEquipNum", body);
            e.StrengthSlide = slide.With<UISlider>(s => s.value = 0);
            e.BtnCancle = cancel; e.BtnStrengthNow = strengthNow;
            e.SaleBlack = saleBlack; e.SaleSprite = saleSprite; e.BtnSaleYes = saleYes; e.BtnCancleSale = saleNo;
            e.AboutSprite = about; e.ConfirmLabel = Build.Label("ConfirmLabel", about);
            e.AboutBtnYes = Build.Button("AboutBtnYes", about, 0, 200);
        });
    }

    /// <summary>The shop: a button per good, arrows moving the list's slider, and the buy book.</summary>
    static void ShopPanel(GameObject panel, GameObject root)
    {
        string[] names = { "BuyAnger", "BuyCross", "BuyChest", "BuyVIP", "BuyWeapon", "BuyArmor", "BuyDef", "BuySpirit" };
        GameObject[] goods = new GameObject[names.Length];
        // Four goods to a row: x is -225, -75, 75 or 225, and y is 250 for the first four and 50
        // for the rest. For example, i = 5 gives (-75, 50).
        for (int i = 0; i < goods.Length; i++) goods[i] = Build.Button(names[i], panel, -225 + 150 * (i % 4), 250 - 200 * (i / 4)).gameObject;
        UISlider slider = Build.Node("ShopSlider", panel, 0, -250).With<UISlider>(s => s.value = 0);

        BookCtr book = Build.Book("BuyPanel", panel);
        UISprite bg = Build.Node("ItemBg", book.Top).With<UISprite>();
        UISprite icon = Build.Node("ItemIcon", bg.gameObject).With<UISprite>();
        UILabel num = Build.Label("ItemNum", book.Body, "1");
        book.Btn = Build.Button("BtnCloseBuy", book.Buttom, 280, 350).gameObject;
        panel.With<ShopBuy>(s =>
        {
            s.parent = root; s.BuyPanel = book.gameObject; s.slider = slider;
            // Fields are filled by index in the order of names; reordering names swaps which good
            // each field holds.
            s.BtnAnger = goods[0]; s.BtnCross = goods[1]; s.BtnChest = goods[2]; s.BtnVIP = goods[3];
            s.BtnBuyWeapon = goods[4]; s.BtnBuyArmor = goods[5]; s.BtnBuyDef = goods[6]; s.BtnBuySpirit = goods[7];
            s.BtnLeft = Build.Button("BtnLeft", panel, -280, -250); s.BtnRight = Build.Button("BtnRight", panel, 280, -250);
            s.ItemBg = bg; s.ItemIcon = icon; s.ItemNameLabel = Build.Label("ItemNameLabel", book.Top); s.ItemNum = num;
            s.AboutItem = Build.Label("AboutItem", book.Body);
            s.BtnMinusNum = Build.Button("BtnMinusNum", book.Body, -150, -50).gameObject;
            s.BtnAddNum = Build.Button("BtnAddNum", book.Body, 150, -50).gameObject;
            s.CostNum = Build.Label("CostNum", book.Buttom);
            s.BtnBuyItems = Build.Button("BtnBuyItems", book.Buttom, 150, 0).gameObject;
        });
    }

    /// <summary>The chest panel: the chest (OpenChest, its animator and sound), buttons, ten trails flying to ten reward slots.</summary>
    static OpenChest ChestPanel(GameObject root, GameObject btnChest, EquipToggle equip)
    {
        // The panel stays hidden until BtnChest's click shows it; ChestBack hides it again.
        GameObject panel = Build.Node("ChestPanel", root).Inactive();
        EventDelegate.Add(btnChest.GetComponent<UIButton>().onClick, () => panel.SetActive(true)); // set in the scene
        GameObject back = Build.Button("ChestBack", panel, 250, 450).gameObject;
        EventDelegate.Add(back.GetComponent<UIButton>().onClick, () => panel.SetActive(false));
        GameObject box = Build.Node("Chest", panel, 0, 250);
        GameObject[] trails = new GameObject[10], items = new GameObject[10];
        Transform[] targets = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            // Five slots to a row. For example, i = 7 lands at (0, -170).
            items[i] = Build.Node("Slot" + i, panel, -240 + 120 * (i % 5), -20 - 150 * (i / 5));
            targets[i] = items[i].transform;
            // The slot's background, item and count stay hidden until a reward fills them.
            foreach (string part in new[] { "Bg", "Item" }) Build.Pic(part, items[i], "").SetActive(false);
            Build.Label("Num", items[i]).gameObject.SetActive(false);
            // Trails are children of the chest so they start from it. targets[i] is the slot that
            // trail i flies to.
            trails[i] = Build.Pic("Trail" + i, box, "拖尾").Inactive();
            trails[i].With<BaoxiangTuowei>();
        }
        GameObject burst = Engine.BuildAsset(() => { GameObject b = Build.Node("baoxiangExp"); b.With<ParticleSystem>(); return b; });
        // The burst is reached through the pool by the name "baoxiang", so the pool name and its
        // prefab must be kept together.
        Build.Node("BaoxiangPool", root).With<PathologicalGames.SpawnPool>(p => { p.poolName = "baoxiang"; p.prefabs.Add(burst.transform); });
        box.With<AudioSource>(a => a.clip = new AudioClip { name = "OpenChest" });
        // The open clip fires OpenChestEvent halfway through its 1 second. Animation events reach
        // components on the Animator's own object, so OpenChest must stay on the chest.
        Build.Clips(box.With<Animator>(), "idle", Build.Clip(1f, true), "open", Build.Clip(1f).Event(0.5f, "OpenChestEvent"));
        return box.With<OpenChest>(o =>
        {
            o.equipToggle = equip; o.BtnBack = back; o.tuowei = trails; o.targetPos = targets; o.items = items;
            o.OpenOneChest = Build.Button("OpenOneChest", panel, 150, -350).gameObject;
            o.OpenTenChest = Build.Button("OpenTenChest", panel, 290, -350).gameObject;
            o.GetChestItem = Build.Button("GetChestItem", panel, 220, -450).gameObject.Inactive();
            o.ChestNum = Build.Label("ChestNum", panel, "", 0, 150);
        });
    }

    /// <summary>The VIP book (BtnVIP), the gift book (BtnGift opens it; BuyGift closes it on buy, SucessBuy sells its pack)
    /// and the daily login book (LoginEveryDay), which opens the gift book after a claim.</summary>
    static void MainBooks(GameObject root, GameObject vip, GameObject gift)
    {
        BookCtr vipBook = Build.Book("VIPBook", root, top: false);
        Build.Label("About", vipBook.Body, "购买VIP卡后，会有长期返利收益哟~");
        vipBook.Btn = Build.Button("BtnCloseVIP", vipBook.Buttom, 280, 350).gameObject;
        vip.With<BtnVIP>(v => v.vipBookCtr = vipBook);

        BookCtr giftBook = Build.Book("GiftBook", root);
        EventDelegate.Add(gift.GetComponent<UIButton>().onClick, giftBook.showBook); // set in the scene
        UIButton buy = Build.Button("BtnBuy", giftBook.Buttom, 150, -250);
        // BuyGift and SucessBuy share one buy button.
        giftBook.gameObject.With<BuyGift>(b => b.BtnBuy = buy);
        giftBook.gameObject.With<SucessBuy>(s =>
        {
            s.BuyPanel = giftBook.gameObject; s.BtnBuy = buy; s.BtnCancle = Build.Button("BtnCancle", giftBook.Buttom, 280, -250);
            s.Icon = Build.Node("Icon", giftBook.Top).With<UISprite>(); s.ItemName = Build.Label("ItemName", giftBook.Top);
            s.ItemNum = Build.Label("ItemNum", giftBook.Body); s.labname = Build.Label("About", giftBook.Body);
        });

        BookCtr login = Build.Book("LoginBook", root);
        Build.Label("Title", login.Top, "每日登录");
        UIToggle[] days = new UIToggle[5];
        // Five day toggles 120 apart, at x -240 to 240.
        for (int i = 0; i < days.Length; i++) days[i] = Build.Node("Day" + (i + 1), login.Body, -240 + 120 * i, 0).With<UIToggle>();
        GameObject get = Build.Button("BtnGet", login.Buttom, 150, -250).gameObject;
        // LoginEveryDay holds the gift book so it can open it after a claim.
        login.gameObject.With<LoginEveryDay>(l => { l.loginObjects = days; l.BtnGet = get; l.GiftBook = giftBook; });
    }

    /// <summary>The fight button: a press flashes it (sharkColor) and stirs its particles; a click fades to white, then loads.</summary>
    static GameObject FightButton(GameObject root)
    {
        GameObject fight = Build.Button("BtnFight", root, 0, -380).gameObject;
        GameObject shark = Build.Pic("SharkColor", fight, "按钮高光").Inactive();
        shark.With<TweenColor>(t => { t.from = Color.white; t.to = Color.red; t.duration = 0.3f; });
        // WhiteSprite starts hidden and fades in over 0.5 seconds before loading.
        GameObject white = Build.Pic("WhiteSprite", root, "白色").Inactive();
        white.With<TweenAlpha>(t => { t.from = 0; t.to = 1; t.duration = 0.5f; });
        // WhiteSpriteIN is left active, so it starts opaque and fades out as the scene opens.
        GameObject whiteIn = Build.Pic("WhiteSpriteIN", root, "白色");
        whiteIn.With<TweenAlpha>(t => { t.from = 1; t.to = 0; t.duration = 0.5f; });
        ParticleSystem ps = Build.Node("Particle", fight).With<ParticleSystem>(p => p.emissionRate = 15);
        fight.With<BtnFight>(b => { b.whiteSprite = white; b.whiteSpriteIN = whiteIn; b.sharkColor = shark; b.ps = ps; });
        return fight;
    }

    /// <summary>The old main screen: lucky and sign panels with their buttons, the login panel (shown), the two heroes' cards
    /// (3D colliders, named nan and nv as the game names male and female) with the check point over the first, its fight button.</summary>
    static void OldMainScreen(GameObject root)
    {
        GameObject old = Build.Node("OldMain", root);
        foreach (string card in new[] { "nan", "nv" })
            Build.Button(card, old, card == "nan" ? -300 : -140, 150).GetComponent<BoxCollider>().size = new Vector3(150, 200, 1);
        GameObject[] panels = new GameObject[3];
        UIButton[] backs = new UIButton[3];
        string[] names = { "Lucky", "Sign", "Login" }, titles = { "幸运转盘", "每日签到", "登录公告" };
        for (int i = 0; i < 3; i++)
        {
            panels[i] = Build.Node(names[i] + "Panel", old, 0, 400);
            Build.Label("Title", panels[i], titles[i]);
            backs[i] = Build.Button("Btn" + names[i] + "Back", panels[i], 250, 0);
            // Only the login panel (i == 2) stays shown.
            if (i < 2) panels[i].SetActive(false);
        }
        old.With<MainScreenListerner>(m =>
        {
            // Placed at nan's spot (-300, 150), so the check point starts over the first card.
            m.checkTransform = Build.Node("CheckPoint", old, -300, 150).transform;
            m.btn_lucky = Build.Button("BtnLucky", old, -280, 300); m.btn_sign = Build.Button("BtnSign", old, -160, 300);
            m.btn_fight = Build.Button("BtnOldFight", old, -40, 300);
            m.LuckyPanel = panels[0]; m.SignPanel = panels[1]; m.LoginPanel = panels[2];
            m.btn_lucky_back = backs[0]; m.btn_sign_back = backs[1]; m.btn_login_back = backs[2];
        });
    }

    /// <summary>The main tutorial: the guide sprite (flies, then idles), the frame put on each step's button, and the bubble.</summary>
    static void MainGuide(GameObject root, GameObject fight, OpenChest chests, EquipToggle equip, ButtomTonggle tabs)
    {
        GameObject guide = Build.Node("MainGuide", root);
        GameObject sprite = Build.GuideSprite(guide, 200, -500);
        // The frame starts parked at x -1000 and almost transparent.
        UISprite frame = Build.Pic("RemindFrame", guide, "提示框", -1000, 0).GetComponent<UISprite>();
        frame.alpha = 0.02f;
        GameObject qipao = Build.Node("Qipao", guide, 0, 200).Inactive();
        // toggle[0] is HeroToggle, the equipment tab.
        GameObject heroTab = tabs.toggle[0].gameObject;
        heroTab.With<UIButton>(); // the guide listens to the equipment tab's button
        guide.With<MianScenceGuideManager>(m =>
        {
            m.firstButton = new[] { fight };
            // Listed in step order: open the chest panel, open one, take the items, go back, open
            // the equipment tab, then the weapon table. After that come strengthen, strengthen
            // now, the book's back button, the tab bar's close and finally fight.
            m.secondButton = new[]
            {
                tabs.BtnChest, chests.OpenOneChest, chests.GetChestItem, chests.BtnBack, heroTab, equip.equipTable[0].gameObject,
                equip.BtnStrength, equip.BtnStrengthNow, equip.StrengthPanel.GetComponent<BookCtr>().Btn, tabs.btnClose, fight
            };
            m.remindFrame = frame; m.guideSprite = sprite; m.qipao = qipao; m.qipaoLabel = Build.Label("QipaoLabel", qipao).gameObject;
        });
    }
}
