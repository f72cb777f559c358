/*
 * Loads racket rows from CSV bytes into a dictionary keyed by ID, and on request sorts them into
 * five per-type lists. Init decodes the bytes with the named encoding. It drops blank and comment
 * rows, then the first skipNumber data rows, and builds one RacketDataCsv from each row that
 * remains. SetListData and the getters read the dictionary that Init creates, so Init must run
 * first. The static accessor creates an instance lazily, and the constructor also stores itself as
 * the shared instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Random = UnityEngine.Random;
using System.IO;//读写文件

public class RacketItemDataManagerCsv : ManagerCsv
{
    private static RacketItemDataManagerCsv inst;
    private Dictionary<int, RacketDataCsv> RacketDatalist;

    public static RacketItemDataManagerCsv instance
    {
        get
        {
            if (inst == null)
            {
                inst = new RacketItemDataManagerCsv();
            }
            return inst;
        }
    }
	
    public RacketItemDataManagerCsv()
    {
        inst = this;
    }

    /// <summary>
    /// Runs only once: after the first successful load inited stays true and later calls return at
    /// once.
    /// </summary>
    public override void Init(byte[] file, string source_encoding)
    {
        if (inited)
            return;

        int valueIndex = 0;
        MemoryStream filemen = new MemoryStream(file);
        RacketDatalist = new Dictionary<int, RacketDataCsv>();
        using (CsvReader reader = new CsvReader(filemen, Encoding.GetEncoding(source_encoding)))
        {
            foreach (string[] values in reader.RowEnumerator)
            {
                // A row whose first cell is empty or starts with '#' or '//' is skipped before the
                // skipNumber check, so it never uses up a skip.
                if (string.IsNullOrEmpty(values[0]) || values[0].StartsWith("#") || values[0].StartsWith("//"))
                    continue;

                // skipNumber counts down across the first real rows; with a value of 1, the first
                // non-comment row is dropped and the count ends at 0.
                if (skipNumber > 0)
                {
                    skipNumber--;
                    continue;
                }

                RacketDataCsv info = new RacketDataCsv(values, valueIndex);
                // Indexer assignment means a repeated ID replaces the earlier row instead of
                // throwing.
                RacketDatalist[info.ID] = info;
            }
        }
        inited = true;
    }

    public List<RacketDataCsv> Type1Datalist = new List<RacketDataCsv>();
    public List<RacketDataCsv> Type2Datalist = new List<RacketDataCsv>();
    public List<RacketDataCsv> Type3Datalist = new List<RacketDataCsv>();
    public List<RacketDataCsv> Type4Datalist = new List<RacketDataCsv>();
    public List<RacketDataCsv> Type5Datalist = new List<RacketDataCsv>();
    /// <summary>
    /// Adds every loaded row to the list that matches its Type; a row whose Type is outside 1 to 5
    /// goes into no list.
    /// </summary>
    public void SetListData()
    {
        foreach (var VARIABLE in RacketDatalist)
        {
            switch (VARIABLE.Value.Type)
            {
                case 1:
                    Type1Datalist.Add(VARIABLE.Value);
                    break;
                case 2:
                    Type2Datalist.Add(VARIABLE.Value);
                    break;
                case 3:
                    Type3Datalist.Add(VARIABLE.Value);
                    break;
                case 4:
                    Type4Datalist.Add(VARIABLE.Value);
                    break;
                case 5:
                    Type5Datalist.Add(VARIABLE.Value);
                    break;
            }
        }
    }
    public Dictionary<int, RacketDataCsv> GetLevelDataList()
    {
        return RacketDatalist;
    }

    /// <summary>
    /// Throws KeyNotFoundException for an unknown id rather than returning null.
    /// </summary>
    public RacketDataCsv GetDataById(int id)
    {
        return RacketDatalist[id];
    }
}

[Serializable]
public class RacketDataCsv
{
    public int ID;
    /// <summary>
    /// 等级
    /// </summary>
    public int Level;
    /// <summary>
    /// 类型
    /// </summary>
    public int Type;
    /// <summary>
    /// 耐久度
    /// </summary>
    public int MaxHp;
    /// <summary>
    /// 回复时间间隔
    /// </summary>
    public float RecoveryInterval;
    /// <summary>
    /// 宽度
    /// </summary>
    public float Width;
    /// <summary>
    /// 移动速度
    /// </summary>
    public float Speed;
    /// <summary>
    /// 长度
    /// </summary>
    public float Length;
    /// <summary>
    /// 升级消耗 
    /// </summary>
    public string Cost;
    /// <summary>
    /// Columns are read in a fixed order: ID, Level, Type, MaxHp, four floats, then Cost as raw
    /// text. A short row throws IndexOutOfRangeException and a malformed number throws
    /// FormatException. The floats use the invariant culture, so '1.5' parses the same under any
    /// device locale.
    /// </summary>
    public RacketDataCsv(string[] values, int valueIndex)
    {
        int index = 0;
        ID = Int32.Parse(values[index++]);
        Level = Int32.Parse(values[index++]);
        Type = Int32.Parse(values[index++]);
        MaxHp = Int32.Parse(values[index++]);
        RecoveryInterval = Single.Parse(values[index++], CultureInfo.InvariantCulture);
        Width = Single.Parse(values[index++], CultureInfo.InvariantCulture);
        Speed = Single.Parse(values[index++], CultureInfo.InvariantCulture);
        Length = Single.Parse(values[index++], CultureInfo.InvariantCulture);
        Cost = values[index++];
    }

    public RacketDataCsv()
    {
        ID = 0;
    }
}
