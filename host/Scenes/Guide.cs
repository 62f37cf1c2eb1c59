// The Guide scene, hero creation: the scroll (SpiritCtr) flies in and unrolls; the player picks a sex and a name
// (checked by Mingan) and confirms; the scroll dissolves and the white fade (GuideWhiteSprite) loads MainS.
using UnityEngine;

public static partial class Scenes
{
    static void Guide()
    {
        // World space: the heroes and the effects the confirm sequence moves in world units.
        Build.Camera("Main Camera", "MainCamera", 5);
        GameObject Shown(string name, GameObject parent, float x, float y, string texture)
        {
            GameObject go = Build.Node(name, parent, x, y);
            Build.Sprite(go, texture);
            return go;
        }
        GameObject hero = Build.Node("Hero", null, 0, -1.5f);
        GameObject boy = Shown("heroboy", hero, 0, 0, "Guide/boy").Inactive();
        GameObject girl = Shown("herogirl", hero, 0, 0, "Guide/girl");
        GameObject upgread = Shown("upgread", hero, 0, 0, "Guide/upgrade").Inactive();
        upgread.With<Animator>(a => { a.clips["upgrade"] = new AnimationClip { length = 0.5f }; a.defaultState = "upgrade"; });
        GameObject light = Shown("Light", null, 0, 0, "Guide/smoke").Inactive();
        GameObject par = Build.Node("destroy_par", null, 0, -4).Inactive();
        par.With<ParticleRenderer>();
        par.With<ParticleEmitter>();
        GameObject yellow = Shown("yellowSprite", null, -0.35f, -4, "Guide/yellow").Inactive();
        GameObject white = Shown("whiteSprite", null, 0, 0, "Guide/white").Inactive();
        white.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        white.With<GuideWhiteSprite>();

        // The scroll, in UI pixels: it flies in from above (FlyInOver), its "open" clip calls OpenJuanzhou,
        // and the rod's scale-up once unrolled calls ScaleFinished.
        GameObject root = Build.UIRoot();
        void Tween(GameObject go, string name, iTweenEvent.TweenType type, params object[] values)
        {
            go.With<iTweenEvent>(e => { e.tweenName = name; e.type = type; e.Values = iTween.Hash(values); });
        }
        GameObject spirit = Build.Node("Spirit", root, 0, 1136);
        spirit.With<Animator>(a => a.clips["open"] = new AnimationClip { length = 0.3f }.Event(0.3f, "OpenJuanzhou"));
        spirit.With<GuidSpiritAdjust>(g => g.root = root.GetComponent<UIRoot>());
        Tween(spirit, "SpiritInScal", iTweenEvent.TweenType.ScaleFrom, "scale", new Vector3(0.2f, 0.2f, 1), "time", 1f);
        Tween(spirit, "SpiritInEvent", iTweenEvent.TweenType.MoveTo, "position", Vector3.zero, "islocal", true, "time", 1f, "oncomplete", "FlyInOver");
        GameObject juanzhou = Shown("juanzhou", spirit, -18.57077f, 178 - 240, "Guide/juanzhou");
        Tween(juanzhou, "juanzhouscale", iTweenEvent.TweenType.ScaleTo, "scale", new Vector3(1.1f, 1.1f, 1), "time", 0.3f,
            "oncomplete", "ScaleFinished", "oncompletetarget", spirit);
        GameObject scroll = Build.Node("Scroll", spirit);
        UIPanel panel = scroll.With<UIPanel>(p => { p.baseClipRegion = new Vector4(0, 0, 460, 400); p.clipOffset = new Vector2(-32.1f, 178); });

        GameObject input = Build.Node("NameInput", scroll, 0, 120);
        input.With<BoxCollider>();
        UILabel nameLab = Build.Label("NameLab", input);
        UIInput field = input.With<UIInput>(i => i.label = nameLab);
        input.With<Mingan>(m => m.intput = field);
        UIButton rand = Build.Button("RandName", scroll, 170, 120);
        GameObject sexes = Build.Node("Sex", scroll, 0, 30);
        UIToggle Toggle(string name, float x, bool on)
        {
            GameObject go = Build.Node(name, sexes, x, 0);
            go.With<BoxCollider>();
            return go.With<UIToggle>(t => { t.group = 1; t.value = on; });
        }
        UIToggle[] sex = { Toggle("Male", -90, false), Toggle("Female ", 90, true) };
        UIButton yes = Build.Button("BtnYes", scroll, 0, -120);
        GameObject yesSprite = Build.Node("yesSprite", yes.gameObject).Inactive();
        yesSprite.With<UISprite>(s => s.spriteName = "yes");
        GameObject click = Build.Node("BtnClick", yes.gameObject).Inactive();
        click.With<UISprite>(s => s.spriteName = "click");
        GameObject hand = Build.Node("Hand", click, 40, -40);
        hand.With<UISprite>(s => s.spriteName = "hand");

        spirit.With<SpiritCtr>(s =>
        {
            s.heroboy = boy; s.herogirl = girl; s.upgread = upgread;
            s.spiritPanel = panel; s.juanzhou = juanzhou;
            s.juanzhou2 = Sprite.Create(new Texture2D { name = "Guide/juanzhou2" }, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100);
            s.BtnYes = yes; s.yesSprite = yesSprite; s.destroy_par = par; s.Light = light;
            s.NameLab = nameLab; s.RandName = rand; s.whiteSprite = white; s.yellowSprite = yellow;
            s.sex = sex; s.BtnClickObj = click; s.HandObj = hand;
        });
    }
}
