/*
 * Replays a recorded track as a ghost. Start picks "BestTrack" when the current level ID is below
 * PlayerMaxCanPlayLevel and "CommonTrack" otherwise. It then shows the matching child and sibling
 * marker, loads the JSON point list named by type plus level data name, and places itself at the
 * first point. Each LateUpdate advances time, finds the current segment at ten points per second,
 * moves along it, keeps the marker 0.45 ahead on z and eases toward that point's yaw. Near the
 * last point it destroys itself and hides both markers.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class ShadowTrackCtrl : MonoBehaviour
{
    List<TrackData> dataList = new List<TrackData>();

    string typeName = "";
    void Start()
    {
        // 读取数据
        if (GameGlobal.CurrentLevelID < GamePlayerInfo.Instance.PlayerMaxCanPlayLevel)
        {
            typeName = "BestTrack";
            transform.GetChild(1).gameObject.SetActive(true);
            transform.parent.GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            typeName = "CommonTrack";
            transform.GetChild(0).gameObject.SetActive(true);
            transform.parent.GetChild(1).gameObject.SetActive(true);
        }

        string fileName = typeName + LevelDataMgr.instance.GetCurentLevelCsvData().LevelDataName;

        ReadLevelData(fileName);

        // 修改信息
        transform.position = dataList[0].Position;
        transform.eulerAngles = dataList[0].EulerAngles;
    }

    /// <summary>
    /// 从Data文件夹中读取关卡数据
    /// </summary>
    /// <param name="dataName"></param>
    public void ReadLevelData(string dataName)
    {
        string textStr = TxtWriteAndRead.ReadTxtFirst(dataName);
        dataList = JsonConvert.DeserializeObject<List<TrackData>>(textStr);
    }

    // 记录当前时间
    float useTime = 0;
    void LateUpdate()
    {
        // Time pauses only while a GamingUI exists with timeSwitch off. With no GamingUI at all,
        // the replay keeps running.
        if (GamingUI.Instance)
        {
            if (GamingUI.Instance.timeSwitch == false)
            {
                return;
            }
        }
        useTime += Time.deltaTime;
        CheckTime();

        // 修改位置
        transform.position += distance * 10 * Time.deltaTime;
        if (typeName == "CommonTrack")
        {
            transform.parent.GetChild(1).position = transform.position + new Vector3(0,0,0.45f);
        }
        else if (typeName == "BestTrack")
        {
            transform.parent.GetChild(2).position = transform.position + new Vector3(0, 0, 0.45f);
        }

        // 修改旋转
        RotateCube(dataList[num].EulerAngles.y);
    }

    Vector3 lastPos;
    // 位置 差
    Vector3 distance;

    // 角度 差
    Vector3 eulerDis;

    int num = 0;
    void CheckTime()
    {
        // For example, useTime 0.37 s gives tim 3.7 and num 3, the segment from point 3 to point
        // 4, unless num is capped at Count - 2.
        float tim = useTime * 10;
        // A long frame may jump past the end, so num stops two points before it and num + 1 stays
        // in range for the reads below, which still run after Destroy is requested.
        num = Mathf.Min((int)tim, dataList.Count - 2);

        if (num + 2 >= dataList.Count)
        {
            Destroy(gameObject);
            transform.parent.GetChild(1).gameObject.SetActive(false);

            transform.parent.GetChild(2).gameObject.SetActive(false);
        }
        distance = dataList[num + 1].Position - dataList[num].Position ;

        float eulerDisNum = dataList[num + 1].EulerAngles.y - dataList[num].EulerAngles.y ;
        Vector3 num2 = dataList[num + 1].EulerAngles;
        // A yaw jump over 300 degrees is treated as wrap-around. Going from 350 to 10, the next
        // yaw becomes 370, so eulerDis.y is 20 rather than -340.
        if (Mathf.Abs(eulerDisNum) > 300)
        {
            num2.y += 360;
        }
        eulerDis = num2 - dataList[num].EulerAngles;
    }


    private void RotateCube(float angle)
    {
        Quaternion target = Quaternion.Euler(new Vector3(0, angle, 0));
        // The blend factor deltaTime / 0.1 reaches 1 on frames of 0.1 s or longer, which snaps the
        // rotation straight to the target.
        transform.rotation = Quaternion.Lerp(transform.rotation, target, Time.deltaTime / 0.1f);
    }


}
