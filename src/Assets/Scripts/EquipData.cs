/*
 * Holds the equipment tables and derives stats and costs from them. Rows are picked by type minus
 * one and columns by quality, so type runs 1 to 4 and quality 0 to 5. GetAttribute adds the hero's
 * base value to the equipment value, which is scaled by strength level; its string overload reads
 * quality and level from PlayerPrefs. The public per-level tables for diamonds, consumed equipment
 * and experience are built once per instance by Row and ExpTable.
 */
using UnityEngine;

// 装备数据表：类型 1武器 2铠甲 3盾牌 4精灵；品质 0新手 1白 2绿 3蓝 4紫 5橙；强化等级 1..11
public class EquipData
{
    string[][] names =
    {
        new string[] { "剑", "骑兵剑", "精灵之风斧", "圣骑锤", "妖刀村正", "圣剑" },
        new string[] { "皮装", "士兵凯", "精灵之风", "圣骑凯", "胧月", "圣铠" },
        new string[] { "盾", "骑兵盾", "精灵之风盾", "圣骑盾", "鬼面盾", "圣盾" },
        new string[] { "新手精灵", "白色精灵", "绿色精灵", "蓝色精灵", "紫色精灵", "光精灵" }
    };
    string[][] descriptions =
    {
        new string[] {
            "每个刚出发的勇者都有一把，聊胜于无哟~",
            "王国骑兵的制式佩剑，锋利又耐用。",
            "精灵们借风之力锻造的战斧，挥起来轻如鸿毛。",
            "圣骑士团的战锤，一锤下去邪恶统统退散！",
            "传说会吞噬主人灵魂的妖刀，妖光闪闪，小心使用哟~",
            "湖中仙所赐予亚瑟王的圣剑，使出誓约胜利之剑，一定会取得胜利。" },
        new string[] {
            "普通的皮装，挡挡风还是可以的。",
            "王国士兵的铠甲，结实可靠。",
            "精灵们用风之丝线织成的战衣，轻盈又坚韧。",
            "受过神圣祝福的圣骑士铠甲，邪恶难以近身。",
            "月光下锻造的铠甲，朦胧之中透着杀气。",
            "大天神亲手用光羽制作的圣凯，象征天神权威，整件铠甲圣气凌人。" },
        new string[] {
            "简陋的木盾，挡住史莱姆的口水没问题哟~",
            "王国骑兵的制式盾牌，结实耐用。",
            "精灵用风之力加护的盾牌，能吹散来袭的攻击。",
            "圣骑士团的盾牌，守护着身后的一切。",
            "刻着鬼面的盾牌，敌人看到都要抖三抖。",
            "由六翼大天使们集体所创造，绝对防御一切攻击。" },
        new string[] {
            "刚刚诞生的小精灵，会默默地守护着你。",
            "白色的小精灵，能替你挡下一点点伤害。",
            "森林里的绿色精灵，守护之力渐渐变强了。",
            "湖水中的蓝色精灵，冷静地为你抵挡攻击。",
            "神秘的紫色精灵，守护之力非同一般。",
            "与你签订契约的最强精灵，赐予你圣剑并用强大的守护之力守护着你。" }
    };

    // 各品质装备 +1 时的属性：攻击、血量、护盾、减伤%（橙装与商店一致）
    int[][] equipAttribute =
    {
        new int[] { 10, 24, 45, 80, 130, 204 },
        new int[] { 170, 400, 750, 1330, 2170, 3400 },
        new int[] { 70, 170, 320, 560, 920, 1440 },
        new int[] { 1, 2, 4, 7, 11, 16 }
    };
    int[] heroBaseAttribute = { 20, 500, 100, 0 };     // 英雄自身的攻击、血量、护盾、减伤
    int[] strengthGold = { 50, 100, 200, 400, 800, 1500 };  // 每级强化所需金币

    public int[] equip_strength_chance = { 100, 90, 80, 70, 60, 50, 40, 30, 20, 10 };

    // 把成功率补到100%所需的钻石
    public int[] new_equip_need_diamond = Row(2, 1);
    public int[] white_equip_need_diamond = Row(3, 1);
    public int[] green_equip_need_diamond = Row(5, 1);
    public int[] blue_equip_need_diamond = Row(8, 1);
    public int[] purple_equip_need_diamond = Row(12, 1);
    public int[] orange_equip_need_diamond = Row(20, 1);

    // 每次强化消耗的同类同品质装备数量
    public int[] new_equip_strength_need_equip = Row(1, 2);
    public int[] white_equip_strength_need_equip = Row(1, 2);
    public int[] green_equip_strength_need_equip = Row(1, 3);
    public int[] blue_equip_strength_need_equip = Row(1, 3);
    public int[] purple_equip_strength_need_equip = Row(1, 4);
    public int[] orange_equip_strength_need_equip = Row(1, 5);

    public int[] need_exp = ExpTable();

    // 10 项，第 i 项 = i * mul / div（强化等级 i+1）
    static int[] Row(int mul, int div)
    {
        int[] row = new int[10];
        for (int i = 0; i < row.Length; i++)
        {
            // Integer division: Row(1, 2) gives 0,0,1,1,2,2,3,3,4,4 and Row(5, 1) gives 0,5,10 up
            // to 45.
            row[i] = i * mul / div;
        }
        return row;
    }

    // 升到下一级所需经验，下标为 等级-1
    static int[] ExpTable()
    {
        int[] exp = new int[98];
        for (int i = 0; i < exp.Length; i++)
        {
            // Level 1 needs 50*1*2 = 100, level 2 needs 300, and the last entry, level 98, needs
            // 50*98*99 = 485100.
            exp[i] = 50 * (i + 1) * (i + 2);
        }
        return exp;
    }

    public string[] GetEquipName(int type, int quality)
    {
        // Returns the name and the description together; a type or quality outside the tables
        // throws IndexOutOfRangeException.
        return new string[] { names[type - 1][quality], descriptions[type - 1][quality] };
    }

    // 装备本身的属性，每强化一级增加 +1 时的 10%
    public int GetEquipAttribute(int type, int quality, int slv)
    {
        // (9 + slv) / 10 leaves the table value at slv 1; a blue weapon (80) at slv 5 gives
        // 80*14/10 = 112, and integer division truncates any fraction.
        return equipAttribute[type - 1][quality] * (9 + slv) / 10;
    }

    // 英雄该项的总属性 = 自身 + 装备
    public int GetAttribute(int type, int quality, int slv)
    {
        // A white sword at slv 1 gives 20 + 24 = 44.
        return heroBaseAttribute[type - 1] + GetEquipAttribute(type, quality, slv);
    }

    public int GetAttribute(int type, string qualityKey, string slvKey)
    {
        // A missing key counts as quality 0 and level 1; a stored value that is not a number makes
        // int.Parse throw.
        return GetAttribute(type, int.Parse(PlayerPrefs.GetString(qualityKey, "0")), int.Parse(PlayerPrefs.GetString(slvKey, "1")));
    }

    // 强化所需金币，-1 表示已最强化
    public int NeedGold(int quality, int slv)
    {
        // At or above DataManager.MAX_EQUIP_STRENGTH_LEVEL there is nothing left to pay for.
        if (slv >= DataManager.MAX_EQUIP_STRENGTH_LEVEL)
        {
            return -1;
        }
        // Cost grows linearly with level: a green item (200) at slv 3 costs 600.
        return strengthGold[quality] * slv;
    }

    // 强化后的属性，100000 表示已最高级
    public int GetNextLevelNum(int type, int quality, int slv)
    {
        if (slv >= DataManager.MAX_EQUIP_STRENGTH_LEVEL)
        {
            return 100000;
        }
        // Looks one level ahead: purple armour (2170) at slv 2 gives 2170*12/10 = 2604.
        return GetEquipAttribute(type, quality, slv + 1);
    }
}
