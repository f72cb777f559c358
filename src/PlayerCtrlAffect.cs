/*
 * Player affect that keeps the camera trailing the target and pins its rigidbody to y = 0. It also
 * watches for the target reaching the level end. Initial hooks OnUpdate and schedules Test to
 * place the target and read endPos. On arrival OnUpdate starts the end sequence once, and Update
 * loads the success prefab two real-time seconds later.
 */
using DG.Tweening;
using GS2;
using UnityEngine;

public class PlayerCtrlAffect : AffectBase
{
    [SerializeField] public float playerY;
    private Vector3 endPos = new Vector3(99, 99, 99);
    private Vector3 oldV3;
    private Transform cameraTrans;
    private Vector3 startPos;
    private Rigidbody rigi;
    private float successTime;
    private bool isSuccess;

    /// <summary>
    /// Latch that is cleared on the first arrival, so the end sequence never repeats.
    /// </summary>
    private bool isCan = true;

    private bool isCanStartCount = true;

    public override void ReturnGo()
    {
        base.ReturnGo();
        target.UpdateAction -= OnUpdate;
    }

    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
        PlayerCtrlCD pCtrlCD = cData as PlayerCtrlCD;
        if (pCtrlCD == null)
        {
            Debug.LogError(" configData 类型不对");
        }

        playerY = pCtrlCD.playerY;
    }

    public override void Initial(AffectData msg)
    {
        base.Initial(msg);
        target.UpdateAction += OnUpdate;
        oldV3 = new Vector3(0, 43.5f, -12);
        cameraTrans = GameObject.Find("Main Camera").transform;
        // Test goes through vp_Timer.In with a 0.01 delay instead of running inline.
        vp_Timer.In(0.01f, Test, null);
        rigi = target.gameObject.GetComponent<Rigidbody>();
    }

    void OnUpdate()
    {
        // 相机
        cameraTrans.position = target.transform.position + oldV3;
        if (rigi)
        {
            // Zeroes the height every frame, keeping movement on the XZ plane.
            rigi.position = new Vector3(rigi.position.x, 0, rigi.position.z);
        }

        if (JudgePlace(transform.position, endPos))
        {
            if (!isCan)
            {
                return;
            }

            // This is cleared before the SuccessUI check, so if SuccessUI.Instance already exists
            // the sequence is skipped for good.
            isCan = false;


            if (!SuccessUI.Instance)
            {
                GameObject.Find("VariableJoystickAss(Clone)").transform.localScale = Vector3.zero;
                GamingUI.Instance.timeSwitch = false;
                GamingUI.Instance.PauseBtn.interactable = false;
                foreach (var item in FieldManager.Instance.units)
                {
                    // Finds the unit with this fixed unitPName and tweens it over one second to
                    // 0.3 above the level end.
                    if (item.unitPName == "39ceca75-8f40-4511-80c4-f79047d26e4e")
                    {
                        var originalEndPosition = LevelDataMgr.instance.GetCurrentLevelEndPos();
                        item.transform.DOMove(new Vector3(originalEndPosition.x, originalEndPosition.y + 0.3f,
                            originalEndPosition.z), 1, false);
                        break;
                    }
                }

                // 成功动画
                var cube = GameObject.Find("CubeBar(Clone)");
                cube.transform.GetComponent<SoundHelp>().PlaySound();
                var test = cube.GetComponent<Animation>();
                StartCoroutine(IgnoreTimeScaleAnimation.Play(test, "gameEnd", true, null));
                // Time.timeScale does not affect realtimeSinceStartup, so the wait in Update still
                // elapses when time is scaled.
                successTime = Time.realtimeSinceStartup;
                isSuccess = true;
            }
        }
    }

    void LoadSuccessUI()
    {
        GS2Runner.LoadPrefab("UISuccess", obj =>
        {
            // Unlocks the next level only when this level is the highest playable and the cap is
            // under 50. Level 12 with a cap of 12 raises the cap to 13. Replaying level 5, or a
            // cap of 50, changes nothing.
            if (LevelDataMgr.instance.GetCurentLevelCsvData().ID ==
                GamePlayerInfo.Instance.PlayerMaxCanPlayLevel &&
                GamePlayerInfo.Instance.PlayerMaxCanPlayLevel < 50)
            {
                GamePlayerInfo.Instance.PlayerMaxCanPlayLevel++;
                GameGlobal.isOpenNewLevel = true;
            }

            GameObject.Instantiate(obj);
        });
        var cube = GameObject.Find("CubeBar(Clone)");
    }

    private void Update()
    {
        // Runs once, two real seconds after arrival, because isSuccess is then cleared.
        if (isSuccess && Time.realtimeSinceStartup - successTime >= 2)
        {
            LoadSuccessUI();
            Time.timeScale = 1;
            isSuccess = false;
            // Recording always stops here, but the track is saved only when isTrack is set.
            target.actor.transform.GetComponent<TrackRecord>().enabled = false;
            if (GS2GameLauncher.Instance.isTrack)
            {
                target.actor.transform.GetComponent<TrackRecord>().SaveTrack();
            }
        }
    }

    void Test()
    {
        // A nonzero stored death position wins and restores both position and angles; otherwise
        // the target is placed at the level start.
        if (GamePlayerInfo.Instance.PlayerDeadPos != Vector3.zero)
        {
            target.transform.position = GamePlayerInfo.Instance.PlayerDeadPos;
            target.transform.localEulerAngles = GamePlayerInfo.Instance.PlayerDeadeAngles;
        }
        else
        {
            target.transform.position = LevelDataMgr.instance.GetCurrentLevelStartPos();
        }

        endPos = LevelDataMgr.instance.GetCurrentLevelEndPos();
    }

    /// <summary>
    /// true为成功
    /// </summary>
    private bool JudgePlace(Vector3 v1, Vector3 v2)
    {
        // Checks only x and z against strict bounds of 1. With the end at (5, 0, 3), a position of
        // (5.5, 9, 2.2) passes and x = 6 fails.
        if (v1.x < v2.x + 1 && v1.x > v2.x - 1 && v1.z < v2.z + 1 && v1.z > v2.z - 1) // 这个判断 需要根据每个关卡的1 称 合适的尺寸
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
