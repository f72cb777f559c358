/*
 * Samples this object's position and its grandparent's rotation about every 0.1 s in FixedUpdate.
 * SaveTrack writes the samples as JSON to a text file named by a Common or Best prefix plus the
 * current level's name. Enabling the component clears earlier samples.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrackData
{
    public Vector3 Position;
    public Vector3 EulerAngles;
}
public class TrackRecord : MonoBehaviour
{
    private Transform PlayerTrans;
    private float useTime;

    private List<TrackData> dataList = new List<TrackData>();
    private float interval = 0.1f;
    void Start()
    {
        PlayerTrans = transform.parent.parent;
    }

    void Update()
    {
    }
    void FixedUpdate()
    {
        // Time.deltaTime in FixedUpdate is the fixed step, so samples come at roughly 0.1 s of
        // fixed time; useTime resets to 0 and the overshoot is dropped.
        useTime += Time.deltaTime;
        if (useTime > interval)
        {
            // Re-read on each sample, so the rotation follows any reparenting since Start.
            PlayerTrans = transform.parent.parent;
            useTime = 0;
            TrackData data = new TrackData();
            data.Position = transform.position;
            data.EulerAngles = PlayerTrans.eulerAngles;
            dataList.Add(data);
        }
    }
    public void SaveTrack()
    {
        var str = JsonConvert.SerializeObject(dataList);

        string otherStr = "";
        if (GS2GameLauncher.Instance.type == TrackType.Common)
        {
            otherStr = "CommonTrack";
        }
        else
        {
            otherStr = "BestTrack";
        }

        // The name is the prefix plus LevelDataName, and the write replaces any earlier track
        // saved under that name.
        TxtWriteAndRead.AddTxtTextByFileStream(str, otherStr + LevelDataMgr.instance.GetCurentLevelCsvData().LevelDataName);
        Debug.LogError("录制影子成功");
        Debug.LogError((otherStr + LevelDataMgr.instance.GetCurentLevelCsvData().LevelDataName));
    }

    private void OnEnable()
    {
        ResetList();
    }

    public void ResetList()
    {
        if (dataList != null)
        {
            dataList.Clear();
        }
        dataList = new List<TrackData>();
    }

    void OnDisable()
    {

    }
}
