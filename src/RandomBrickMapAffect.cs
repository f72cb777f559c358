/*
 * Lays a grid of floor units on the next update. Initial hooks DelayCreateFloor into the Updater.
 * That method places one floor unit per 50-unit cell, starting from the corner given by the starts
 * of the width and depth ranges, until both ranges are covered.
 */
using System;
using GS2;
using UnityEngine;

public class RandomBrickMapAffect : AffectBase
{
    [SerializeField] private RangeInt depth;
    private RangeInt width;
    private string floorUnitPName;

    /// <summary>
    /// Grid step along both x and z.
    /// </summary>
    private int floorUnitLenth = 50;
    private float wallUnitLenth = 4;

    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
        var tmp = cData as RandomBrickMapCD;
        if (tmp == null)
        {
            Debug.LogError(" configData 类型不对");
        }
        depth = tmp.depth;
        width = tmp.width;
        floorUnitPName = tmp.floorUnitPName;
    }

    public override void Initial(AffectData msg)
    {
        SingletonBehaviour<Updater>.Instance.onUpdate += DelayCreateFloor;
    }

    private void DelayCreateFloor(float dt)
    {
        Vector3 startPos = new Vector3(width.start, 0, depth.start);
      

        // Integer division plus one gives the cells per axis: a length of 20 gives 20/50+1 = 1
        // cell and a length of 120 gives 3, so the last cell can reach past the range.
        for (int x = 0; x < width.length / floorUnitLenth + 1; x++)
        {
            for (int z = 0; z < depth.length / floorUnitLenth + 1; z++)
            {
                // Runs before any unit is created, so the grid is built only once.
                SingletonBehaviour<Updater>.Instance.onUpdate -= DelayCreateFloor;
                Action<GameObject> setPos = (go) =>
                {
                    // A cell's position is start plus (x*50, 0, z*50); cell (1,2) lands at
                    // start+(50,0,100).
                    go.transform.position = startPos + new Vector3(x * floorUnitLenth, 0, z * floorUnitLenth);
                };
                var cd = SingleBase<ConfigDataManager>.Instance.GetUnitData(floorUnitPName);
                if (cd == null)
                {
                    Debug.LogWarning("找不到 指定的地板单位CD");
                    // A missing floor config stops all further placement.
                    return;
                }

                GS2System.CreateUnit(null, cd, 0, setPos);
            }
        }
    }

    private void CreateWall()
    {
    }
}
