/*
 * Scatters bomb frames at random, non-overlapping spots inside PartObj's box collider whenever the
 * object is enabled, spawns a bomb at height zero under each placed frame, and turns a UI arrow
 * toward the closest bomb. Enabling runs Init with the current level's bomb count, and disabling
 * runs ReSet, which destroys what was created. A placed frame moves from partsLst to putpartLst.
 * Each spawned bomb enters both bombList and sceneBombList, and callers remove it from each list
 * separately through RemoveBomb and RemoveSceneListBomb.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class RandomPlace : MonoBehaviour
{
    public GameObject PartObj;
    /// <summary>
    /// 需要放置的物品
    /// </summary>
    public List<GameObject> partsLst = new List<GameObject>();
    /// <summary>
    /// 已经放置的物品
    /// </summary>
    public List<GameObject> putpartLst = new List<GameObject>();
    /// <summary>
    /// 场上炸弹对象
    /// </summary>
    public List<GameObject> bombList = new List<GameObject>();
    /// <summary>
    /// 场景炸弹容器
    /// </summary>
    public List<GameObject> sceneBombList = new List<GameObject>();
    /// <summary>
    /// 根据需要生成的个数 生成初始对象  只能放在需要生成对象的手里面 作为起始点
    /// </summary>
    /// <param name="num"></param>
    public void InitpartsLstByNum(int num)
    {
        // Starts from an empty queue and requests one CellExpoldeFrame prefab per wanted bomb,
        // adding each instance to partsLst in the load callback, then places whatever is queued.
        partsLst.Clear();
        for (int i = 0; i < num; i++)
        {
            GS2Runner.LoadPrefab("CellExpoldeFrame", ooo =>
            {
                GameObject obj = GameObject.Instantiate(ooo) as GameObject;
                partsLst.Add(obj);
            });
        }

        putInsideBounds(0);
    }

    private void OnEnable()
    {
        Init();
    }

    private void OnDisable()
    {
        ReSet();
    }

    public void Init()
    {
        // The count comes from the current level's CSV row, so each enable spawns as many frames
        // as that level specifies.
        int CaseNum = LevelDataMgr.instance.GetCurentLevelCsvData().BombCount;
        InitpartsLstByNum(CaseNum);
    }

    public void ReSet()
    {
        //重置时把上一批次的boximg清除
        var ArrColls = GameObject.FindGameObjectsWithTag("BombFrame");
        // Tagged frames are also removed from putpartLst, so the next placement does not test
        // against destroyed objects.
        foreach (var collider in ArrColls)
        {
            putpartLst.Remove(collider);
            Destroy(collider);
        }
        foreach (var bombObj in bombList)
        {
            // The Unity null check skips objects that were already destroyed elsewhere.
            if (bombObj)
            {
                Destroy(bombObj);
            }
        }
        bombList.Clear();
        foreach (var bombObj in partsLst)
        {
            if (bombObj)
            {
                Destroy(bombObj);
            }
        }
        partsLst.Clear();
        foreach (var bombObj in sceneBombList)
        {
            if (bombObj)
            {
                Destroy(bombObj);
            }
        }
        sceneBombList.Clear();
    }

    private void putInsideBounds(int n)
    {
        Bounds cBounds = PartObj.GetComponent<BoxCollider>().bounds;
        while (partsLst.Count > 0)
        {
            GameObject piece = partsLst[0];
            Bounds b = piece.GetComponent<BoxCollider>().bounds;
            // Insetting the range by the piece's half extents keeps the whole piece inside; for
            // example, a container spanning x from -5 to 5 and a piece of half width 1 give x in
            // [-4, 4].
            float halfX = b.extents.x;
            float halfZ = b.extents.z;
            //物体不会被丢出指定边界外
            float x = Random.Range(cBounds.min.x + halfX, cBounds.max.x - halfX);
            float z = Random.Range(cBounds.min.z + halfZ, cBounds.max.z - halfZ);
            piece.transform.position = new Vector3(x, PartObj.transform.position.y, z);
            Vector3 cPostion = cBounds.center;
            cPostion.y = b.center.y;
            cBounds.center = cPostion;
            // If the spot overlaps a placed piece, the loop simply tries again on its next pass
            // with a fresh random position.
            if (!isoverlapothers(piece))
            {
                if (partsLst.Count > 0)
                {
                    // The piece is committed before recursing, so the recursive call places the
                    // rest of the queue and returns only when partsLst is empty. The bomb for this
                    // piece is then requested at the piece's x and z with height zero.
                    partsLst.Remove(piece);
                    putpartLst.Add(piece);
                    putInsideBounds(0);
                    GS2Runner.LoadPrefab("CellExpolde", ooo =>
                    {
                        GameObject obj = GameObject.Instantiate(ooo) as GameObject;
                        obj.transform.position = piece.transform.position;
                        obj.transform.position = new Vector3(obj.transform.position.x, 0, obj.transform.position.z);
                        bombList.Add(obj);
                        sceneBombList.Add(obj);
                    });
                    //放置完成
                    if (partsLst.Count == 0)
                    {
                        break;
                    }
                    putpartLst.Remove(piece);
                    partsLst.Insert(0, piece);
                }
            }
        }
    }

    //判断重叠
    bool isoverlapothers(GameObject cur)
    {
        foreach (GameObject ob in putpartLst)
        {
            Bounds b0 = ob.GetComponent<BoxCollider>().bounds;
            Bounds b1 = cur.GetComponent<BoxCollider>().bounds;
            if (b0.Intersects(b1))
            {
                return true;
            }
        }

        return false;
    }

    public void RemoveBomb(GameObject item)
    {
        bombList.Remove(item);
    }

    public GameObject GetNearestBomb()
    {
        // If no scene bomb lies closer than 200 units to the player, the result falls back to the
        // first entry of bombList, or null when that list is empty; otherwise the closest scene
        // bomb wins.
        GameObject ResObj = bombList.Count > 0 ? bombList[0] : null;
        float distance = 200;
        foreach (var bombObj in sceneBombList)
        {
            float dis = (LevelResManager.instance.GetPlayerPos() - bombObj.transform.position).magnitude;
            if (dis < distance)
            {
                distance = dis;
                ResObj = bombObj;
            }
        }

        return ResObj;
    }

    GameObject obj;

    /// <summary>
    /// Seconds gathered since the last nearest-bomb search; it limits the search to about twice per
    /// second.
    /// </summary>
    private float frameTime;
    private void LateUpdate()
    {
        frameTime += Time.deltaTime;
        //每0.5秒刷新1次查找最近目标
        if (frameTime > 0.5f)
        {
            frameTime = 0;
            obj = GetNearestBomb();
        }

        // A missing or destroyed cached target skips the arrow update until the next search.
        if (obj == null)
        {
            return;
        }
        Vector3 vectorDirect = obj.transform.position - LevelResManager.instance.GetPlayerPos();
        // The angle is measured from world +X in the XZ plane. AngleBetween returns radians
        // between 0 and pi, and a negative z flips the sign, so the direction (0,0,-1) gives -90
        // degrees and (0,0,1) gives 90.
        float angle = Vector3.AngleBetween(vectorDirect, Vector3.right) * Mathf.Rad2Deg;
        if (vectorDirect.z < 0)
        {
            angle = -angle;
        }

        if (GamingUI.Instance)
        {
            GamingUI.Instance.SetArrowRotate(angle, vectorDirect.normalized, vectorDirect.magnitude);
        }
    }

    public void RemoveSceneListBomb(GameObject obj)
    {
        sceneBombList.Remove(obj);
    }
}
