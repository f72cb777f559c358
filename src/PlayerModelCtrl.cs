/*
 * Adjusts the player model through fixed child indices: child 0 is the body, children 3 and 4 are
 * the knives and child 5 is an effect node. It also toggles the children of the scene object
 * "role001_light". Any change to the child order breaks every method here. Start and OnEnable hide
 * the lights. OnDisable hides or reshows them depending on EffectSwitch.
 */
using UnityEngine;

public class PlayerModelCtrl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The object is looked up by name; every method here that touches the lights depends on it
        // existing.
        Transform lightTrans = GameObject.Find("role001_light").transform;
        for (int i = 0; i < lightTrans.childCount; i++)
        {
            lightTrans.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void Knifereverse()
    {
        Vector3 knifeLeft = transform.GetChild(3).localScale;
        Vector3 knifeRight = transform.GetChild(4).localScale;
        transform.GetChild(3).localScale = new Vector3(-knifeLeft.x, knifeLeft.y, knifeLeft.z);
        transform.GetChild(4).localScale = new Vector3(-knifeRight.x, knifeRight.y, knifeRight.z);
    }

    /// <summary>
    /// 全局飞刀方向（根据夹角速度正负决定方向）
    /// </summary>
    public void RetKnifeTowards()
    {
        // The x scale is multiplied by the sign rather than set, so it does not stay fixed. With x
        // = 2 and a negative angle speed, one call gives -2 and a second call gives 2 again.
        int towardsValue = GamePlayerInfo.Instance.PlayerAngleSpeed >= 0 ? 1 : -1;
        Vector3 knifeLeft = transform.GetChild(3).localScale;
        Vector3 knifeRight = transform.GetChild(4).localScale;
        transform.GetChild(3).localScale = new Vector3(towardsValue * knifeLeft.x, knifeLeft.y, knifeLeft.z);
        transform.GetChild(4).localScale = new Vector3(towardsValue * knifeRight.x, knifeRight.y, knifeRight.z);
    }

    /// <summary>
    /// 飞刀放大缩小
    /// </summary>
    public void ScaleWidth(float f)
    {
        Vector3 nodeR = transform.GetChild(4).localScale;

        transform.GetChild(4).localScale = new Vector3(nodeR.x, nodeR.y, f);
        // The body takes the smaller of the old x and the new width. With x = 1.5 and f = 2, the
        // body is scaled to 1.5.
        float newScaleH = nodeR.x >= f ? f : nodeR.x;
        ScaleBody(newScaleH);
    }

    public void ScaleLength(float f)
    {
        Vector3 nodeR = transform.GetChild(4).localScale;
        transform.GetChild(4).localScale = new Vector3(f, nodeR.y, nodeR.z);
        // Child 3 is reset to (f, 1, 1), which drops its earlier y, z and any sign flip on x.
        transform.GetChild(3).localScale = new Vector3(f, 1, 1);
        // The body takes the smaller of the new length and the old z of child 4.
        float newScaleH = nodeR.z >= f ? f : nodeR.z;
        ScaleBody(newScaleH);
    }

    public void ScaleBody(float f)
    {
        transform.GetChild(0).localScale = Vector3.one * f;
    }

    public void HideTwoLight()
    {
        Transform lightTrans = GameObject.Find("role001_light").transform;
        for (int i = 0; i < lightTrans.childCount; i++)
        {
            lightTrans.GetChild(i).gameObject.SetActive(false);
        }

        transform.GetChild(5).gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Transform lightTrans = GameObject.Find("role001_light").transform;
        for (int i = 0; i < lightTrans.childCount; i++)
        {
            lightTrans.GetChild(i).gameObject.SetActive(false);
        }

        // Child 5 stays hidden while EffectSwitch is 0.
        if (GamePlayerInfo.Instance.EffectSwitch == 0)
        {
            transform.GetChild(5).gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        // A name check guards this, because the light object may already be gone when the model is
        // disabled.
        if (GameObject.Find("role001_light"))
        {
            Transform lightTrans = GameObject.Find("role001_light").transform;
            if (GamePlayerInfo.Instance.EffectSwitch == 0)
            {
                transform.GetChild(5).gameObject.SetActive(false);
                for (int i = 0; i < lightTrans.childCount; i++)
                {
                    lightTrans.GetChild(i).gameObject.SetActive(false);
                }
            }
            else
            {
                // With effects on, the lights are turned back on when this model is disabled.
                for (int i = 0; i < lightTrans.childCount; i++)
                {
                    lightTrans.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
    }
}
