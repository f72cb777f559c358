/*
 * Collision affect that knocks back units carrying a UnitRotateAffect and, outside invincibility,
 * takes HP. It listens to the target's collision-stay event and handles at most one contact per
 * 0.1 s. Each handled hit queues knockback and spin affects and shakes the camera. While
 * isInvincible, a hit only refreshes the flashing. Otherwise a hit effect spawns, and if the
 * AttrVHAffect was found, time, heart UI and HP are reduced and a new invincibility window starts.
 * InitAttrVHAffect, scheduled 1 s after Initial, must run before hits can deal damage, and
 * LateUpdate flashes the model's transparency while invincible.
 */
using UnityEngine;
using DG.Tweening;
using GS2;

public class AttackRotateWallAffect : AffectBase
{
    /// <summary>
    /// Overwritten from AttackRotateWallCD by InitialAffectCData.
    /// </summary>
    public float angle = 45;
    public float distance = 5;
    /// <summary>
    /// Time.time of the last contact that passed the 0.1 s throttle, set before the floor check, so
    /// floor contacts also restart the throttle.
    /// </summary>
    float lastTime = 0;
    /// <summary>
    /// Length of each invincibility window: 0.3 s at first, then whatever InvincibleByTime last
    /// received, for example 1 s after AdActivateUI's reset.
    /// </summary>
    float wudiTime = 0.3f;

    public override void ReturnGo()
    {
        // 取消时间间隔
        vp_Timer.CancelAll("ResetInvincible");
        // With the flag cleared and the handler removed, LateUpdate stops flashing and later
        // contacts are ignored once the affect is returned.
        isInvincible = false;
        target.OnCollisionStayAction -= OnCollision;
        base.ReturnGo();
    }

    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
        // cData must be an AttackRotateWallCD; for any other type, data is null and the field
        // reads throw.
        AttackRotateWallCD data = cData as AttackRotateWallCD;
        angle = data.angle;
        distance = data.distance;
    }

    public override void Initial(AffectData msg)
    {
        target.OnCollisionStayAction += OnCollision;
        // Until this delayed lookup runs, ava is null, so hits knock back but deal no damage.
        vp_Timer.In(1f, InitAttrVHAffect);
    }
    GS2.Unit playerUnit;
    AttrVHAffect ava;
    public bool isInvincible = false;
    public void InitAttrVHAffect()
    {
        // Takes the first unit whose unitPName matches a fixed id and caches it with its
        // AttrVHAffect, for damage and for the flashing effect.
        Unit player = new Unit();
        foreach (Unit unit in FieldManager.Instance.units)
        {
            if (unit.unitPName == "39ceca75-8f40-4511-80c4-f79047d26e4e")
            {
                player = unit;
                break;
            }
        }
        playerUnit = player;
        ava = player.GetAffect<AttrVHAffect>();
    }
    public void InvincibleByTime(float time)
    {
        // Each call schedules its own ResetInvincible timer and stores time as wudiTime, so later
        // damaging hits use this window length.
        isInvincible = true;
        vp_Timer.In(time, ResetInvincible);
        wudiTime = time;
    }

    private void ResetInvincible()
    {
        isInvincible = false;
        // Puts _TransparentsIntensity back to 1 on the same five child meshes that
        // InvincibleEffect animates, which ends a flash mid-cycle.
        colorValue = 1.0f;
        if (playerUnit.actor != null)
        {
            Transform tran = playerUnit.actor.transform;
            tran.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().material.SetFloat("_TransparentsIntensity", colorValue);
            tran.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshRenderer>().material.SetFloat("_TransparentsIntensity", colorValue);
            tran.GetChild(2).GetChild(0).GetComponent<MeshRenderer>().material.SetFloat("_TransparentsIntensity", colorValue);
            tran.GetChild(3).GetChild(0).GetComponent<MeshRenderer>().material.SetFloat("_TransparentsIntensity", colorValue);
            tran.GetChild(4).GetChild(0).GetComponent<MeshRenderer>().material.SetFloat("_TransparentsIntensity", colorValue);
        }
    }

    int colNum = 0;
    float colTime = 0;
    float colorValue = 1.0f;
    void OnCollision(Collision col)
    {
        if (!GamingUI.Instance)
            return;

        // Collision-stay fires on every physics step while the objects touch, so this check limits
        // handling to one contact per 0.1 s.
        if (Time.time - lastTime < 0.1f)
            return;

        lastTime = Time.time;
        if (col.gameObject.layer == LayerMask.NameToLayer("Floor"))  // 根据层名 取层， 碰到地板返回
        {
            return;
        }

        UnitRotateAffect urAff = null;
        if (!GetPlayerBBB(col.gameObject, ref urAff))
        {
            return;
        }

        //位移弹开
        Rigidbody rb = urAff.GetTarget().gameObject.GetComponent<Rigidbody>();

        Vector3 dir = col.gameObject.transform.position - col.contacts[0].point;
        BeatBackMoveCD cdMove = new BeatBackMoveCD();
        cdMove.speed = dir.normalized * 4;
        cdMove.endSpeed = Vector3.zero;
        cdMove.time = 0.12f;
        AffectData beatMsgMove = new AffectData()
        {
            affectID = SingleBase<OnlyIDSystem>.Instance.GetMaxID(),
            ownerUnitID = urAff.GetTarget().unitID,
            lancherID = target.groupID,
            level = SingleBase<OnlyIDSystem>.Instance.GetMaxID(),
            cdName = cdMove,
            affectTimes = null,
            pos = target.transform.position,
            dir = target.transform.rotation.eulerAngles,
        };
        GS2System.HandleAffect(beatMsgMove);

        //旋转弹开
        Vector3 normal = col.contacts[0].normal;
        Vector3 point = col.contacts[0].point - col.gameObject.transform.position;
        point=new Vector3(point.x,0,point.z);
        Vector3 resultVector= Vector3.Cross(normal, point);
        BBBeatBackRotateCD cdRotate = new BBBeatBackRotateCD();
        cdRotate.time = 0.5f;
        if(resultVector.y>=0)
        {
            cdRotate.startSpeed = 500;
            cdRotate.endSpeed = 500;
            cdRotate.time = 0.06f;
        }
        else
        {
            cdRotate.startSpeed = -500;
            cdRotate.endSpeed = -500;
            cdRotate.time = 0.06f;
        }

        AffectData beatMsgRotate = new AffectData()
        {
            affectID = SingleBase<OnlyIDSystem>.Instance.GetMaxID(),
            ownerUnitID = urAff.GetTarget().unitID,
            lancherID = target.groupID,
            level = SingleBase<OnlyIDSystem>.Instance.GetMaxID(),
            cdName = cdRotate,
            affectTimes = null,
            pos = target.transform.position,
            dir = target.transform.rotation.eulerAngles,
        };
        GS2System.HandleAffect(beatMsgRotate);

        GS2Runner.Instance.MainCamera.DOShakePosition(0.07f, new Vector3(0.15f, 0.15f, 0.15f), 10, 90);
        // While invincible, the knockback and shake still apply, but the hit effect and damage are
        // skipped.
        if(isInvincible)
        {
            InvincibleEffect();
            return;
        }

        GS2Runner.LoadPrefab("Compose", delegate (GameObject ooo) {
            GameObject o = GameObject.Instantiate(ooo);
            o.transform.position = new Vector3(col.contacts[0].point.x, col.contacts[0].point.y + 1, col.contacts[0].point.z);
            GameObject.Destroy(o, 0.5f);
        });

        // isunbeatable blocks damage for wudiTime after each hit through the Unbeatable timer,
        // separately from isInvincible; it is set even when ava is null.
        if (!isunbeatable)
        {
            if (ava)
            {
                InvincibleByTime(wudiTime);
                // A voice line plays when 3 damaging hits land within 10 s of the first; hits at
                // 0, 4 and 9 s trigger it. Counting restarts after every third hit.
                if (colNum == 0)
                    colTime = Time.time;

                colNum++;
                if (colNum >= 3)
                {
                    float tim= Time.time - colTime;
                    colTime = Time.time;
                    colNum = 0;
                    if (tim <= 10)
                    {
                        if (GameGlobal.VoiceType == 1)
                        {
                            if (UnityEngine.Random.Range(1, 100) <= 100)
                            {
                                GamingUI.Instance.voiceMgr.PlayeSoundCollisionWoman1();
                            }
                            else
                            {
                                GamingUI.Instance.voiceMgr.PlayeSoundCollisionWoman2();
                            }
                        }
                        else if (GameGlobal.VoiceType == 2)
                        {
                            if (UnityEngine.Random.Range(1, 100) <= 100)
                            {
                                GamingUI.Instance.voiceMgr.PlayeSoundCollisionMan1();
                            }
                            else
                            {
                                GamingUI.Instance.voiceMgr.PlayeSoundCollisionMan2();
                            }
                        }
                    }
                }
                if(GamingUI.Instance)
                {
                    //时间减少
                    GamingUI.Instance.AddTimeSpend(3.0f);
                    // The heart UI receives HP as it was before the ChangeHP(-1) below. For
                    // example, it passes 3, then HP becomes 2.
                    GamingUI.Instance.DecHeartHp((int)ava.cur);
                    GamingUI.Instance.PlayHitAni();
                    GamingUI.Instance.TimeColorToRed();
                }
                ava.ChangeHP(-1);

                // Every damaging hit also records a FullHp ad impression.
                SingletonBehaviour<RecordDataMgr>.Instance.ADShow(UnityADType.FullHp);
            }
            vp_Timer.In(wudiTime, Unbeatable);
            isunbeatable = true;
        }
    }

    void InvincibleEffect()
    {
        if (playerUnit && playerUnit.actor != null)
        {
            Transform tran = playerUnit.actor.transform;
            // Expects the actor to have at least five children with these nested paths; only the
            // first path's MeshRenderer is checked for null.
            if(tran&&tran.GetChild(0).GetChild(0).GetComponent<MeshRenderer>()!=null)
            {
                tran.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().material.SetFloat("_TransparentsIntensity", colorValue);
                tran.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshRenderer>().material.SetFloat("_TransparentsIntensity", colorValue);
                tran.GetChild(2).GetChild(0).GetComponent<MeshRenderer>().material.SetFloat("_TransparentsIntensity", colorValue);
                tran.GetChild(3).GetChild(0).GetComponent<MeshRenderer>().material.SetFloat("_TransparentsIntensity", colorValue);
                tran.GetChild(4).GetChild(0).GetComponent<MeshRenderer>().material.SetFloat("_TransparentsIntensity", colorValue);
            }
        }
    }

    int state = 1; // 1从0到1，2是从1到0，来回循环
    /// <summary>
    /// While invincible, colorValue moves by 0.1 each frame. Starting at 1.0 in state 1, the first
    /// frame gives 1.1 and switches to falling. It then takes about 11 frames to reach 0 or below
    /// and switch back.
    /// </summary>
    private void LateUpdate()
    {
        if(isInvincible)
        {
            switch(state)
            {
                case 1:
                    {
                        colorValue += 0.1f;
                        if(colorValue>=1.0f)
                        {
                            state = 2;
                        }
                    }
                    break;
                case 2:
                    {
                        colorValue -= 0.1f;
                        if (colorValue <= 0.0f)
                        {
                            state = 1;
                        }
                    }
                    break;
            }

            InvincibleEffect();
        }
    }

    bool isunbeatable = false;
    void Unbeatable()
    {
        isunbeatable = false;
    }

    /// <summary>
    /// Same test as AttackRotateSpringAffect's: false without a Unit or without a UnitRotateAffect;
    /// on true, aff holds the affect.
    /// </summary>
    bool GetPlayerBBB(GameObject go, ref UnitRotateAffect aff)
    {
        Unit unit = go.GetComponent<Unit>();
        if (unit == null)
        {
            return false;
        }

        aff = unit.GetAffet(typeof(UnitRotateAffect)) as UnitRotateAffect;
        if (aff == null)
        {
            return false;
        }
        return true;
    }
}
