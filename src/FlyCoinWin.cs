/*
 * Turns a screen point into this window's local space through the UI camera, then starts either
 * the gold or the gem emitter with the shared radius and stage times. LoadWin creates the window
 * from a Resources prefab under the tip root.
 */
using UnityEngine;

public class FlyCoinWin : MonoBehaviour
{

    public FlyCoin goldFly;
    public FlyCoin diamond;

    [Tooltip("第一阶段飞行时间")]
    public float time1 = 0.6f;

    [Tooltip("第二阶段飞行时间")]
    public float time2 = 1.2f;

    [Tooltip("金币飞行的 目标点")]
    public Transform goldEndPos;
    [Tooltip("钻石飞行的 目标点")]
    public Transform diamondPos;

    [Tooltip("第一阶段 ，金币炸裂的半径")]
    public float radius = 100f;

    public void Fly(int type, Vector3 start, int num)
    {
        // The start is treated as a screen point, and only its x and y are used.
        Vector3 wordPos = start;
        Vector2 pos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform,
            new Vector2(wordPos.x, wordPos.y),
            UI2D.Instance.uiCamera,
            out pos);
        Debug.Log("  点击位置" + start.ToString() + " 屏幕位置 " + wordPos.ToString() + "  名字位置 " + pos.ToString());
        // The local point becomes the burst origin, and the target is the end transform's
        // localPosition.
        Vector3 startPos2 = (Vector3)pos;
        switch (type)
        {
            case (int)CurrencyEnum.Gold:
                goldFly.Fly(startPos2, goldEndPos.localPosition, radius, num, time1, time2);
                break;
            case (int)CurrencyEnum.Gem:
                diamond.Fly(startPos2, diamondPos.localPosition, radius, num, time1, time2);
                break;
            // An unrecognised currency type is only logged, and no coins fly.
            default:
                Debug.Log("无法识别的货币种类" + type);
                break;
        }
    }


    public static FlyCoinWin LoadWin()
    {
        GameObject go = Instantiate(Resources.Load<GameObject>("FlyCoinWin"));
        // Passing false keeps the prefab's own local placement under the tip root.
        go.transform.SetParent(UI2D.Instance.tipRoot, false);

        return go.GetComponent<FlyCoinWin>();
    }
}
