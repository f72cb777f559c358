/*
 * On initialisation, connects the "Main" joint of the unit whose ID arrives as msg.lancherID to
 * the target's own "Main" joint, then returns itself to the target, so the affect acts once and
 * does not stay active.
 */
using GS2;
using UnityEngine;

public class JointLauncherAffect : AffectBase
{
    //็ฎๆ ๅ็งฐๆ็บฟๆพๅฆๅฏน่ฑก็งฐ
    public string jointName = "";

    // ็ฎๆ ๅๅค็
    public int targetUnitID = 0;

    public override void ReturnGo()
    {
        base.ReturnGo();
    }

    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
        // A config of the wrong type is only logged, and nothing else is read from it.
        if (!(cData is JointLauncherAffectCD))
        {
            Debug.LogError(" configData 类型不对");
        }
    }
    public override void Initial(AffectData msg)
    {
        this.OnUpdate(msg);
    }

    private void OnUpdate(AffectData msg)
    {
        this.targetUnitID = msg.lancherID;
        UnitBKJoint targetJoint = FieldManager.Instance.GetUnit(this.targetUnitID).GetJoint("Main");
        UnitBKJoint abcJoint = this.target.GetJoint("Main");
        JointConnection.ConnectJoint(targetJoint, abcJoint, false);
        this.target.ReturnGOAff(this);
    }
}
