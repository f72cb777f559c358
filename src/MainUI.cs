/*
 * Main screen component reached through the static Instance set in Awake. It shows, hides or
 * destroys its own GameObject, plays the startGame clip and opens the level selection child. One
 * second after Start it shrinks the spawned joystick to zero scale.
 */
using UnityEngine;

/// <summary>
/// 主界面UI
/// </summary>
public class MainUI : MonoBehaviour
{
    private static MainUI instance;
    public static MainUI Instance
    {
        get { return GetInstance(); }
    }
    private static MainUI GetInstance()
    {
        return (instance);
    }
    void Awake()
    {
        instance = this;
    }
    private Animation ani;
    // Start is called before the first frame update
    void Start()
    {
        ani = this.transform.GetComponent<Animation>();
        vp_Timer.In(1f, HideJoyObj);
    }
    public void LoadSelectLevelUI()
    {
        if (MainUI.Instance)
        {
            // Level selection is the second child of this object.
            MainUI.Instance.transform.GetChild(1).gameObject.SetActive(true);
        }
    }
    void HideJoyObj()
    {
        GameObject jobj = GameObject.Find("VariableJoystickAss(Clone)");

        if (jobj)
        {
            // The joystick is scaled to zero rather than deactivated, so it stays active and
            // GameObject.Find can still locate it.
            jobj.transform.localScale = Vector3.zero;
        }
    }
    public void InitAdMod()
    {
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void ShowUI()
    {
        this.gameObject.SetActive(true);
    }
    public void HideUI()
    {
        this.gameObject.SetActive(false);
    }
    public bool GetActiveState()
    {
        return this.gameObject.activeSelf;
    }

    public void PlayShrinkAni()
    {
        ani.Play("startGame");
    }

    public void DestroyObj()
    {
        Destroy(this.gameObject);
    }

    
}
