using System;

/// <summary>
/// One row of the level table.
/// </summary>
[Serializable]
public class LevelDataCsv
{
    public int ID;
    /// <summary>Chapter 1-5.</summary>
    public int Chapter;
    public string ChapterName;
    /// <summary>Place in the chapter, from 1.</summary>
    public int OrderId;
    /// <summary>Name of the level map and of the floor model.</summary>
    public string LevelDataName;
    /// <summary>CommonGameMode value.</summary>
    public int Mode;
    public string BgMusicName;
    /// <summary>Five comma-separated seconds, ascending.</summary>
    public string TimeRates;
    /// <summary>Five comma-separated gold amounts, one per grade.</summary>
    public string GoldRates;
    /// <summary>A time at or under this is uploaded to the ranking.</summary>
    public string RankedTime;
    /// <summary>Kill target.</summary>
    public int NeedNum;
    /// <summary>Gold per combo.</summary>
    public string GoldVaue;
    public int BossHp;
    public string BossName;
    public int BombCount;
    /// <summary>Merge-board slot count once this level is reached.</summary>
    public int MergeSlotUnlock;

    public LevelDataCsv(string[] values, int valueIndex)
    {
        int index = 0;
        ID = int.Parse(values[index++]);
        Chapter = int.Parse(values[index++]);
        ChapterName = values[index++];
        OrderId = int.Parse(values[index++]);
        LevelDataName = values[index++];
        Mode = int.Parse(values[index++]);
        BgMusicName = values[index++];
        TimeRates = values[index++];
        GoldRates = values[index++];
        RankedTime = values[index++];
        NeedNum = int.Parse(values[index++]);
        GoldVaue = values[index++];
        BossHp = int.Parse(values[index++]);
        BossName = values[index++];
        BombCount = int.Parse(values[index++]);
        MergeSlotUnlock = int.Parse(values[index++]);
    }
}
