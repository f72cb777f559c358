using System.Collections.Generic;

/// <summary>
/// The level table, keyed by level ID, plus each chapter's levels in OrderId order.
/// </summary>
public class LevelDataManagerCsv : ManagerCsv
{
    private static LevelDataManagerCsv inst;

    public static LevelDataManagerCsv instance
    {
        get { return inst ?? (inst = new LevelDataManagerCsv()); }
    }

    public LevelDataManagerCsv()
    {
        inst = this;
    }

    private Dictionary<int, LevelDataCsv> LevelDataList;

    public List<LevelDataCsv> TestLevel1List = new List<LevelDataCsv>();
    public List<LevelDataCsv> TestLevel2List = new List<LevelDataCsv>();
    public List<LevelDataCsv> TestLevel3List = new List<LevelDataCsv>();
    public List<LevelDataCsv> TestLevel4List = new List<LevelDataCsv>();
    public List<LevelDataCsv> TestLevel5List = new List<LevelDataCsv>();

    public override void Init(byte[] file, string source_encoding)
    {
        if (inited)
            return;

        int valueIndex = 0;
        LevelDataList = new Dictionary<int, LevelDataCsv>();
        foreach (string[] values in DataRows(file, source_encoding))
        {
            LevelDataCsv info = new LevelDataCsv(values, valueIndex);
            LevelDataList[info.ID] = info;
        }

        foreach (LevelDataCsv data in LevelDataList.Values)
            GetChapterList(data.Chapter).Add(data);
        for (int chapter = 1; chapter <= 5; chapter++)
            GetChapterList(chapter).Sort((a, b) => a.OrderId.CompareTo(b.OrderId));
        inited = true;
    }

    /// <summary>
    /// The TestLevelNList of chapter N (1-5), else null.
    /// </summary>
    public List<LevelDataCsv> GetChapterList(int chapter)
    {
        switch (chapter)
        {
            case 1: return TestLevel1List;
            case 2: return TestLevel2List;
            case 3: return TestLevel3List;
            case 4: return TestLevel4List;
            case 5: return TestLevel5List;
        }
        return null;
    }

    public Dictionary<int, LevelDataCsv> GetLevelDataList()
    {
        return LevelDataList;
    }
}
