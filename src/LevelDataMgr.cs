using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The current level: its table row (GameGlobal.CurrentLevelID) and its map (start, end, springs)
/// read from Resources "LevelMap/&lt;LevelDataName&gt;".
/// </summary>
public class LevelDataMgr
{
    private static LevelDataMgr inst;

    public static LevelDataMgr instance
    {
        get { return inst ?? (inst = new LevelDataMgr()); }
    }

    private string mapName;
    private Vector3 startPos;
    private Vector3 endPos;
    private List<Vector3> springPosList = new List<Vector3>();
    private List<Vector3> springRotateList = new List<Vector3>();

    /// <summary>
    /// Row of GameGlobal.CurrentLevelID; while none is chosen (0), the furthest unlocked level.
    /// </summary>
    public LevelDataCsv GetCurentLevelCsvData()
    {
        int id = GameGlobal.CurrentLevelID;
        if (id == 0)
            id = GamePlayerInfo.Instance.PlayerMaxCanPlayLevel;
        return LevelDataManagerCsv.instance.GetLevelDataList()[id];
    }

    /// <summary>
    /// The current level's chapter, in OrderId order.
    /// </summary>
    public List<LevelDataCsv> GetCurrentChapterDataList()
    {
        return LevelDataManagerCsv.instance.GetChapterList(GetCurentLevelCsvData().Chapter);
    }

    /// <summary>
    /// Reads the map of that name.
    /// </summary>
    public void SetCurrentLevelDataByLevelName(string levelDataName)
    {
        mapName = levelDataName;
        startPos = endPos = Vector3.zero;
        springPosList = new List<Vector3>();
        springRotateList = new List<Vector3>();

        TextAsset asset = Resources.Load<TextAsset>("LevelMap/" + levelDataName);
        using (CsvReader reader = new CsvReader(new MemoryStream(asset.bytes), Encoding.UTF8))
        {
            foreach (string[] values in reader.RowEnumerator)
            {
                switch (values[0])
                {
                    case "Start":
                        startPos = ReadVector(values, 1);
                        break;
                    case "End":
                        endPos = ReadVector(values, 1);
                        break;
                    case "Spring":
                        springPosList.Add(ReadVector(values, 1));
                        springRotateList.Add(ReadVector(values, 4));
                        break;
                }
            }
        }
    }

    private static Vector3 ReadVector(string[] values, int index)
    {
        return new Vector3(float.Parse(values[index], CultureInfo.InvariantCulture), float.Parse(values[index + 1], CultureInfo.InvariantCulture), float.Parse(values[index + 2], CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Reads the current level's map if the one held is another level's.
    /// </summary>
    private void CheckMap()
    {
        string name = GetCurentLevelCsvData().LevelDataName;
        if (mapName != name)
            SetCurrentLevelDataByLevelName(name);
    }

    public Vector3 GetCurrentLevelStartPos()
    {
        CheckMap();
        return startPos;
    }

    public Vector3 GetCurrentLevelEndPos()
    {
        CheckMap();
        return endPos;
    }

    /// <summary>
    /// Spring positions and euler rotations, parallel lists.
    /// </summary>
    public void GetCurrentLevelSpringPosAndRotateList(out List<Vector3> posList, out List<Vector3> rotateList)
    {
        CheckMap();
        posList = new List<Vector3>(springPosList);
        rotateList = new List<Vector3>(springRotateList);
    }
}
