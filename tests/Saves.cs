using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The save as the tests write and read it: counts with DataManager's check values, the equipment lists, and the
/// commands played through the host.</summary>
static class Saves
{
    // A count as DataManager stores it: the value and its check value (k × count − 1), the game's anti-tamper pair.
    static void Save(string key, string check, int k, int count)
    {
        PlayerPrefs.SetInt(key, count);
        // For example, SaveDiamonds(90) stores 90 and 3 × 90 − 1 = 269.
        PlayerPrefs.SetInt(check, k * count - 1);
    }

    /// <summary>
    /// Each count has its own multiplier; a pair written with the wrong one does not match.
    /// </summary>
    public static void SaveDiamonds(int count) { Save("DiamondNum", "DiamondDef", 3, count); }
    public static void SaveGold(int count) { Save("goldNum", "goldDef", 2, count); }
    public static void SaveCrosses(int count) { Save("ReLiveNum", "ReLiveDef", 4, count); }
    public static void SavePotions(int count) { Save("AngerNum", "AngerNumDef", 5, count); }
    public static void SaveChests(int count) { Save("ChestNum", "ChestNumDef", 6, count); }

    // A count as DataManager reads it back, checked against its pair.
    public static int SavedDiamonds() { DataManager.GetDiamond(); return DataManager.diamondNum; }
    /// <summary>
    /// Each Get rereads the prefs first, so the answer is the saved value, not what the game last
    /// held in memory.
    /// </summary>
    public static int SavedGold() { DataManager.GetGold(); return DataManager.goldNum; }
    public static int SavedCrosses() { DataManager.GetReLiveNum(); return DataManager.ReLiveNum; }
    public static int SavedPotions() { DataManager.GetAngerNum(); return DataManager.AngerNum; }
    public static int SavedChests() { DataManager.GetChestNum(); return DataManager.ChestNum; }

    /// <summary>A saved equipment list ("WeaopnList", "ArmorList", "ShielList" or "SpiritList") as EquipCtr writes it.</summary>
    public static List<EquipInfo> SavedList(string list)
    {
        return LitJson.JsonMapper.ToObject<EquipList>(PlayerPrefs.GetString(list, "")).equip_list;
    }

    /// <summary>Runs host commands, each of which must succeed (answer nothing).</summary>
    public static void Do(Host host, params string[] commands) { foreach (string c in commands) Assert.Equal("", host.Execute(c)); }
}
