using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Tables;
using UnityEngine;

/// <summary>
/// The player's saved profile. Each member is kept in PlayerPrefs under "Player.&lt;Name&gt;"
/// (the boost counts under "Player.PreItemDataList").
/// </summary>
public class GamePlayerInfo : SingletonBehaviour<GamePlayerInfo>
{
    private const string Prefix = "Player.";

    /// <summary>Money text (BigIntegerUnitCsv).</summary>
    public string Gold { get { return GetString("0"); } set { SetString(value); } }
    public string Diamond { get { return GetString("0"); } set { SetString(value); } }

    /// <summary>Furthest unlocked level ID.</summary>
    public int PlayerMaxCanPlayLevel { get { return GetInt(1); } set { SetInt(value); } }
    /// <summary>Boost of the current run: 0 none, 1 speed, 2 width, 3 length, 4 HP regen.</summary>
    public int UsingPreItemID { get { return GetInt(0); } set { SetInt(value); } }
    /// <summary>JSON list of the four boost counts; "" until level select first writes it.</summary>
    public string PreItemDataNumList { get { return GetString("", "PreItemDataList"); } set { SetString(value, "PreItemDataList"); } }

    // Racket upgrade levels, from 1.
    public int EffectHpLevel { get { return GetInt(1); } set { SetInt(value); } }
    public int EffectRecover { get { return GetInt(1); } set { SetInt(value); } }
    public int EffectWidth { get { return GetInt(1); } set { SetInt(value); } }
    public int EffectSpeed { get { return GetInt(1); } set { SetInt(value); } }
    public int EffectLength { get { return GetInt(1); } set { SetInt(value); } }

    /// <summary>1 = music and sounds on.</summary>
    public int SoundSwitch { get { return GetInt(1); } set { SetInt(value); } }
    /// <summary>1 = lights and post effects on.</summary>
    public int EffectSwitch { get { return GetInt(1); } set { SetInt(value); } }
    /// <summary>1 until the first session ends.</summary>
    public int IsFirstLogin { get { return GetInt(1); } set { SetInt(value); } }
    /// <summary>1 = the last clear set a new best time.</summary>
    public int SuccessTimeChange { get { return GetInt(0); } set { SetInt(value); } }
    /// <summary>Win streak toward the lucky slot.</summary>
    public int SuccessNum { get { return GetInt(0); } set { SetInt(value); } }

    // 1 once the tutorial was shown: levels 1, 5, 10 and the first spring hit.
    public int Tutorial1 { get { return GetInt(0); } set { SetInt(value); } }
    public int Tutorial2 { get { return GetInt(0); } set { SetInt(value); } }
    public int Tutorial3 { get { return GetInt(0); } set { SetInt(value); } }
    public int Tutorial4 { get { return GetInt(0); } set { SetInt(value); } }

    /// <summary>Spin speed set by springs; 0 = the unit's own.</summary>
    public float PlayerAngleSpeed { get { return PlayerPrefs.GetFloat(Prefix + "PlayerAngleSpeed", 0f); } set { PlayerPrefs.SetFloat(Prefix + "PlayerAngleSpeed", value); } }

    // Merge board, '#'-joined and parallel: item world positions "x,y", levels, types; slot positions.
    public string MergeItemPosList { get { return GetString(""); } set { SetString(value); } }
    public string MergeItemLevelList { get { return GetString(""); } set { SetString(value); } }
    public string MergeItemTypeList { get { return GetString(""); } set { SetString(value); } }
    public string MergeSlotPosList { get { return GetString(""); } set { SetString(value); } }

    // Where the player died in the current run (zero = none); not saved.
    public Vector3 PlayerDeadPos;
    public Vector3 PlayerDeadeAngles;

    /// <summary>Best time of a level; never cleared is float.MaxValue.</summary>
    public float GetLastTimeToLevel(int levelId)
    {
        float time;
        return GetMap<float>("LastTimeToLevel").TryGetValue(levelId, out time) ? time : float.MaxValue;
    }

    public void SetLastTimeToLevel(int levelId, float time)
    {
        SetMap("LastTimeToLevel", levelId, time);
    }

    public void AddSLevelToList(int levelId) { AddToList("SLevelList", levelId); }
    public void AddSSLevelToList(int levelId) { AddToList("SSLevelList", levelId); }
    public void AddSSSLevelToList(int levelId) { AddToList("SSSLevelList", levelId); }
    public bool IsContainSLevel(int levelId) { return GetList("SLevelList").Contains(levelId); }
    public bool IsContainSSLevel(int levelId) { return GetList("SSLevelList").Contains(levelId); }
    public bool IsContainSSSLevel(int levelId) { return GetList("SSSLevelList").Contains(levelId); }

    /// <summary>Gold purchases of a shop item so far.</summary>
    public int GetUserItemBuyNum(int itemID)
    {
        int num;
        return GetMap<int>("UserItemBuyNum").TryGetValue(itemID, out num) ? num : 0;
    }

    public void SetUserItemBuyNum(int itemID, int num)
    {
        SetMap("UserItemBuyNum", itemID, num);
    }

    /// <summary>Highest level of that item type on the merge board, at least 1.</summary>
    public int GetUserItemLevelMax(int itemType)
    {
        int max = 1;
        if (MergeItemLevelList == "" || MergeItemTypeList == "")
            return max;
        string[] levels = MergeItemLevelList.Split('#');
        string[] types = MergeItemTypeList.Split('#');
        for (int i = 0; i < levels.Length; i++)
        {
            if (int.Parse(types[i]) == itemType)
                max = Mathf.Max(max, int.Parse(levels[i]));
        }
        return max;
    }

    /// <summary>
    /// Item ID of the highest type-1 merge level the shop sells for gold: it locks the level just
    /// under the best one reached and sells the two under that for diamonds.
    /// </summary>
    public int TryTryTryID()
    {
        int max = GetUserItemLevelMax(1);
        int order = max >= 7 ? max - 4 : (max >= 4 ? 2 : 1);
        foreach (ItemModel item in ModelManager.Instance.getModels<ItemModel>("Item").Values)
        {
            if (item.type == 1 && item.mergeOrder == order)
                return item.itemID;
        }
        return 0;
    }

    /// <summary>Last rank-server reply for a level; without one, an error reply.</summary>
    public string GetHomeLevelRank(int level)
    {
        string reply;
        return GetMap<string>("HomeLevelRank").TryGetValue(level, out reply) ? reply : "{\"errCode\":-1,\"err\":\"no cached ranking\"}";
    }

    public void SetHomeLevelRank(int level, string reply)
    {
        SetMap("HomeLevelRank", level, reply);
    }

    /// <summary>Best rank seen for a level; none is int.MaxValue.</summary>
    public int GetLevelLastRank(int level)
    {
        int rank;
        return GetMap<int>("LevelLastRank").TryGetValue(level, out rank) ? rank : int.MaxValue;
    }

    public void SetLevelLastRank(int level, int rank)
    {
        SetMap("LevelLastRank", level, rank);
    }

    private static int GetInt(int defaultValue, [CallerMemberName] string name = null)
    {
        return PlayerPrefs.GetInt(Prefix + name, defaultValue);
    }

    private static void SetInt(int value, [CallerMemberName] string name = null)
    {
        PlayerPrefs.SetInt(Prefix + name, value);
    }

    private static string GetString(string defaultValue, [CallerMemberName] string name = null)
    {
        return PlayerPrefs.GetString(Prefix + name, defaultValue);
    }

    private static void SetString(string value, [CallerMemberName] string name = null)
    {
        PlayerPrefs.SetString(Prefix + name, value);
    }

    private static Dictionary<int, T> GetMap<T>(string name)
    {
        string json = GetString("", name);
        return json == "" ? new Dictionary<int, T>() : JsonConvert.DeserializeObject<Dictionary<int, T>>(json);
    }

    private static void SetMap<T>(string name, int key, T value)
    {
        Dictionary<int, T> map = GetMap<T>(name);
        map[key] = value;
        SetString(JsonConvert.SerializeObject(map), name);
    }

    private static List<int> GetList(string name)
    {
        string json = GetString("", name);
        return json == "" ? new List<int>() : JsonConvert.DeserializeObject<List<int>>(json);
    }

    private static void AddToList(string name, int levelId)
    {
        List<int> list = GetList(name);
        if (list.Contains(levelId))
            return;
        list.Add(levelId);
        SetString(JsonConvert.SerializeObject(list), name);
    }
}
