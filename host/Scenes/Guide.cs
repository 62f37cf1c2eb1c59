// The Guide scene, hero creation: the scroll (SpiritCtr) flies in and unrolls; the player picks a sex and a name
// (checked by Mingan) and confirms; the scroll dissolves and the white fade (GuideWhiteSprite) loads MainS.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds world-space objects first and UI objects second, then hands them all to SpiritCtr at
    /// the end, so anything that script drives must be created above that block.
    /// </summary>
    static void Guide()
    {
        // World space: the heroes and the effects the confirm sequence moves in world units.
        Build.Camera("Main Camera", "MainCamera", 5);
        // The boy starts hidden and the girl shown, matching the Female toggle, which starts on.
        GameObject boy = Build.Shown("heroboy", null, "Guide/boy", 0, -1.5f).Inactive();
        GameObject girl = Build.Shown("herogirl", null, "Guide/girl", 0, -1.5f);
        GameObject upgread = Build.Shown("upgread", null, "Guide/upgrade", 0, -1.5f).Inactive();
        Build.Clips(upgread.With<Animator>(), "upgrade", Build.Clip(0.5f));
        GameObject light = Build.Shown("Light", null, "Guide/smoke").Inactive();
        // A bare particle object: it only gets a renderer and an emitter, and stays hidden until
        // something activates it.
        GameObject par = Build.Node("destroy_par", null, 0, -4).Inactive();
        par.With<ParticleRenderer>();
        par.With<ParticleEmitter>();
        GameObject yellow = Build.Shown("yellowSprite", null, "Guide/yellow", -0.35f, -4).Inactive();
        GameObject white = Build.Shown("whiteSprite", null, "Guide/white").Inactive();
        // Alpha 0 makes the white sprite start fully transparent, so it is invisible until
        // GuideWhiteSprite fades it.
        white.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        white.With<GuideWhiteSprite>();

        // The scroll, in UI pixels: it flies in from above (FlyInOver), its "open" clip calls OpenJuanzhou,
        // and the rod's scale-up once unrolled calls ScaleFinished.
        GameObject root = Build.UIRoot();
        // Starts 1136 UI pixels above its final place; the MoveTo tween below brings it to local
        // zero.
        GameObject spirit = Build.Node("Spirit", root, 0, 1136);
        // The 0.3-second "open" clip fires OpenJuanzhou at 0.3 s, its very end, so the unroll
        // begins only once the clip has played through.
        spirit.With<Animator>(a => a.clips["open"] = Build.Clip(0.3f).Event(0.3f, "OpenJuanzhou"));
        spirit.With<GuidSpiritAdjust>(g => g.root = root.GetComponent<UIRoot>());
        // ScaleFrom grows the scroll from 0.2 to its own scale over the same second as the fly-in.
        Build.Tween(spirit, "SpiritInScal", iTweenEvent.TweenType.ScaleFrom, "scale", new Vector3(0.2f, 0.2f, 1), "time", 1f);
        Build.Tween(spirit, "SpiritInEvent", iTweenEvent.TweenType.MoveTo, "position", Vector3.zero, "islocal", true, "time", 1f, "oncomplete", "FlyInOver");
        // 178 is the same value as the panel's clip offset Y.
        GameObject juanzhou = Build.Shown("juanzhou", spirit, "Guide/juanzhou", -18.57077f, 178 - 240);
        // oncompletetarget sends ScaleFinished to spirit, where SpiritCtr sits, not to juanzhou
        // itself.
        Build.Tween(juanzhou, "juanzhouscale", iTweenEvent.TweenType.ScaleTo, "scale", new Vector3(1.1f, 1.1f, 1), "time", 0.3f,
            "oncomplete", "ScaleFinished", "oncompletetarget", spirit);
        GameObject scroll = Build.Node("Scroll", spirit);
        // Every child of Scroll is drawn only inside this panel's 460x400 clip region, shifted by
        // the clip offset.
        UIPanel panel = scroll.With<UIPanel>(p => { p.baseClipRegion = new Vector4(0, 0, 460, 400); p.clipOffset = new Vector2(-32.1f, 178); });

        GameObject input = Build.Node("NameInput", scroll, 0, 120);
        // The collider is what lets taps reach the name field.
        input.With<BoxCollider>();
        UILabel nameLab = Build.Label("NameLab", input);
        UIInput field = input.With<UIInput>(i => i.label = nameLab);
        // Mingan gets the same UIInput, so it checks the text the player typed.
        input.With<Mingan>(m => m.intput = field);
        UIButton rand = Build.Button("RandName", scroll, 130, 120);
        // Each toggle gets its own collider, and all of them share group 1, so choosing one clears
        // the other.
        UIToggle Toggle(string name, float x, bool on)
        {
            GameObject go = Build.Node(name, scroll, x, 30);
            go.With<BoxCollider>();
            return go.With<UIToggle>(t => { t.group = 1; t.value = on; });
        }
        // Index 0 is male and index 1 female; female starts selected.
        UIToggle[] sex = { Toggle("Male", -90, false), Toggle("Female ", 90, true) };
        UIButton yes = Build.Button("BtnYes", scroll, 0, -120);
        // The yes sprite and the click pointer start hidden; Hand stays active itself but shows
        // only when its parent click is shown.
        GameObject yesSprite = Build.Pic("yesSprite", yes.gameObject, "yes").Inactive();
        GameObject click = Build.Pic("BtnClick", yes.gameObject, "click").Inactive();
        GameObject hand = Build.Pic("Hand", click, "hand", 40, -40);

        spirit.With<SpiritCtr>(s =>
        {
            s.heroboy = boy; s.herogirl = girl; s.upgread = upgread;
            s.spiritPanel = panel; s.juanzhou = juanzhou;
            // juanzhou2 is a separate sprite built from a named texture: 100x100 pixels at 100
            // pixels per unit gives one world unit, pivoted at the centre.
            s.juanzhou2 = Sprite.Create(new Texture2D { name = "Guide/juanzhou2" }, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100);
            s.BtnYes = yes; s.yesSprite = yesSprite; s.destroy_par = par; s.Light = light;
            s.NameLab = nameLab; s.RandName = rand; s.whiteSprite = white; s.yellowSprite = yellow;
            s.sex = sex; s.BtnClickObj = click; s.HandObj = hand;
        });
    }
}
