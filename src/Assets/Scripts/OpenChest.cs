/*
 * Runs a chest-opening screen in which the player spends one or ten chests, or buys more with
 * diamonds, and each opened chest rolls a weighted reward. A click handler takes the chests,
 * records a running total in PlayerPrefs, sets ChestType and the OneChest or TenChest flag, and
 * fires the Animator's "open" trigger. OpenChestEvent then flies one trail object, or staggers all
 * of them through a coroutine, toward per-slot targets. Each comepleteMoveN call spawns a pooled
 * effect, rolls that slot's reward through AddItems, and the last call of a batch shows the
 * collect button. GetChestItem_Click hides the slots and restores the buttons for the next open.
 */
using UnityEngine;
using System.Collections;

public class OpenChest : MonoBehaviour
{

    /// <summary>
    /// Receives every equipment reward through AddEquip, called with a first number from 1 to 4 and
    /// a second from 0 to 5.
    /// </summary>
    public EquipToggle equipToggle;
    /// <summary>
    /// Button objects: each of the first three carries a UIButton wired in Start, and all of them
    /// are hidden and shown as the screen moves between choosing, opening and collecting.
    /// </summary>
    public GameObject OpenOneChest;
    public GameObject OpenTenChest;
    public GameObject GetChestItem;
    public GameObject BtnBack;
    /// <summary>
    /// 0 means a single-chest open and 1 a ten-chest open; the click handlers set it and
    /// OpenChestEvent reads it to decide how many trails to launch.
    /// </summary>
    private int ChestType = 0;
    private Animator anim;
    /// <summary>
    /// Trail objects flown to the matching targetPos entry; the ten-chest coroutine walks the whole
    /// array, so targetPos and items need at least as many entries.
    /// </summary>
    public GameObject[] tuowei;
    public Transform[] targetPos;
    /// <summary>
    /// Reward slots, each with children named "Bg", "Item" and "Num" that are looked up by name to
    /// show the rolled reward.
    /// </summary>
    public GameObject[] items;
    public UILabel ChestNum;
    /// <summary>
    /// Lifetime count of opened chests, mirrored in PlayerPrefs "TotalChest"; AddItems uses it to
    /// hold back higher-tier equipment until more than 20 or 30 chests have been opened.
    /// </summary>
    private int totalChestNum;
    /// <summary>
    /// These flags record which kind of open is in flight so the right completion callback shows
    /// the collect button, slot 0 for one chest and slot 9 for ten.
    /// </summary>
    bool OneChest = false;
    bool TenChest = false;
    /// <summary>
    /// Mirrors PlayerPrefs "FirstChest"; while it is 0 the next reward landing in slot 0 is a fixed
    /// item instead of a random roll.
    /// </summary>
    private int IsFirstChest;
    /// <summary>
    /// Reward weights indexed by GetRange's ItemId; they sum to 1000, so the roll Random.Range(0,
    /// 1000), which yields 0 to 999, always falls under the highest cumulative bound.
    /// </summary>
    private int[] chance = {20, 20, 20, 20, 32, 32, 32, 32, 20, 20, 20, 20, 10, 10, 10, 10, 4, 4, 4, 4, 2, 2, 2, 2, 25, 25, 166, 166, 166, 50, 50};

    void Awake()
    {
    }

    void Start()
    {

        // NGUI's EventDelegate.Add appends each handler to the button's onClick list, so the
        // buttons need a UIButton component before Start runs.
        EventDelegate.Add(OpenOneChest.GetComponent<UIButton>().onClick, OneChest_Click);
        EventDelegate.Add(OpenTenChest.GetComponent<UIButton>().onClick, TenChest_Click);
        EventDelegate.Add(GetChestItem.GetComponent<UIButton>().onClick, GetChestItem_Click);
        // These DataManager getters run before the handlers below read DataManager.ChestNum and
        // DataManager.diamondNum directly.
        DataManager.GetChestNum();
        DataManager.GetDiamond();
        DataManager.GetGold();
        DataManager.GetAngerNum();
        DataManager.GetReLiveNum();
        // The persisted counters are read once here and after that kept in the fields, with each
        // change written straight back to PlayerPrefs.
        totalChestNum = PlayerPrefs.GetInt("TotalChest", 0);
        anim = GetComponent<Animator>();
        IsFirstChest = PlayerPrefs.GetInt("FirstChest", 0);
    }

    void FixedUpdate()
    {
        // The strings are compared first so the label text is only assigned when the count has
        // actually changed, not on every physics tick.
        if (ChestNum.text != DataManager.ChestNum.ToString())
        {
            ChestNum.text = DataManager.ChestNum.ToString();
        }
    }

    /// <summary>
    /// Resets the screen after rewards have been shown, hiding all three children of each slot so
    /// the next open starts with empty slots.
    /// </summary>
    void GetChestItem_Click()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].transform.FindChild("Bg").gameObject.SetActive(false);
            items[i].transform.FindChild("Item").gameObject.SetActive(false);
            items[i].transform.FindChild("Num").gameObject.SetActive(false);
        }
        OpenOneChest.SetActive(true);
        OpenTenChest.SetActive(true);
        GetChestItem.SetActive(false);
        BtnBack.SetActive(true);
        // Sends the Animator back to its idle state so that a later "open" trigger plays the
        // opening again.
        anim.SetTrigger("idle");
    }

    void TenChest_Click()
    {
        // The count is read again here so the check below uses DataManager's current value.
        DataManager.GetChestNum();

        if (DataManager.ChestNum >= 10)
        {
            // The total and PlayerPrefs are updated before any reward is rolled, so the roll sees
            // the new count; for example a total of 15 becomes 25, and the more-than-20 tier is
            // open for all ten rewards.
            totalChestNum = totalChestNum + 10;
            PlayerPrefs.SetInt("TotalChest", totalChestNum);
            DataManager.AddChestNum(-10);
            // The label is updated at once instead of waiting for the next FixedUpdate.
            ChestNum.text = DataManager.ChestNum.ToString();
            ChestType = 1;
            // The open buttons and the back button stay hidden until the collect button's handler
            // shows them again, which blocks a second open while the trails are flying.
            OpenOneChest.SetActive(false);
            OpenTenChest.SetActive(false);
            TenChest = true;
            BtnBack.SetActive(false);
            anim.SetTrigger("open");

        }
        else
        {
            // With fewer than ten chests, 50 diamonds buy ten chests but do not open them; the
            // player has to click again to spend them.
            if (DataManager.diamondNum >= 50)
            {
                DataManager.AddChestNum(10);
                DataManager.AddDiamond(-50);
            }
            else
            {

                // Without enough diamonds a "Pay" request with a fixed code is passed to
                // DataManager.PlayAndroidMethod; the same code is used for both chest buttons.
                DataManager.PlayAndroidMethod("Pay", "30000857430106");
            }

        }
    }

    void OneChest_Click()
    {
        DataManager.GetChestNum();

        // Any positive count lets a single chest open; at zero the else branch below buys one
        // chest for 5 diamonds.
        if (DataManager.ChestNum > 0)
        {
            totalChestNum = totalChestNum + 1;
            PlayerPrefs.SetInt("TotalChest", totalChestNum);
            DataManager.AddChestNum(-1);
            ChestNum.text = DataManager.ChestNum.ToString();
            ChestType = 0;
            OpenOneChest.SetActive(false);
            OpenTenChest.SetActive(false);
            OneChest = true;
            BtnBack.SetActive(false);
            // Only this handler checks anim for null; the ten-chest handler and GetChestItem_Click
            // call it unchecked.
            if (anim != null)
            {
                anim.SetTrigger("open");
            }
        }
        else
        {
            if (DataManager.diamondNum >= 5)
            {
                DataManager.AddChestNum(1);
                DataManager.AddDiamond(-5);
            }
            else
            {

                DataManager.PlayAndroidMethod("Pay", "30000857430106");
            }


        }
    }

    /// <summary>
    /// Starts the trail flights for the open that is under way, picking one or ten from ChestType
    /// as set by the last click handler.
    /// </summary>
    void OpenChestEvent()
    {
        // Sound plays only when DataManager.IsSoundPlay is set, using the legacy audio component
        // on this object.
        if (DataManager.IsSoundPlay)
        {
            audio.Play();
        }
        if (ChestType == 0)
        {
            tuowei[0].SetActive(true);
            // MoveTo is given the slot index, a 0.3 duration, the trail's current position as the
            // start, the slot target as the end, and this gameObject.
            tuowei[0].GetComponent<BaoxiangTuowei>().MoveTo(0, 0.3f, tuowei[0].transform.position, targetPos[0].position, gameObject);

        }
        else if (ChestType == 1)
        {
            StartCoroutine(creatTuowei());

        }
    }

    /// <summary>
    /// Launches one trail per array entry, 0.2 seconds apart, so with ten trails the last starts
    /// 1.8 seconds after the first.
    /// </summary>
    IEnumerator creatTuowei()
    {

        for (int i = 0; i < tuowei.Length; i++)
        {
            tuowei[i].SetActive(true);
            tuowei[i].GetComponent<BaoxiangTuowei>().MoveTo(i, 0.3f, tuowei[i].transform.position, targetPos[i].position, gameObject);
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Tests the half-open range min &lt;= value &lt; max, so a roll equal to a band's upper bound
    /// belongs to the next band.
    /// </summary>
    bool ifAmount(float value, float min, float max)
    {
        if (value >= min && value < max)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Returns the cumulative weight band [sum of chance before ItemId, sum through ItemId] as a
    /// two-element array. For example ItemId 2 gives [20+20, 20+20+20] = [40, 60], and ItemId 0
    /// gives [0, 20].
    /// </summary>
    int[] GetRange(int ItemId)
    {
        int[] range = new int[2];
        // ItemId 1 sets the lower bound to 0 directly instead of summing the weights before it.
        if (ItemId == 1)
        {
            range[0] = 0;
        }
        else
        {
            int min = 0;
            // The loop runs over the whole array and adds only entries below ItemId; an ItemId
            // past the end gives the total of 1000.
            for (int i = 0; i < chance.Length; i++)
            {
                if (i < ItemId)
                {
                    min += chance[i];
                }
            }
            range[0] = min;
        }


        // The upper bound adds chance[ItemId] on top of the entries before it, so consecutive ids
        // give touching bands.
        int max = 0;
        for (int i = 0; i < chance.Length; i++)
        {
            if (i < ItemId + 1)
            {
                max += chance[i];
            }
        }
        range[1] = max;
        return range;
    }

    /// <summary>
    /// Takes num chests away through a negative AddChestNum.
    /// </summary>
    void achiveFromBaoxiang(int num)
    {
        DataManager.AddChestNum(-num);
        for (int i = 0; i < num; i++)
        {
        }
    }
    /// <summary>
    /// Rolls a reward for slot ItemID, shows the slot's three children, sets their sprites and
    /// label, and credits the reward to equipToggle or DataManager.
    /// </summary>
    void AddItems(int ItemID)
    {
        // Logs the running chest total, which already includes the chests in the current batch.
        Debug.Log("一共开了：+" + totalChestNum + "个宝箱");
        // One roll per slot, with every band below compared to the same value; for example a roll
        // of 500 lies past the first 26 weights (402) and inside [402, 568), so it pays 1000 gold.
        int roll = Random.Range(0, 1000);
        // The children are shown before the chain, so a roll that meets no band leaves the slot
        // showing whatever sprites it had before.
        items[ItemID].transform.FindChild("Bg").gameObject.SetActive(true);
        items[ItemID].transform.FindChild("Item").gameObject.SetActive(true);
        items[ItemID].transform.FindChild("Num").gameObject.SetActive(true);
        // Bands 0 to 3 give base-tier equipment (second AddEquip argument 0), one for each first
        // argument from 1 to 4.
        if (ifAmount(roll, GetRange(0)[0], GetRange(0)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "白底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq10";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
            equipToggle.AddEquip(1, 0);
            Debug.Log("新手武器");
        }
        else if (ifAmount(roll, GetRange(1)[0], GetRange(1)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "白底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq20";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
            equipToggle.AddEquip(2, 0);
            Debug.Log("新手铠甲");
        }
        else if (ifAmount(roll, GetRange(2)[0], GetRange(2)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "白底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq30";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
            equipToggle.AddEquip(3, 0);
            Debug.Log("新手盾牌");
        }
        else if (ifAmount(roll, GetRange(3)[0], GetRange(3)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "白底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq40";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
            equipToggle.AddEquip(4, 0);
            Debug.Log("新手精灵");
        }
        else if (ifAmount(roll, GetRange(4)[0], GetRange(4)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "白底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq11";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
            equipToggle.AddEquip(1, 1);
            Debug.Log("白色武器");
        }
        else if (ifAmount(roll, GetRange(5)[0], GetRange(5)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "白底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq21";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
            equipToggle.AddEquip(2, 1);
            Debug.Log("白色铠甲");
        }
        // This is a plain if, so it starts a separate chain from the one above, and it is tested
        // whatever happened there.
        if (ifAmount(roll, GetRange(6)[0], GetRange(6)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "白底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq31";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
            equipToggle.AddEquip(3, 1);
            Debug.Log("白色盾牌");
        }
        else if (ifAmount(roll, GetRange(7)[0], GetRange(7)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "白底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq41";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
            equipToggle.AddEquip(4, 1);
            Debug.Log("白色精灵");
        }
        else if (ifAmount(roll, GetRange(8)[0], GetRange(8)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "绿底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq12";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
            equipToggle.AddEquip(1, 2);
            Debug.Log("绿色武器");
        }
        else if (ifAmount(roll, GetRange(9)[0], GetRange(9)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "绿底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq22";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
            equipToggle.AddEquip(2, 2);
            Debug.Log("绿色铠甲");
        }
        else if (ifAmount(roll, GetRange(10)[0], GetRange(10)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "绿底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq32";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
            equipToggle.AddEquip(3, 2);
            Debug.Log("绿色盾牌");
        }
        // This is also a plain if, starting the last chain, which runs through band 30.
        if (ifAmount(roll, GetRange(11)[0], GetRange(11)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "绿底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq42";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
            equipToggle.AddEquip(4, 2);
            Debug.Log("绿色精灵");
        }
        else if (ifAmount(roll, GetRange(12)[0], GetRange(12)[1]))
        {
            // Bands 12 to 15 pay tier-3 equipment only after more than 20 lifetime chests; before
            // that the same band pays 3 diamonds.
            if (totalChestNum > 20)
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "蓝底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq13";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
                equipToggle.AddEquip(1, 3);
                Debug.Log("蓝色武器");
            }
            else
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "水晶图标";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "3";
                DataManager.AddDiamond(3);
                Debug.Log("钻石3");
            }

        }
        else if (ifAmount(roll, GetRange(13)[0], GetRange(13)[1]))
        {
            if (totalChestNum > 20)
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "蓝底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq23";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
                equipToggle.AddEquip(2, 3);
                Debug.Log("蓝色铠甲");
            }
            else
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "水晶图标";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "3";
                DataManager.AddDiamond(3);
                Debug.Log("钻石3");
            }
        }
        else if (ifAmount(roll, GetRange(14)[0], GetRange(14)[1]))
        {
            if (totalChestNum > 20)
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "蓝底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq33";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
                equipToggle.AddEquip(3, 3);
                Debug.Log("蓝色盾牌");
            }
            else
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "水晶图标";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "3";
                DataManager.AddDiamond(3);
                Debug.Log("钻石3");
            }
        }
        else if (ifAmount(roll, GetRange(15)[0], GetRange(15)[1]))
        {
            if (totalChestNum > 20)
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "蓝底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq43";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
                equipToggle.AddEquip(4, 3);
                Debug.Log("蓝色精灵");
            }
            else
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "水晶图标";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "3";
                DataManager.AddDiamond(3);
                Debug.Log("钻石3");
            }
        }
        else if (ifAmount(roll, GetRange(16)[0], GetRange(16)[1]))
        {
            if (totalChestNum > 30)
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq14";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
                equipToggle.AddEquip(1, 4);
                Debug.Log("紫色武器");
            }
            else
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "水晶图标";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "5";
                DataManager.AddDiamond(5);
                Debug.Log("钻石5");
            }
        }
        else if (ifAmount(roll, GetRange(17)[0], GetRange(17)[1]))
        {
            if (totalChestNum > 30)
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq24";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
                equipToggle.AddEquip(2, 4);
                Debug.Log("紫色铠甲");
            }
            else
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "水晶图标";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "5";
                DataManager.AddDiamond(5);
                Debug.Log("钻石5");
            }
        }
        else if (ifAmount(roll, GetRange(18)[0], GetRange(18)[1]))
        {
            if (totalChestNum > 30)
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq34";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
                equipToggle.AddEquip(3, 4);
                Debug.Log("紫色盾牌");
            }
            else
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "水晶图标";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "5";
                DataManager.AddDiamond(5);
                Debug.Log("钻石5");
            }
        }
        else if (ifAmount(roll, GetRange(19)[0], GetRange(19)[1]))
        {

            if (totalChestNum > 30)
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq44";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
                equipToggle.AddEquip(4, 4);
                Debug.Log("紫色精灵");
            }
            else
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "水晶图标";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "5";
                DataManager.AddDiamond(5);
                Debug.Log("钻石5");
            }
        }
        else if (ifAmount(roll, GetRange(20)[0], GetRange(20)[1]))
        {
            if (totalChestNum > 30)
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "橙底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq15";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
                equipToggle.AddEquip(1, 5);
                Debug.Log("橙色武器");
            }
            else
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "水晶图标";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "5";
                DataManager.AddDiamond(5);
                Debug.Log("钻石5");
            }
        }
        else if (ifAmount(roll, GetRange(21)[0], GetRange(21)[1]))
        {
            if (totalChestNum > 30)
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "橙底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq25";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
                equipToggle.AddEquip(2, 5);
                Debug.Log("橙色铠甲");
            }
            else
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "水晶图标";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "5";
                DataManager.AddDiamond(5);
                Debug.Log("钻石5");
            }
        }
        else if (ifAmount(roll, GetRange(22)[0], GetRange(22)[1]))
        {
            if (totalChestNum > 30)
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "橙底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq35";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
                equipToggle.AddEquip(3, 5);
                Debug.Log("橙色盾牌");
            }
            else
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "水晶图标";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "5";
                DataManager.AddDiamond(5);
                Debug.Log("钻石5");
            }
        }
        else if (ifAmount(roll, GetRange(23)[0], GetRange(23)[1]))
        {
            if (totalChestNum > 30)
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "橙底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq45";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
                equipToggle.AddEquip(4, 5);
                Debug.Log("橙色精灵");
            }
            else
            {
                items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
                items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "水晶图标";
                items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "5";
                DataManager.AddDiamond(5);
                Debug.Log("钻石5");
            }
        }
        else if (ifAmount(roll, GetRange(24)[0], GetRange(24)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "怒气药水";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
            DataManager.AddAngerNum(1);
            Debug.Log("怒气药水");
        }
        else if (ifAmount(roll, GetRange(25)[0], GetRange(25)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "十字架";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = " ";
            DataManager.AddReLiveNum(1);
            Debug.Log("十字架");
        }
        else if (ifAmount(roll, GetRange(26)[0], GetRange(26)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "蓝底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "金币图标";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "1000";
            DataManager.AddGold(1000);
            Debug.Log("金币1000");
        }
        else if (ifAmount(roll, GetRange(27)[0], GetRange(27)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "蓝底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "金币图标";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "700";
            DataManager.AddGold(700);
            Debug.Log("金币700");
        }
        else if (ifAmount(roll, GetRange(28)[0], GetRange(28)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "蓝底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "金币图标";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "400";
            DataManager.AddGold(400);
            Debug.Log("金币400");
        }
        else if (ifAmount(roll, GetRange(29)[0], GetRange(29)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "水晶图标";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "5";
            DataManager.AddDiamond(5);
            Debug.Log("钻石5");
        }
        else if (ifAmount(roll, GetRange(30)[0], GetRange(30)[1]))
        {
            items[ItemID].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "紫底";
            items[ItemID].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "水晶图标";
            items[ItemID].transform.FindChild("Num").GetComponent<UILabel>().text = "3";
            DataManager.AddDiamond(3);
            Debug.Log("钻石3");
        }
    }

    /// <summary>
    /// Completes slot 0. It hides trail 0, spawns the pooled "baoxiangExp" effect at the slot
    /// target, puts the trail back at origion for the next flight, and then pays the reward.
    /// </summary>
    void comepleteMove0(Vector3 origion)
    {
        tuowei[0].SetActive(false);

        // Spawn comes from the PoolManager pool "baoxiang", which has to exist in the scene; this
        // code never despawns the effect.
        GameObject boxChange = PathologicalGames.PoolManager.Pools["baoxiang"].Spawn("baoxiangExp").gameObject;
        boxChange.transform.position = targetPos[0].position;
        tuowei[0].transform.position = origion;
        // On the first chest ever this slot pays a fixed item instead of rolling, and the flag is
        // saved first so it is not paid again; it matches band 4's reward.
        if (IsFirstChest == 0)
        {
            IsFirstChest = 1;
            PlayerPrefs.SetInt("FirstChest", 1);
            items[0].transform.FindChild("Bg").gameObject.SetActive(true);
            items[0].transform.FindChild("Item").gameObject.SetActive(true);
            items[0].transform.FindChild("Num").gameObject.SetActive(true);

            items[0].transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "白底";
            items[0].transform.FindChild("Item").GetComponent<UISprite>().spriteName = "eq11";
            items[0].transform.FindChild("Num").GetComponent<UILabel>().text = " ";

            equipToggle.AddEquip(1, 1);
        }
        else
        {
            // This callback serves slot 0 of both open types, so the first ten-chest batch also
            // gets the fixed item in slot 0.
            AddItems(0);
        }
        // For a single chest this is the last callback, so the collect button appears here; in a
        // ten-chest batch OneChest is false and the button waits for slot 9.
        if (OneChest)
        {
            OneChest = false;
            GetChestItem.SetActive(true);

        }

    }

    /// <summary>
    /// Slots 1 to 8 repeat slot 0's steps for their own index, always rolling through AddItems.
    /// </summary>
    void comepleteMove1(Vector3 origion)
    {
        tuowei[1].SetActive(false);

        GameObject boxChange = PathologicalGames.PoolManager.Pools["baoxiang"].Spawn("baoxiangExp").gameObject;
        boxChange.transform.position = targetPos[1].position;
        tuowei[1].transform.position = origion;
        AddItems(1);
    }

    void comepleteMove2(Vector3 origion)
    {
        tuowei[2].SetActive(false);

        GameObject boxChange = PathologicalGames.PoolManager.Pools["baoxiang"].Spawn("baoxiangExp").gameObject;
        boxChange.transform.position = targetPos[2].position;
        tuowei[2].transform.position = origion;
        AddItems(2);
    }

    void comepleteMove3(Vector3 origion)
    {
        tuowei[3].SetActive(false);

        GameObject boxChange = PathologicalGames.PoolManager.Pools["baoxiang"].Spawn("baoxiangExp").gameObject;
        boxChange.transform.position = targetPos[3].position;
        tuowei[3].transform.position = origion;
        AddItems(3);
    }

    void comepleteMove4(Vector3 origion)
    {
        tuowei[4].SetActive(false);

        GameObject boxChange = PathologicalGames.PoolManager.Pools["baoxiang"].Spawn("baoxiangExp").gameObject;
        boxChange.transform.position = targetPos[4].position;
        tuowei[4].transform.position = origion;
        AddItems(4);
    }

    void comepleteMove5(Vector3 origion)
    {
        tuowei[5].SetActive(false);

        GameObject boxChange = PathologicalGames.PoolManager.Pools["baoxiang"].Spawn("baoxiangExp").gameObject;
        boxChange.transform.position = targetPos[5].position;
        tuowei[5].transform.position = origion;
        AddItems(5);
    }

    void comepleteMove6(Vector3 origion)
    {
        tuowei[6].SetActive(false);

        GameObject boxChange = PathologicalGames.PoolManager.Pools["baoxiang"].Spawn("baoxiangExp").gameObject;
        boxChange.transform.position = targetPos[6].position;
        tuowei[6].transform.position = origion;
        AddItems(6);
    }

    void comepleteMove7(Vector3 origion)
    {
        tuowei[7].SetActive(false);

        GameObject boxChange = PathologicalGames.PoolManager.Pools["baoxiang"].Spawn("baoxiangExp").gameObject;
        boxChange.transform.position = targetPos[7].position;
        tuowei[7].transform.position = origion;
        AddItems(7);
    }

    void comepleteMove8(Vector3 origion)
    {
        tuowei[8].SetActive(false);

        GameObject boxChange = PathologicalGames.PoolManager.Pools["baoxiang"].Spawn("baoxiangExp").gameObject;
        boxChange.transform.position = targetPos[8].position;
        tuowei[8].transform.position = origion;
        AddItems(8);
    }
    /// <summary>
    /// Completes slot 9, the last trail launched in a ten-chest batch, and shows the collect
    /// button.
    /// </summary>
    void comepleteMove9(Vector3 origion)
    {
        // The button appears when this call begins, before its own reward is rolled or shown;
        // since trails start 0.2 seconds apart with equal 0.3 durations, the earlier slots should
        // already have landed.
        if (TenChest)
        {
            TenChest = false;
            GetChestItem.SetActive(true);

        }
        tuowei[9].SetActive(false);

        GameObject boxChange = PathologicalGames.PoolManager.Pools["baoxiang"].Spawn("baoxiangExp").gameObject;
        boxChange.transform.position = targetPos[9].position;
        tuowei[9].transform.position = origion;
        // Rolls the final slot's reward like the others; after this all ten slots show rewards and
        // the screen waits for GetChestItem_Click.
        AddItems(9);
    }
}
