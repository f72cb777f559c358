/*
 * Spawns enemyNum units at random spots on the next update. Initial hooks DelayCreateFloor into
 * the shared Updater. On its first tick that method unhooks itself and creates each unit from a
 * randomly picked unit name, placing it through a position callback.
 */
using System.Collections.Generic;
using UnityEngine;
using GS2;

public class EnemyProductAffect : AffectBase
{
    [SerializeField] private RangeInt depth;
    private RangeInt width;
    private List<string> enemyUnitPName;

    /// <summary>
    /// Replaced by the config's num in InitialAffectCData.
    /// </summary>
    private int enemyNum = 6;
    private int lenth = 5;
    
    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
        var tmp = cData as EnemyProductCD;
        if (tmp == null)
        {
            Debug.LogError(" configData 类型不对");
        }
        depth = tmp.depth;
        width = tmp.width;
        enemyUnitPName = tmp.enemyUnitPName;
        enemyNum = tmp.num;
    }

    public override void Initial(AffectData msg)
    {
        SingletonBehaviour<Updater>.Instance.onUpdate += DelayCreateFloor;
    }

    private void DelayCreateFloor(float dt)
    {
        // Unsubscribing before the loop makes the spawn run only once, even when the loop returns
        // early.
        SingletonBehaviour<Updater>.Instance.onUpdate -= DelayCreateFloor;
        for (int i = 0; i < enemyNum; i++)
        {
            System.Action<GameObject> setPos = (go) =>
            {
                go.transform.position =  RandomPos();
            };
            var cd = SingleBase< ConfigDataManager>.Instance.GetUnitData(RandomEnemyPname());
            if (cd == null)
            {
                Debug.LogWarning("找不到 指定的地板单位CD");
                // A missing unit config stops the whole loop: units already created stay and the
                // remaining ones are skipped.
                return;
            }

            GS2System.CreateUnit(null, cd, 0, setPos);
        }
    }

    private Vector3 RandomPos()
    {
        // Integer Random.Range excludes the upper bound, so a width of start 10 and length 20
        // gives x from 10 to 29; y is fixed at 1.
        int x = Random.Range(width.start,width.start+width.length);
        int z = Random.Range(depth.start,depth.start+depth.length);
        return new Vector3(x,1,z);
    }

    private string RandomEnemyPname()
    {
        // Picks an index from 0 to Count-1, so the name list needs at least one entry.
        int num = Random.Range(0, enemyUnitPName.Count);
        return  enemyUnitPName[num];
    }
}
