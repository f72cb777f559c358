/*
 * Loads a CSV of merge slot layouts into a dictionary keyed by ID and answers lookups of slot
 * count and slot list. Each row becomes a MergeSlotDataCsv whose twenty slot columns are also
 * joined into one '#'-separated string. Init runs once per manager. The lookups return 0 or an
 * empty string when Init has not run or nothing matches, except GetListCount, which needs Init
 * first.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class MergeSlotDataCsv
{
    //==================   属性   ===================
    public int ID; // 用于和槽位表连接
    public int SlotAmount; // 槽位数
    public string Slot1; // 槽位1
    public string Slot2; // 槽位2
    public string Slot3; // 槽位3
    public string Slot4; // 槽位4
    public string Slot5; // 槽位5
    public string Slot6; // 槽位6
    public string Slot7; // 槽位7
    public string Slot8; // 槽位8
    public string Slot9; // 槽位9
    public string Slot10; // 槽位10
    public string Slot11; // 槽位11
    public string Slot12; // 槽位12
    public string Slot13; // 槽位13
    public string Slot14; // 槽位14
    public string Slot15; // 槽位15
    public string Slot16; // 槽位16
    public string Slot17; // 槽位17
    public string Slot18; // 槽位18
    public string Slot19; // 槽位19
    public string Slot20; // 槽位20
    public string SlotList; // 全部槽位
	 //==================   属性   ===================

    public MergeSlotDataCsv(string[] values, int valueIndex)
    {
        // Columns are read strictly in order: ID, SlotAmount, then Slot1 to Slot20. A row
        // therefore needs at least 22 values, and the first two must parse as integers.
        int i = 0;
        ID = int.Parse(values[i++]);
        SlotAmount = int.Parse(values[i++]);
        Slot1 = values[i++];
        Slot2 = values[i++];
        Slot3 = values[i++];
        Slot4 = values[i++];
        Slot5 = values[i++];
        Slot6 = values[i++];
        Slot7 = values[i++];
        Slot8 = values[i++];
        Slot9 = values[i++];
        Slot10 = values[i++];
        Slot11 = values[i++];
        Slot12 = values[i++];
        Slot13 = values[i++];
        Slot14 = values[i++];
        Slot15 = values[i++];
        Slot16 = values[i++];
        Slot17 = values[i++];
        Slot18 = values[i++];
        Slot19 = values[i++];
        Slot20 = values[i++];
        // Empty slot columns still add a separator, so the joined string always has 20 fields and
        // 19 '#'. For example, slots "a" and "b" followed by 18 blanks give "a#b" then 18 '#'.
        SlotList = Slot1 + "#" +
                   Slot2 + "#" +
                   Slot3 + "#" +
                   Slot4 + "#" +
                   Slot5 + "#" +
                   Slot6 + "#" +
                   Slot7 + "#" +
                   Slot8 + "#" +
                   Slot9 + "#" +
                   Slot10 + "#" +
                   Slot11 + "#" +
                   Slot12 + "#" +
                   Slot13 + "#" +
                   Slot14 + "#" +
                   Slot15 + "#" +
                   Slot16 + "#" +
                   Slot17 + "#" +
                   Slot18 + "#" +
                   Slot19 + "#" +
                   Slot20;
    }

    public MergeSlotDataCsv()
    {
        ID = 0;
    }
}

public class MergeSlotDataManagerCsv : ManagerCsv
{
    //===================================
    //* 方法重写
    //要注意方法重写的时候 数值不会丢失
    //===================================
    private static MergeSlotDataManagerCsv inst;

    public static MergeSlotDataManagerCsv instance
    {
        get { return inst ?? (inst = new MergeSlotDataManagerCsv()); }
    }

    public MergeSlotDataManagerCsv()
    {
        // Every construction replaces the static field, so instance returns the newest manager.
        inst = this;
    }

    Dictionary<int, MergeSlotDataCsv> MergeSlotDataList;
    public override void Init(byte[] file, string source_encoding)
    {
        if (this.inited) return;
        int valueIndex = 0;
        System.IO.MemoryStream ms = new System.IO.MemoryStream(file);
        MergeSlotDataList = new Dictionary<int, MergeSlotDataCsv>();
        using (var csv = new CsvReader(ms, System.Text.Encoding.GetEncoding(source_encoding)))
        {
            foreach (string[] values in csv.RowEnumerator)
            {
                // Blank rows and rows starting with '#' or '//' are skipped before the skipNumber
                // count, so comment lines don't use up the skip.
                if (string.IsNullOrEmpty(values[0]) || values[0].StartsWith("#") || values[0].StartsWith("//")) continue;
                if (skipNumber > 0)
                {
                    --skipNumber;
                    continue;
                }
                MergeSlotDataCsv tmp = new MergeSlotDataCsv(values, valueIndex);
                // A later row with the same ID replaces the earlier one.
                MergeSlotDataList[tmp.ID] = tmp;
            }
        }

        // inited is set only after all rows load; if parsing throws it stays false, so Init can
        // run again.
        inited = true;
    }

    public int GetAmountByID(int id)
    {
        if (MergeSlotDataList != null && MergeSlotDataList.ContainsKey(id))
        {
            return MergeSlotDataList[id].SlotAmount;
        }

        return 0;
    }
    public string GetPosListByID(int id)
    {
        if (MergeSlotDataList != null && MergeSlotDataList.ContainsKey(id))
        {
            return MergeSlotDataList[id].SlotList;
        }

        return "";
    }

    /// <summary>
    /// Returns the first layout with a matching slot count in dictionary enumeration order. When
    /// several layouts share a count, which one is returned is not decided by ID.
    /// </summary>
    public string GetPosListByNum(int num)
    {
        if (MergeSlotDataList != null)
        {
            foreach(var v in MergeSlotDataList)
            {
                if(v.Value.SlotAmount == num)
                {
                    return v.Value.SlotList;
                }
            }
        }
        return "";
    }


    /// <summary>
    /// Throws if Init has not run, because the dictionary is still null.
    /// </summary>
    public int GetListCount()
    {
        return MergeSlotDataList.Count;
    }
}
