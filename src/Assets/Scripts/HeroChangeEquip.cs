/*
 * Dresses a 2D character from saved player progress. On Start, ChangeEquip reads the sex and four
 * equipment levels from PlayerPrefs. It then spawns a spirit prefab at spiritPos and swaps the
 * sprites of the weapon, shield, body, hand, foot and qundi renderers for textures loaded from
 * Resources. Each sprite is built at runtime with Sprite.Create from a hard-coded pixel rect, a
 * normalized pivot and 113.6 pixels per unit. The sex picks the folder and word used in armor
 * paths, while both sexes share the same weapon and shield textures and values. Levels run from 0
 * to 5, and any other value leaves that slot as it was.
 */
using UnityEngine;
using System.IO;

public class HeroChangeEquip : MonoBehaviour
{
    /// <summary>
    /// Anchor for the spirit prefab: the spawned clone copies its world position and rotation. It
    /// is the only reference ChangeEquip checks for null, so leaving it unassigned skips the spirit
    /// while every equipment sprite still changes.
    /// </summary>
    public Transform spiritPos;
    /// <summary>
    /// Receives the weapon sprite for levels 0 to 5. ChangeEquip uses it without a null check, so
    /// it must be assigned whenever a saved weapon level in that range is applied, or the
    /// assignment throws and the shield and armor stages never run.
    /// </summary>
    public SpriteRenderer weapon;
    /// <summary>
    /// Shield renderer. Its sprite is replaced from the shield level alone, using the same
    /// textures, rects and pivots for both sexes.
    /// </summary>
    public SpriteRenderer def;
    /// <summary>
    /// Body renderer filled by every armor set. Its rects range from 64 by 126 up to 156 by 155
    /// pixels, and each set carries its own pivot, so a replaced texture needs its rect and pivot
    /// edited together.
    /// </summary>
    public SpriteRenderer body;
    /// <summary>
    /// hand1 through hand5 are filled by every armor set. The texture that lands in hand4 and the
    /// one that lands in hand5 differ between sets. The sex 1 green set puts the texture ending in
    /// 2 into hand5 and the one ending in 3 into hand4, while the sex 1 purple set does the
    /// reverse. Check the branch itself before swapping a piece.
    /// </summary>
    public SpriteRenderer hand1;
    public SpriteRenderer hand2;
    public SpriteRenderer hand3;

    public SpriteRenderer hand4;
    public SpriteRenderer hand5;




    /// <summary>
    /// foot1 through foot6 are filled by every armor set. In the sex 1 white, blue, purple and
    /// yellow sets and the sex 2 yellow set, the texture ending in 5 goes to foot6 and the one
    /// ending in 6 goes to foot5. The other sets keep the numbers in order, so renderer number and
    /// path number do not always agree.
    /// </summary>
    public SpriteRenderer foot1;
    public SpriteRenderer foot2;
    public SpriteRenderer foot3;
    public SpriteRenderer foot4;
    public SpriteRenderer foot5;
    public SpriteRenderer foot6;
    /// <summary>
    /// Only the sex 1 level 5 set and the sex 2 level 3 and 5 sets give this renderer a sprite.
    /// Every other armor branch sets it to null, which clears a sprite left by an earlier
    /// ChangeEquip call, because a renderer with a null sprite draws nothing.
    /// </summary>
    public SpriteRenderer qundi;

    //满级神装
    public SpriteRenderer WeaponLight1;
    /// <summary>
    /// WeaponLight1 and WeaponLight2 are overlay renderers for the two highest weapon levels. Level
    /// 4 shows only WeaponLight1 and level 5 only WeaponLight2, each with a newly created centered
    /// sprite, while levels 0 to 3 hide both. Their GameObjects are toggled rather than the
    /// renderers, so anything else on those objects switches on and off with them.
    /// </summary>
    public SpriteRenderer WeaponLight2;
    /// <summary>
    /// GameObject switched on only at weapon level 5 and off at levels 0 to 4. A weapon level
    /// outside 0 to 5 leaves its current active state untouched.
    /// </summary>
    public GameObject Light;

    /// <summary>
    /// Resource subfolder for the current sex: "nan" for sex 1 and "nv" for sex 2. It is written
    /// only inside ChangeEquip and read while building armor paths in the same call. It keeps its
    /// last value between calls and is null before the first one.
    /// </summary>
    string sexFolder;
    /// <summary>
    /// Single-character word spliced into every armor level 1 to 5 texture name, between the set
    /// prefix and the piece suffix. It is set beside sexFolder and, like it, holds its value across
    /// calls.
    /// </summary>
    string sexWord;

    /// <summary>
    /// Nothing is prepared here; the first dressing happens in Start. Any script reading these
    /// renderers during its own Awake therefore still sees the sprites the prefab was saved with.
    /// </summary>
    private void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Applies the saved equipment once, after every Awake of the scene's initial objects has
        // run. Update is empty, so a later PlayerPrefs change shows up only when something calls
        // ChangeEquip again.
        ChangeEquip();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Rebuilds the look in three independent stages: the spirit, then the weapon and shield, then
    /// the armor. Each stage picks at most one branch by comparing its level with 0 to 5, so a
    /// value such as 6 or -1 skips that stage. Calling it again replaces sprites in place, but it
    /// instantiates another spirit each time because nothing here removes one added earlier.
    /// </summary>
    public void ChangeEquip()//根据PlayerPrefs设置玩家装备
    {
        // Scratch reference reused for every Sprite.Create result. Each result has to be handed to
        // its renderer before the next Sprite.Create call replaces it.
        Sprite newSprtie;

        // Sex is stored as an int, unlike the levels. A missing key yields 1, so a fresh save
        // takes the sex 1 branch. Values other than 1 and 2 match neither branch below, so only
        // the spirit is spawned and every equipment sprite stays unchanged.
        int playerSex = PlayerPrefs.GetInt("playersex",1);
        // Levels are stored as strings and parsed here, and a missing key parses the default "0".
        // A stored string that is not a plain integer, or one outside the int range, makes
        // int.Parse throw. All four parses come before any change, so that failure leaves the
        // spirit and every sprite untouched.
        int weaponLevel = int.Parse(PlayerPrefs.GetString("WeaponLevel", "0"));
        int ArmorLevel = int.Parse(PlayerPrefs.GetString("ArmorLevel", "0"));
        // The key read here is "ShielLevel" exactly. Whatever saves the shield level has to write
        // that same key, or this read always falls back to 0.
        int shieldLevel = int.Parse(PlayerPrefs.GetString("ShielLevel", "0"));
        // Selects which of the six spirit prefabs to spawn, one for each value from 0 to 5; no
        // other value spawns anything.
        int spiritLevel = int.Parse(PlayerPrefs.GetString("SpiritLevel", "0"));

        //更换精灵
        if (spiritLevel == 0)
        {
            // Every spirit branch repeats this guard, so a missing anchor skips only the spirit
            // and the equipment stages below still run.
            if (spiritPos != null)
            {
                // Loaded by path from a Resources folder. The cast gives null when the asset at
                // that path is not a GameObject.
                GameObject spiritPrefab = Resources.Load("Prefabs/NewSpirit") as GameObject;
                // The clone starts at the anchor's world position and rotation and at the scene
                // root, because no parent is passed to Instantiate.
                GameObject go = Instantiate(spiritPrefab, spiritPos.position, spiritPos.rotation) as GameObject;
                // Uniform scale applied while the clone has no parent, so at this point it is also
                // the world scale. Every spirit level uses the same 0.8351435 factor.
                go.transform.localScale = new Vector3(0.8351435f, 0.8351435f, 0.8351435f);
                // Assigning Transform.parent keeps world position, rotation and scale, so Unity
                // rewrites localScale to compensate. Under a parent whose world scale is 2, the
                // local scale becomes about 0.4176 and the spirit still appears at 0.8351435.
                // Afterwards the clone moves with this transform.
                go.transform.parent = this.transform;

            }
        }
        else if (spiritLevel == 1)
        {
            if (spiritPos != null)
            {
                // Same steps as level 0 with a different prefab. Only the loaded path differs
                // between the six spirit branches, so a change to scale or parenting has to be
                // repeated in each.
                GameObject spiritPrefab = Resources.Load("Prefabs/WhiteSpirit") as GameObject;
                GameObject go = Instantiate(spiritPrefab, spiritPos.position, spiritPos.rotation) as GameObject;
                go.transform.localScale = new Vector3(0.8351435f, 0.8351435f, 0.8351435f);
                go.transform.parent = this.transform;
            }
        }
        else if (spiritLevel == 2)
        {
            if (spiritPos != null)
            {
                GameObject spiritPrefab = Resources.Load("Prefabs/GreenSpirit") as GameObject;
                GameObject go = Instantiate(spiritPrefab, spiritPos.position, spiritPos.rotation) as GameObject;
                go.transform.localScale = new Vector3(0.8351435f, 0.8351435f, 0.8351435f);
                go.transform.parent = this.transform;
            }
        }
        else if (spiritLevel == 3)
        {
            if (spiritPos != null)
            {
                GameObject spiritPrefab = Resources.Load("Prefabs/BlueSpirit") as GameObject;
                GameObject go = Instantiate(spiritPrefab, spiritPos.position, spiritPos.rotation) as GameObject;
                go.transform.localScale = new Vector3(0.8351435f, 0.8351435f, 0.8351435f);
                go.transform.parent = this.transform;
            }
        }
        else if (spiritLevel == 4)
        {
            if (spiritPos != null)
            {
                GameObject spiritPrefab = Resources.Load("Prefabs/PurpleSpirit") as GameObject;
                GameObject go = Instantiate(spiritPrefab, spiritPos.position, spiritPos.rotation) as GameObject;
                go.transform.localScale = new Vector3(0.8351435f, 0.8351435f, 0.8351435f);
                go.transform.parent = this.transform;
            }
        }
        else if (spiritLevel == 5)
        {
            if (spiritPos != null)
            {
                GameObject spiritPrefab = Resources.Load("Prefabs/OrangeSpirit") as GameObject;
                GameObject go = Instantiate(spiritPrefab, spiritPos.position, spiritPos.rotation) as GameObject;
                go.transform.localScale = new Vector3(0.8351435f, 0.8351435f, 0.8351435f);
                go.transform.parent = this.transform;
            }
        }

        // Sex 1 branch. Its weapon and shield sections match the sex 2 branch value for value, so
        // a weapon or shield edit has to be made in both copies. Only the armor section differs
        // between the sexes.
        if (playerSex == 1)
        {
            // Both fields are set before any armor path is built, because every armor branch below
            // concatenates them.
            sexFolder = "nan";
            sexWord = "男";
            //武器
            if (weaponLevel == 0)
            {
                // Sprite.Create cuts a 47 by 219 rect starting at the texture's lower-left corner.
                // The pivot is a fraction of that rect, here about (24.4, 97.5) pixels, and the
                // sprite is drawn around its renderer's transform at that point. At 113.6 pixels
                // per unit the sprite is 219 / 113.6 ≈ 1.93 units tall and 47 / 113.6 ≈ 0.41 units
                // wide. The rect has to fit inside the loaded texture.
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/剑") as Texture2D)
               , new Rect(0,0,47,219)
               , new Vector2(0.5192226f, 0.4449945f), 113.6f);
                // Changing the pivot numbers above shifts the art relative to the weapon object's
                // position without moving any GameObject.
                weapon.sprite = newSprtie;
                // Levels 0 to 3 each hide both overlays and Light, so stepping down from level 4
                // or 5 removes the overlay shown by an earlier call.
                WeaponLight1.gameObject.SetActive(false);
                WeaponLight2.gameObject.SetActive(false);
                Light.SetActive(false);
            }
            else if (weaponLevel == 1)
            {
                // A 57 by 246 rect with pivot x 0.5473899 puts the anchor about 31.2 pixels from
                // the left edge, a little right of center. The sprite is about 2.17 units tall.
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/骑兵剑") as Texture2D)
                , new Rect(0, 0, 57, 246)
                , new Vector2(0.5473899f, 0.5f), 113.6f);
                weapon.sprite = newSprtie;
                WeaponLight1.gameObject.SetActive(false);
                WeaponLight2.gameObject.SetActive(false);
                Light.SetActive(false);
            }
            else if (weaponLevel == 2)
            {
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/精灵之风斧") as Texture2D)
                , new Rect(0, 0, 118, 231)
                , new Vector2(0.5280302f, 0.3940437f), 113.6f);
                weapon.sprite = newSprtie;
                WeaponLight1.gameObject.SetActive(false);
                WeaponLight2.gameObject.SetActive(false);
                Light.SetActive(false);
            }
            else if (weaponLevel == 3)
            {
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/圣骑锤") as Texture2D)
                , new Rect(0, 0, 133, 240)
                , new Vector2(0.5129188f, 0.3754295f), 113.6f);
                weapon.sprite = newSprtie;
                WeaponLight1.gameObject.SetActive(false);
                WeaponLight2.gameObject.SetActive(false);
                Light.SetActive(false);
            }
            else if (weaponLevel == 4)
            {
                // Level 4 weapon sprite, 313 pixels or about 2.76 units tall, with its pivot about
                // 180.7 pixels up (0.5773193 × 313).
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/妖刀村正") as Texture2D)
                , new Rect(0, 0, 56, 313)
                , new Vector2(0.3479432f, 0.5773193f), 113.6f);
                weapon.sprite = newSprtie;
                // Second texture for WeaponLight1. It reuses newSprtie only after the weapon
                // sprite has already been assigned.
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/妖光") as Texture2D)
                , new Rect(0, 0, 46, 143)
                , new Vector2(0.5f, 0.5f), 113.6f);
                // Activating before the sprite is assigned has no visible effect here, because
                // both happen in the same call before the next render.
                WeaponLight1.gameObject.SetActive(true);
                WeaponLight2.gameObject.SetActive(false);
                Light.SetActive(false);
                WeaponLight1.sprite = newSprtie;

            }
            else if (weaponLevel == 5)
            {
                // Level 5 weapon sprite, 77 by 318 pixels (about 2.8 units tall). It is the only
                // weapon level that also turns Light on.
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/圣剑-Excalibur") as Texture2D)
                , new Rect(0, 0, 77, 318)
                , new Vector2(0.5587724f, 0.5731357f), 113.6f);
                weapon.sprite = newSprtie;
                WeaponLight1.gameObject.SetActive(false);
                WeaponLight2.gameObject.SetActive(true);
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/圣剑金光") as Texture2D)
                , new Rect(0, 0, 70, 152)
                , new Vector2(0.5f, 0.5f), 113.6f);
                // The overlay is 70 by 152 pixels with a centered pivot, so it sits centered on
                // WeaponLight2's own transform.
                WeaponLight2.sprite = newSprtie;
                WeaponLight2.gameObject.SetActive(true);
                Light.SetActive(true);

            }

            //盾

            if (shieldLevel == 0)
            {
                // The shield stage runs whatever the weapon level was. Its six branches only
                // replace def's sprite and touch no overlay or Light.
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/盾") as Texture2D)
                , new Rect(0, 0, 65, 71)
               , new Vector2(0.5f, 0.5f), 113.6f);
                def.sprite = newSprtie;
            }
            else if (shieldLevel == 1)
            {


                newSprtie = Sprite.Create((Resources.Load("Weapon/common/骑兵盾") as Texture2D)
                , new Rect(0, 0, 65, 72)
                , new Vector2(0.5f, 0.5f), 113.6f);
                def.sprite = newSprtie;

            }
            else if (shieldLevel == 2)
            {


                newSprtie = Sprite.Create((Resources.Load("Weapon/common/精灵之风盾") as Texture2D)
                , new Rect(0, 0, 76, 73)
                , new Vector2(0.5137532f, 0.5357962f), 113.6f);
                def.sprite = newSprtie;

            }
            else if (shieldLevel == 3)
            {

                newSprtie = Sprite.Create((Resources.Load("Weapon/common/圣骑盾") as Texture2D)
                , new Rect(0, 0, 77, 86)
                , new Vector2(0.5671665f, 0.5601376f), 113.6f);
                def.sprite = newSprtie;


            }
            else if (shieldLevel == 4)
            {

                // A 66 by 100 rect with pivot (0.5065084, 0.3940437) anchors the shield about 33.4
                // pixels from the left and 39.4 pixels from the bottom, lower than center.
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/鬼面盾") as Texture2D)
                , new Rect(0, 0, 66, 100)
                , new Vector2(0.5065084f, 0.3940437f), 113.6f);
                def.sprite = newSprtie;

            }
            else if (shieldLevel == 5)
            {

                newSprtie = Sprite.Create((Resources.Load("Weapon/common/六翼天使盾") as Texture2D)
                , new Rect(0, 0, 101, 99)
                , new Vector2(0.4407192f, 0.4099858f), 113.6f);
                def.sprite = newSprtie;

            }


            //铠甲

            if (ArmorLevel == 0)
            {
                // Level 0 names carry the sex word inside the literal instead of appending
                // sexWord, so only sexFolder is spliced in. With "nan" the path begins
                // "Weapon/nan/new/". Every level 0 piece in this branch uses a centered pivot.
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/男皮装身体") as Texture2D)
               , new Rect(0,0,67,130)
                , new Vector2(0.5f, 0.5f), 113.6f);
                body.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/男皮装袖口1") as Texture2D)
                , new Rect(0, 0, 31, 39)
                , new Vector2(0.5f, 0.5f), 113.6f);
                hand1.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/男皮装袖口2") as Texture2D)
                , new Rect(0, 0, 35, 38)
                , new Vector2(0.5f, 0.5f), 113.6f);
                hand2.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/男皮装手1") as Texture2D)
                , new Rect(0, 0, 41, 60)
                , new Vector2(0.5f, 0.5f), 113.6f);
                hand3.sprite = newSprtie;


                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/男皮装手2") as Texture2D)
                , new Rect(0, 0, 38, 40)
                , new Vector2(0.5f, 0.5f), 113.6f);
                hand4.sprite = newSprtie;

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/男皮装手3") as Texture2D)
                , new Rect(0, 0, 32, 37)
                , new Vector2(0.5f, 0.5f), 113.6f);
                hand5.sprite = newSprtie;

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/男皮装裤子1") as Texture2D)
                , new Rect(0, 0, 47, 58)
                , new Vector2(0.5f, 0.5f), 113.6f);
                foot1.sprite = newSprtie;

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/男皮装裤子2") as Texture2D)
                , new Rect(0, 0, 42, 58)
                , new Vector2(0.5f, 0.5f), 113.6f);
                foot2.sprite = newSprtie;

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/男皮装脚1") as Texture2D)
                , new Rect(0, 0, 34, 61)
                , new Vector2(0.5f, 0.5f), 113.6f);
                foot3.sprite = newSprtie;

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/男皮装脚2") as Texture2D)
                , new Rect(0, 0, 38, 62)
                , new Vector2(0.5f, 0.5f), 113.6f);
                foot4.sprite = newSprtie;

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/男皮装脚3") as Texture2D)
                , new Rect(0, 0, 42, 29)
                , new Vector2(0.5f, 0.5f), 113.6f);
                foot5.sprite = newSprtie;

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/男皮装脚4") as Texture2D)
                , new Rect(0, 0, 40, 28)
                , new Vector2(0.5f, 0.5f), 113.6f);
                foot6.sprite = newSprtie;
                // Level 0 loads no qundi texture, so the layer is cleared rather than keeping a
                // sprite set by a higher level in an earlier call.
                qundi.sprite = null;
            }
            else if (ArmorLevel == 1)
            {
                // From level 1 up, each name is assembled as set prefix + sexWord + piece suffix
                // under a per-level folder (white, green, blue, purple, yellow). For sex 1 at this
                // level, the path is "Weapon/nan/white/" followed by the prefix, the sex word and
                // the suffix. A wrong folder or word leaves every piece of the set without its
                // texture.
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "身甲") as Texture2D)
               , new Rect(0, 0, 67, 140)
               , new Vector2(0.5067872f, 0.5495043f), 113.6f);
                body.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "肩甲1") as Texture2D)
                , new Rect(0, 0, 37, 37)
                , new Vector2(0.2290979f, 0.2057206f), 113.6f);
                // A pivot of (0.2290979, 0.2057206) on a 37 by 37 rect lands about 8.5 pixels from
                // the left and 7.6 from the bottom. Off-center values like this decide where each
                // piece sits on its renderer's transform.
                hand1.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "肩甲2") as Texture2D)
                , new Rect(0, 0, 28, 34)
                , new Vector2(0.613547f, 0.09983414f), 113.6f);
                hand2.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "手甲1") as Texture2D)
               , new Rect(0, 0, 40, 45)
                , new Vector2(0.2865098f, 0.1507153f), 113.6f);
                hand3.sprite = newSprtie;

                //手甲2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "手甲2") as Texture2D)
                , new Rect(0, 0, 42, 52)
                , new Vector2(0.4353031f, 0.3913642f), 113.6f);
                hand4.sprite = newSprtie;
                //手甲3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "手甲3") as Texture2D)
                , new Rect(0, 0, 35, 34)
                , new Vector2(0.4425587f, 0.566006f), 113.6f);
                hand5.sprite = newSprtie;

                //脚1
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "脚1") as Texture2D)
               , new Rect(0, 0, 51, 96)
                , new Vector2(0.6087168f, 0.7667767f), 113.6f);
                foot1.sprite = newSprtie;
                //脚2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "脚2") as Texture2D)
               , new Rect(0, 0, 47, 94)
                , new Vector2(0.3817381f, 0.7984049f), 113.6f);
                foot2.sprite = newSprtie;
                //脚3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "脚3") as Texture2D)
               , new Rect(0, 0, 40, 91)
                , new Vector2(0.4374312f, 0.3336084f), 113.6f);
                foot3.sprite = newSprtie;
                //脚4
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "脚4") as Texture2D)
               , new Rect(0, 0, 46, 91)
                , new Vector2(0.4564739f, 0.3281079f), 113.6f);
                foot4.sprite = newSprtie;
                //脚5
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "脚5") as Texture2D)
               , new Rect(0, 0, 40, 31)
                , new Vector2(0.447254f, 0.5220826f), 113.6f);
                // In this set the texture ending in 5 fills foot6 and the one ending in 6 fills
                // foot5. The green set for this sex keeps them in order.
                foot6.sprite = newSprtie;
                //脚6
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "脚6") as Texture2D)
               , new Rect(0, 0, 42, 27)
                , new Vector2(0.4409409f, 0.4906572f), 113.6f);
                foot5.sprite = newSprtie;
                qundi.sprite = null;



            }
            else if (ArmorLevel == 2)
            {
                // Green folder with its own set prefix. The body rect is 78 by 124 with a pivot
                // close to center.
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "身体") as Texture2D)
               , new Rect(0, 0, 78, 124)
               , new Vector2(0.523077f, 0.4798388f), 113.6f);
                body.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "肩凯1") as Texture2D)
                , new Rect(0, 0, 39, 40)
                , new Vector2(0.3673892f, 0.2190693f), 113.6f);
                hand1.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "肩凯2") as Texture2D)
                , new Rect(0, 0, 33, 38)
                , new Vector2(0.5685412f, 0.1522127f), 113.6f);
                hand2.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "手1") as Texture2D)
               , new Rect(0, 0, 32, 38)
                , new Vector2(0.3375f, 0.08421054f), 113.6f);
                hand3.sprite = newSprtie;

                //手2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "手2") as Texture2D)
                , new Rect(0, 0, 30, 34)
                , new Vector2(0.4691676f, 0.5057279f), 113.6f);
                // Here hand5 takes the texture ending in 2 and hand4 the one ending in 3. The
                // labels above each block name the file, not the renderer.
                hand5.sprite = newSprtie;
                //手3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "手3") as Texture2D)
                , new Rect(0, 0, 40, 47)
                , new Vector2(0.4579396f, 0.4398625f), 113.6f);
                hand4.sprite = newSprtie;

                //脚1
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "脚1") as Texture2D)
               , new Rect(0, 0, 40, 66)
                , new Vector2(0.6040378f, 0.8988754f), 113.6f);
                // A pivot y of 0.8988754 on a 66-pixel-tall rect puts the anchor about 59.3 pixels
                // up, near the top edge. The sprite therefore extends mostly below its transform.
                foot1.sprite = newSprtie;
                //脚2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "脚2") as Texture2D)
               , new Rect(0, 0, 39, 68)
                , new Vector2(0.3899463f, 0.9604846f), 113.6f);
                foot2.sprite = newSprtie;
                //脚3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "脚3") as Texture2D)
               , new Rect(0, 0, 48, 91)
                , new Vector2(0.5027143f, 0.3367693f), 113.6f);
                foot3.sprite = newSprtie;
                //脚4
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "脚4") as Texture2D)
               , new Rect(0, 0, 47, 91)
                , new Vector2(0.4798698f, 0.3243325f), 113.6f);
                foot4.sprite = newSprtie;
                //脚5
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "脚5") as Texture2D)
               , new Rect(0, 0, 41, 31)
                , new Vector2(0.4967523f, 0.4355675f), 113.6f);
                // Unlike the white set for this sex, foot5 and foot6 follow the path numbers here.
                foot5.sprite = newSprtie;
                //脚6
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "脚6") as Texture2D)
               , new Rect(0, 0, 39, 28)
                , new Vector2(0.4527126f, 0.5544101f), 113.6f);
                foot6.sprite = newSprtie;
                qundi.sprite = null;

            }
            else if (ArmorLevel == 3)
            {
                // Blue folder. For this sex qundi stays empty at level 3, while the sex 2 blue set
                // fills it.
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "身体") as Texture2D)
               , new Rect(0, 0, 74, 113)
               , new Vector2(0.4737624f, 0.4369984f), 113.6f);
                body.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "肩凯1") as Texture2D)
                , new Rect(0, 0, 48, 65)
                , new Vector2(0.3875406f, 0.4341361f), 113.6f);
                hand1.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "肩凯2") as Texture2D)
                , new Rect(0, 0, 41, 65)
                , new Vector2(0.5363199f, 0.4241126f), 113.6f);
                hand2.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "手1") as Texture2D)
               , new Rect(0, 0, 39, 47)
                , new Vector2(0.2957116f, 0.1534938f), 113.6f);
                hand3.sprite = newSprtie;

                //手3

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "手3") as Texture2D)
                , new Rect(0, 0, 46, 55)
                , new Vector2(0.3801611f, 0.3496566f), 113.6f);
                // hand4 gets the texture ending in 3 although its block comes first. Each load and
                // assignment is independent, so the order of these blocks doesn't affect the
                // result.
                hand4.sprite = newSprtie;
                //手2

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "手2") as Texture2D)
                , new Rect(0, 0, 32, 35)
                , new Vector2(0.4906035f, 0.5272049f), 113.6f);
                hand5.sprite = newSprtie;


                //脚1
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "脚1") as Texture2D)
               , new Rect(0, 0, 48, 91)
                , new Vector2(0.576007f, 0.7978229f), 113.6f);
                foot1.sprite = newSprtie;
                //脚2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "脚2") as Texture2D)
               , new Rect(0, 0, 49, 89)
                , new Vector2(0.3959721f, 0.8193011f), 113.6f);
                foot2.sprite = newSprtie;
                //脚3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "脚3") as Texture2D)
               , new Rect(0, 0, 42, 89)
                , new Vector2(0.4029073f, 0.3324741f), 113.6f);
                foot3.sprite = newSprtie;
                //脚4
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "脚4") as Texture2D)
               , new Rect(0, 0, 45, 92)
                , new Vector2(0.482436f, 0.3253152f), 113.6f);
                foot4.sprite = newSprtie;
                //脚5
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "脚5") as Texture2D)
               , new Rect(0, 0, 42, 31)
                , new Vector2(0.4376467f, 0.4083625f), 113.6f);
                foot6.sprite = newSprtie;
                //脚6
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "脚6") as Texture2D)
               , new Rect(0, 0, 41, 27)
                , new Vector2(0.4429429f, 0.5562415f), 113.6f);
                foot5.sprite = newSprtie;
                qundi.sprite = null;


            }
            else if (ArmorLevel == 4)
            {
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "身体") as Texture2D)
               , new Rect(0, 0, 88, 129)
               , new Vector2(0.475f, 0.4813954f), 113.6f);
                body.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "肩凯1") as Texture2D)
                , new Rect(0, 0, 47, 56)
                , new Vector2(0.4024908f, 0.437048f), 113.6f);
                hand1.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "肩凯2") as Texture2D)
                , new Rect(0, 0, 41, 58)
                , new Vector2(0.574741f, 0.4547064f), 113.6f);
                hand2.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "手1") as Texture2D)
               , new Rect(0, 0, 36, 48)
                , new Vector2(0.3339061f, 0.1162657f), 113.6f);
                hand3.sprite = newSprtie;

                //手2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "手2") as Texture2D)
                , new Rect(0, 0, 46, 53)
                , new Vector2(0.3927673f, 0.381157f), 113.6f);
                // In the purple set the texture ending in 2 fills hand4 and the one ending in 3
                // fills hand5, the opposite of the green and blue sets for this sex.
                hand4.sprite = newSprtie;
                //手3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "手3") as Texture2D)
                , new Rect(0, 0, 32, 34)
                , new Vector2(0.47718f, 0.5042957f), 113.6f);
                hand5.sprite = newSprtie;

                //脚1
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "脚1") as Texture2D)
               , new Rect(0, 0, 49, 98)
                , new Vector2(0.5630012f, 0.7749138f), 113.6f);
                foot1.sprite = newSprtie;
                //脚2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "脚2") as Texture2D)
               , new Rect(0, 0, 51, 97)
                , new Vector2(0.3638345f, 0.7792095f), 113.6f);
                foot2.sprite = newSprtie;
                //脚3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "脚3") as Texture2D)
               , new Rect(0, 0, 37, 89)
                , new Vector2(0.3897867f, 0.3267468f), 113.6f);
                foot3.sprite = newSprtie;
                //脚4
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "脚4") as Texture2D)
               , new Rect(0, 0, 37, 89)
                , new Vector2(0.5929925f, 0.3296105f), 113.6f);
                foot4.sprite = newSprtie;
                //脚5
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "脚5") as Texture2D)
               , new Rect(0, 0, 41, 43)
                , new Vector2(0.4684645f, 0.5801834f), 113.6f);
                foot6.sprite = newSprtie;
                //脚6
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "脚6") as Texture2D)
               , new Rect(0, 0, 39, 37)
                , new Vector2(0.4755485f, 0.7205042f), 113.6f);
                foot5.sprite = newSprtie;
                qundi.sprite = null;

            }
            else if (ArmorLevel == 5)
            {
                // The level 5 body is this sex's largest body rect, 151 by 194 pixels or about
                // 1.71 units tall. Its pivot is about 127.6 pixels up (0.6575246 × 194).
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "身体") as Texture2D)
               , new Rect(0, 0, 151, 194)
               , new Vector2(0.5f, 0.6575246f), 113.6f);
                body.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "肩凯1") as Texture2D)
                , new Rect(0, 0, 44, 55)
                , new Vector2(0.443741f, 0.3945143f), 113.6f);
                hand1.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "肩凯2") as Texture2D)
                , new Rect(0, 0, 40, 52)
                , new Vector2(0.5073136f, 0.3677917f), 113.6f);
                hand2.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "手1") as Texture2D)
               , new Rect(0, 0, 37, 58)
                , new Vector2(0.41316f, 0.1224647f), 113.6f);
                hand3.sprite = newSprtie;

                //手2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "手2") as Texture2D)
                , new Rect(0, 0, 31, 37)
                , new Vector2(0.5453246f, 0.4592123f), 113.6f);
                hand5.sprite = newSprtie;
                //手3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "手3") as Texture2D)
                , new Rect(0, 0, 63, 55)
                , new Vector2(0.290404f, 0.3797103f), 113.6f);
                hand4.sprite = newSprtie;

                //脚1
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "脚1") as Texture2D)
               , new Rect(0, 0, 62, 102)
                , new Vector2(0.6735404f, 0.7981714f), 113.6f);
                foot1.sprite = newSprtie;
                //脚2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "脚2") as Texture2D)
               , new Rect(0, 0, 50, 102)
                , new Vector2(0.4081855f, 0.7714484f), 113.6f);
                foot2.sprite = newSprtie;
                //脚3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "脚3") as Texture2D)
               , new Rect(0, 0, 37, 90)
                , new Vector2(0.4178911f, 0.381857f), 113.6f);
                foot3.sprite = newSprtie;
                //脚4
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "脚4") as Texture2D)
               , new Rect(0, 0, 44, 92)
                , new Vector2(0.4852964f, 0.3537274f), 113.6f);
                foot4.sprite = newSprtie;
                //脚5
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "脚5") as Texture2D)
               , new Rect(0, 0, 45, 32)
                , new Vector2(0.3989899f, 0.5479403f), 113.6f);
                foot6.sprite = newSprtie;
                //脚6
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "脚6") as Texture2D)
               , new Rect(0, 0, 47, 32)
                , new Vector2(0.4116162f, 0.5593433f), 113.6f);
                foot5.sprite = newSprtie;

                //裙底
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "裙底") as Texture2D)
               , new Rect(0, 0, 112, 134)
                , new Vector2(0.4710403f, 0.6018197f), 113.6f);
                // This is the only armor level for this sex that fills qundi, using a 112 by 134
                // texture. Every lower level clears it.
                qundi.sprite = newSprtie;

            }


        }
        else if (playerSex == 2)
        {
            // Sex 2 branch. It has the same structure as sex 1 and switches the armor folder and
            // word, while its weapon and shield values repeat the sex 1 copies.
            sexFolder = "nv";
            sexWord = "女";
            //武器
            if (weaponLevel == 0)
            {
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/剑") as Texture2D)
               , new Rect(0, 0, 47, 219)
               , new Vector2(0.5192226f, 0.4449945f), 113.6f);
                weapon.sprite = newSprtie;
                WeaponLight1.gameObject.SetActive(false);
                WeaponLight2.gameObject.SetActive(false);
                Light.SetActive(false);
            }
            else if (weaponLevel == 1)
            {
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/骑兵剑") as Texture2D)
                , new Rect(0, 0, 57, 246)
                , new Vector2(0.5473899f, 0.5f), 113.6f);
                weapon.sprite = newSprtie;
                WeaponLight1.gameObject.SetActive(false);
                WeaponLight2.gameObject.SetActive(false);
                Light.SetActive(false);
            }
            else if (weaponLevel == 2)
            {
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/精灵之风斧") as Texture2D)
                , new Rect(0, 0, 118, 231)
                , new Vector2(0.5280302f, 0.3940437f), 113.6f);
                weapon.sprite = newSprtie;
                WeaponLight1.gameObject.SetActive(false);
                WeaponLight2.gameObject.SetActive(false);
                Light.SetActive(false);
            }
            else if (weaponLevel == 3)
            {
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/圣骑锤") as Texture2D)
                , new Rect(0, 0, 133, 240)
                , new Vector2(0.5129188f, 0.3754295f), 113.6f);
                weapon.sprite = newSprtie;
                WeaponLight1.gameObject.SetActive(false);
                WeaponLight2.gameObject.SetActive(false);
                Light.SetActive(false);
            }
            else if (weaponLevel == 4)
            {
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/妖刀村正") as Texture2D)
                , new Rect(0, 0, 56, 313)
                , new Vector2(0.3479432f, 0.5773193f), 113.6f);
                weapon.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/妖光") as Texture2D)
                , new Rect(0, 0, 46, 143)
                , new Vector2(0.5f, 0.5f), 113.6f);
                // Here the overlay sprite is assigned before activation, the reverse of the sex 1
                // copy; the rendered result is the same.
                WeaponLight1.sprite = newSprtie;
                WeaponLight1.gameObject.SetActive(true);
                WeaponLight2.gameObject.SetActive(false);
                Light.SetActive(false);
                   
            }
            else if (weaponLevel == 5)
            {
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/圣剑-Excalibur") as Texture2D)
                , new Rect(0, 0, 77, 318)
                , new Vector2(0.5587724f, 0.5731357f), 113.6f);
                weapon.sprite = newSprtie;
                WeaponLight1.gameObject.SetActive(false);
                WeaponLight2.gameObject.SetActive(true);
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/圣剑金光") as Texture2D)
                , new Rect(0, 0, 70, 152)
                , new Vector2(0.5f, 0.5f), 113.6f);
                WeaponLight2.sprite = newSprtie;
                WeaponLight2.gameObject.SetActive(true);
                Light.SetActive(true);

            }

            //盾

            if (shieldLevel == 0)
            {
                newSprtie = Sprite.Create((Resources.Load("Weapon/common/盾") as Texture2D)
                 , new Rect(0, 0, 65, 71)
               , new Vector2(0.5f, 0.5f), 113.6f);
                def.sprite = newSprtie;
            }
            else if (shieldLevel == 1)
            {



                newSprtie = Sprite.Create((Resources.Load("Weapon/common/骑兵盾") as Texture2D)
                , new Rect(0, 0, 65, 72)
                , new Vector2(0.5f, 0.5f), 113.6f);
                def.sprite = newSprtie;

            }
            else if (shieldLevel == 2)
            {


                newSprtie = Sprite.Create((Resources.Load("Weapon/common/精灵之风盾") as Texture2D)
                , new Rect(0, 0, 76, 73)
                , new Vector2(0.5137532f, 0.5357962f), 113.6f);
                def.sprite = newSprtie;

            }
            else if (shieldLevel == 3)
            {

                newSprtie = Sprite.Create((Resources.Load("Weapon/common/圣骑盾") as Texture2D)
                , new Rect(0, 0, 77, 86)
                , new Vector2(0.5671665f, 0.5601376f), 113.6f);
                def.sprite = newSprtie;


            }
            else if (shieldLevel == 4)
            {

                newSprtie = Sprite.Create((Resources.Load("Weapon/common/鬼面盾") as Texture2D)
                , new Rect(0, 0, 66, 100)
                , new Vector2(0.5065084f, 0.3940437f), 113.6f);
                def.sprite = newSprtie;

            }
            else if (shieldLevel == 5)
            {

                newSprtie = Sprite.Create((Resources.Load("Weapon/common/六翼天使盾") as Texture2D)
                , new Rect(0, 0, 101, 99)
                , new Vector2(0.4407192f, 0.4099858f), 113.6f);
                def.sprite = newSprtie;

            }


            //铠甲

            if (ArmorLevel == 0)
            {
                // Level 0 for this sex uses its own piece names and rect sizes. As for sex 1, it
                // uses only centered pivots and writes the sex word inside each literal.
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/女皮装身体") as Texture2D)
                , new Rect(0, 0, 66, 99)
               , new Vector2(0.5f, 0.5f), 113.6f);
                body.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/女皮装手1") as Texture2D)
                , new Rect(0, 0, 28, 38)
                , new Vector2(0.5f, 0.5f), 113.6f);
                hand1.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/女皮装手2") as Texture2D)
                , new Rect(0, 0, 29, 32)
                , new Vector2(0.5f, 0.5f), 113.6f);
                hand2.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/女皮装手3") as Texture2D)
                , new Rect(0, 0, 41, 66)
                , new Vector2(0.5f, 0.5f), 113.6f);
                hand3.sprite = newSprtie;


                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/女皮装手4") as Texture2D)
                , new Rect(0, 0, 37, 53)
                , new Vector2(0.5f, 0.5f), 113.6f);
                hand4.sprite = newSprtie;

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/女皮装手5") as Texture2D)
                , new Rect(0, 0, 30, 32)
                , new Vector2(0.5f, 0.5f), 113.6f);
                hand5.sprite = newSprtie;

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/女皮装腿1") as Texture2D)
                , new Rect(0, 0, 27, 31)
                , new Vector2(0.5f, 0.5f), 113.6f);
                foot1.sprite = newSprtie;

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/女皮装腿2") as Texture2D)
                , new Rect(0, 0, 27, 30)
                , new Vector2(0.5f, 0.5f), 113.6f);
                foot2.sprite = newSprtie;

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/女皮装腿3") as Texture2D)
                , new Rect(0, 0, 40, 88)
                , new Vector2(0.5f, 0.5f), 113.6f);
                foot3.sprite = newSprtie;

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/女皮装腿4") as Texture2D)
                , new Rect(0, 0, 33, 88)
                , new Vector2(0.5f, 0.5f), 113.6f);
                foot4.sprite = newSprtie;

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/女皮装腿5") as Texture2D)
                , new Rect(0, 0, 39, 27)
                , new Vector2(0.5f, 0.5f), 113.6f);
                foot5.sprite = newSprtie;

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/new/女皮装腿6") as Texture2D)
                , new Rect(0, 0, 41, 29)
                , new Vector2(0.5f, 0.5f), 113.6f);
                foot6.sprite = newSprtie;
                qundi.sprite = null;
            }
            else if (ArmorLevel == 1)
            {
                // The set names match the sex 1 white armor, but the rects and pivots are not
                // shared: the body here is 64 by 126, against 67 by 140 for sex 1.
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "身甲") as Texture2D)
               , new Rect(0, 0, 64, 126)
               , new Vector2(0.5054147f, 0.6155115f), 113.6f);
                body.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "肩甲1") as Texture2D)
                , new Rect(0, 0, 35, 31)
                , new Vector2(0.256302f, -0.2533838f), 113.6f);
                // A pivot may lie outside the rect. y = -0.2533838 on a 31-pixel height puts the
                // anchor about 7.9 pixels below the bottom edge, so the whole sprite draws above
                // its transform. x puts it about 9.0 pixels from the left.
                hand1.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "肩甲2") as Texture2D)
                , new Rect(0, 0, 24, 31)
                , new Vector2(0.9333334f, 0.006451587f), 113.6f);
                // x = 0.9333334 on a 24-pixel width anchors the sprite near its right edge, about
                // 22.4 pixels in.
                hand2.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "手甲1") as Texture2D)
               , new Rect(0, 0, 40, 45)
                , new Vector2(0.3329208f, 0.2827284f), 113.6f);
                hand3.sprite = newSprtie;

                //手甲2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "手甲2") as Texture2D)
                , new Rect(0, 0, 42, 52)
                , new Vector2(0.4404107f, 0.4958747f), 113.6f);
                hand4.sprite = newSprtie;
                //手甲3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "手甲3") as Texture2D)
                , new Rect(0, 0, 35, 34)
                , new Vector2(0.455917f, 0.5742573f), 113.6f);
                hand5.sprite = newSprtie;

                //脚1
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "脚1") as Texture2D)
               , new Rect(0, 0, 49, 81)
                , new Vector2(0.4681754f, 0.3638616f), 113.6f);
                foot1.sprite = newSprtie;
                //脚2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "脚2") as Texture2D)
               , new Rect(0, 0, 45, 82)
                , new Vector2(0.5075174f, 0.373488f), 113.6f);
                foot2.sprite = newSprtie;
                //脚3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "脚3") as Texture2D)
               , new Rect(0, 0, 41, 89)
                , new Vector2(0.5925366f, 0.5261279f), 113.6f);
                foot3.sprite = newSprtie;
                //脚4
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "脚4") as Texture2D)
               , new Rect(0, 0, 42, 89)
                , new Vector2(0.4184085f, 0.4944996f), 113.6f);
                foot4.sprite = newSprtie;
                //脚5
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "脚5") as Texture2D)
               , new Rect(0, 0, 40, 28)
                , new Vector2(0.518018f, 0.5300301f), 113.6f);
                // For this sex's white set, foot5 and foot6 follow the path numbers, unlike the
                // sex 1 white set.
                foot5.sprite = newSprtie;
                //脚6
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/white/士兵凯" + sexWord + "脚6") as Texture2D)
               , new Rect(0, 0, 45, 29)
                , new Vector2(0.4459459f, 0.4891273f), 113.6f);
                foot6.sprite = newSprtie;
                qundi.sprite = null;



            }
            else if (ArmorLevel == 2)
            {
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "身体") as Texture2D)
               , new Rect(0, 0, 95, 134)
               , new Vector2(0.4959607f, 0.6374577f), 113.6f);
                body.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "肩凯1") as Texture2D)
                , new Rect(0, 0, 36, 37)
                , new Vector2(0.5306534f, -0.07196653f), 113.6f);
                // Negative y again: -0.07196653 × 37 ≈ -2.7 pixels, so the anchor sits just below
                // the rect.
                hand1.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "肩凯2") as Texture2D)
                , new Rect(0, 0, 32, 34)
                , new Vector2(0.7909175f, -0.03965901f), 113.6f);
                hand2.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "手1") as Texture2D)
               , new Rect(0, 0, 32, 45)
                , new Vector2(0.4052444f, 0.2758527f), 113.6f);
                hand3.sprite = newSprtie;

                //手3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "手3") as Texture2D)
                , new Rect(0, 0, 42, 44)
                , new Vector2(0.3949983f, 0.613116f), 113.6f);
                hand4.sprite = newSprtie;
                //手2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "手2") as Texture2D)
                , new Rect(0, 0, 29, 40)
                , new Vector2(0.5018967f, 0.4477445f), 113.6f);
                hand5.sprite = newSprtie;

                //脚1
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "脚1") as Texture2D)
               , new Rect(0, 0, 32, 69)
                , new Vector2(0.4444265f, 0.2436995f), 113.6f);
                foot1.sprite = newSprtie;
                //脚2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "脚2") as Texture2D)
               , new Rect(0, 0, 26, 69)
                , new Vector2(0.5113996f, 0.215062f), 113.6f);
                foot2.sprite = newSprtie;
                //脚3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "脚3") as Texture2D)
               , new Rect(0, 0, 51, 88)
                , new Vector2(0.5019608f, 0.5204546f), 113.6f);
                foot3.sprite = newSprtie;
                //脚4
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "脚4") as Texture2D)
               , new Rect(0, 0, 44, 86)
                , new Vector2(0.5475763f, 0.5114549f), 113.6f);
                foot4.sprite = newSprtie;
                //脚5
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "脚5") as Texture2D)
               , new Rect(0, 0, 40, 26)
                , new Vector2(0.529029f, 0.5754601f), 113.6f);
                foot5.sprite = newSprtie;
                //脚6
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/green/精灵之风" + sexWord + "脚6") as Texture2D)
               , new Rect(0, 0, 40, 27)
                , new Vector2(0.504004f, 0.5637677f), 113.6f);
                foot6.sprite = newSprtie;
                qundi.sprite = null;

            }
            else if (ArmorLevel == 3)
            {
                // The blue body for this sex is 156 by 155 pixels, about 1.37 units each way. This
                // set also fills qundi, further down.
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "身体") as Texture2D)
               , new Rect(0, 0, 156, 155)
               , new Vector2(0.5284534f, 0.6617985f), 113.6f);
                body.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "肩凯1") as Texture2D)
                , new Rect(0, 0, 35, 58)
                , new Vector2(0.3766159f, 0.3367697f), 113.6f);
                hand1.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "肩凯2") as Texture2D)
                , new Rect(0, 0, 42, 50)
                , new Vector2(0.6482986f, 0.3067011f), 113.6f);
                hand2.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "手1") as Texture2D)
               , new Rect(0, 0, 33, 48)
                , new Vector2(0.3067011f, 0.2465635f), 113.6f);
                hand3.sprite = newSprtie;

                //手3

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "手3") as Texture2D)
                , new Rect(0, 0, 37, 54)
                , new Vector2(0.4895515f, 0.479954f), 113.6f);
                hand4.sprite = newSprtie;
                //手2

                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "手2") as Texture2D)
                , new Rect(0, 0, 29, 31)
                , new Vector2(0.5f, 0.5f), 113.6f);
                hand5.sprite = newSprtie;


                //脚1
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "脚1") as Texture2D)
               , new Rect(0, 0, 46, 88)
                , new Vector2(0.3712593f, 0.2308133f), 113.6f);
                foot1.sprite = newSprtie;
                //脚2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "脚2") as Texture2D)
               , new Rect(0, 0, 46, 101)
                , new Vector2(0.565265f, 0.2394044f), 113.6f);
                foot2.sprite = newSprtie;
                //脚3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "脚3") as Texture2D)
               , new Rect(0, 0, 45, 94)
                , new Vector2(0.5478554f, 0.5300687f), 113.6f);
                foot3.sprite = newSprtie;
                //脚4
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "脚4") as Texture2D)
               , new Rect(0, 0, 41, 90)
                , new Vector2(0.4585366f, 0.4944444f), 113.6f);
                foot4.sprite = newSprtie;
                //脚5
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "脚5") as Texture2D)
               , new Rect(0, 0, 41, 27)
                , new Vector2(0.5f, 0.5f), 113.6f);
                foot5.sprite = newSprtie;
                //脚6
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "脚6") as Texture2D)
               , new Rect(0, 0, 41, 28)
                , new Vector2(0.483984f, 0.4853423f), 113.6f);
                foot6.sprite = newSprtie;

                //裙底
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/blue/圣骑凯" + sexWord + "裙底") as Texture2D)
               , new Rect(0, 0, 105, 87)
                , new Vector2(0.5f, 0.5f), 113.6f);
                // Blue is the only set below level 5 that assigns qundi, using a 105 by 87 texture
                // with a centered pivot.
                qundi.sprite = newSprtie;


            }
            else if (ArmorLevel == 4)
            {
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "身体") as Texture2D)
               , new Rect(0, 0, 112, 101)
               , new Vector2(0.518077f, 0.4770904f), 113.6f);
                body.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "肩凯1") as Texture2D)
                , new Rect(0, 0, 37, 35)
                , new Vector2(0.5272375f, -0.03342353f), 113.6f);
                // y = -0.03342353 × 35 ≈ -1.2 pixels, so the anchor sits just under the bottom
                // edge of the rect.
                hand1.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "肩凯2") as Texture2D)
                , new Rect(0, 0, 28, 35)
                , new Vector2(0.7483329f, 0.05107511f), 113.6f);
                hand2.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "手1") as Texture2D)
               , new Rect(0, 0, 31, 44)
                , new Vector2(0.4227731f, 0.2780645f), 113.6f);
                hand3.sprite = newSprtie;

                //手3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "手3") as Texture2D)
                , new Rect(0, 0, 40, 56)
                , new Vector2(0.4478809f, 0.4713631f), 113.6f);
                hand4.sprite = newSprtie;
                //手2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "手2") as Texture2D)
                , new Rect(0, 0, 30, 33)
                , new Vector2(0.5598511f, 0.478522f), 113.6f);
                hand5.sprite = newSprtie;

                //脚1
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "脚1") as Texture2D)
               , new Rect(0, 0, 26, 29)
                , new Vector2(0.5654792f, 0.4885452f), 113.6f);
                foot1.sprite = newSprtie;
                //脚2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "脚2") as Texture2D)
               , new Rect(0, 0, 25, 30)
                , new Vector2(0.5017183f, 0.4756586f), 113.6f);
                foot2.sprite = newSprtie;
                //脚3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "脚3") as Texture2D)
               , new Rect(0, 0, 43, 85)
                , new Vector2(0.5594382f, 0.4813863f), 113.6f);
                foot3.sprite = newSprtie;
                //脚4
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "脚4") as Texture2D)
               , new Rect(0, 0, 34, 88)
                , new Vector2(0.5f, 0.5f), 113.6f);
                foot4.sprite = newSprtie;
                //脚5
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "脚5") as Texture2D)
               , new Rect(0, 0, 38, 36)
                , new Vector2(0.5203472f, 0.5758876f), 113.6f);
                foot5.sprite = newSprtie;
                //脚6
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/purple/胧月" + sexWord + "脚6") as Texture2D)
               , new Rect(0, 0, 39, 34)
                , new Vector2(0.477531f, 0.6231391f), 113.6f);
                foot6.sprite = newSprtie;
                qundi.sprite = null;

            }
            else if (ArmorLevel == 5)
            {
                // The yellow body for this sex is 93 by 113 pixels, smaller than the sex 1 yellow
                // body at 151 by 194, so the two branches cannot share values.
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "身体") as Texture2D)
               , new Rect(0, 0, 93, 113)
               , new Vector2(0.4930409f, 0.5472505f), 113.6f);
                body.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "肩凯1") as Texture2D)
                , new Rect(0, 0, 33, 44)
                , new Vector2(0.4102711f, 0.1964491f), 113.6f);
                hand1.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "肩凯2") as Texture2D)
                , new Rect(0, 0, 33, 38)
                , new Vector2(0.8132704f, 0.1935855f), 113.6f);
                hand2.sprite = newSprtie;
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "手1") as Texture2D)
               , new Rect(0, 0, 43, 62)
                , new Vector2(0.5247743f, 0.222223f), 113.6f);
                hand3.sprite = newSprtie;

                //手2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "手2") as Texture2D)
                , new Rect(0, 0, 30, 36)
                , new Vector2(0.4948454f, 0.4613401f), 113.6f);
                hand5.sprite = newSprtie;
                //手3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "手3") as Texture2D)
                , new Rect(0, 0, 60, 59)
                , new Vector2(0.3056987f, 0.4412946f), 113.6f);
                hand4.sprite = newSprtie;

                //脚1
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "脚1") as Texture2D)
               , new Rect(0, 0, 33, 76)
                , new Vector2(0.4175605f, 0.1706759f), 113.6f);
                foot1.sprite = newSprtie;
                //脚2
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "脚2") as Texture2D)
               , new Rect(0, 0, 32, 78)
                , new Vector2(0.4852934f, 0.1724288f), 113.6f);
                foot2.sprite = newSprtie;
                //脚3
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "脚3") as Texture2D)
               , new Rect(0, 0, 53, 89)
                , new Vector2(0.6586915f, 0.5143182f), 113.6f);
                foot3.sprite = newSprtie;
                //脚4
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "脚4") as Texture2D)
               , new Rect(0, 0, 45, 88)
                , new Vector2(0.4638667f, 0.5287503f), 113.6f);
                foot4.sprite = newSprtie;
                //脚5
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "脚5") as Texture2D)
               , new Rect(0, 0, 45, 31)
                , new Vector2(0.456957f, 0.5319678f), 113.6f);
                // As in the sex 1 yellow set, the texture ending in 5 fills foot6 and the one
                // ending in 6 fills foot5.
                foot6.sprite = newSprtie;
                //脚6
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "脚6") as Texture2D)
               , new Rect(0, 0, 47, 30)
                , new Vector2(0.4159158f, 0.5940945f), 113.6f);
                foot5.sprite = newSprtie;

                //裙底
                newSprtie = Sprite.Create((Resources.Load("Weapon/" + sexFolder + "/yellow/天使" + sexWord + "裙底") as Texture2D)
               , new Rect(0, 0, 174, 118)
                , new Vector2(0.5366162f, 0.5633022f), 113.6f);
                // Widest sprite in the method at 174 by 118 pixels, anchored at about (93.4, 66.5)
                // from 0.5366162 × 174 and 0.5633022 × 118. It is the last assignment, so
                // ChangeEquip ends once qundi is set.
                qundi.sprite = newSprtie;

            }



        }
    }
}
