using GS2;
using UnityEngine;

public static class JointConnection
{
    /// <summary>
    /// Hangs the unit owning joint on father, so it follows it. Unless worldPositionStays, the two
    /// joints are made to meet.
    /// </summary>
    public static void ConnectJoint(UnitBKJoint father, UnitBKJoint joint, bool worldPositionStays)
    {
        Transform unitTrans = Unit.GetUnitFather(joint.transform).transform;
        unitTrans.SetParent(father.transform, worldPositionStays);
        if (!worldPositionStays)
        {
            unitTrans.localPosition = Vector3.zero - joint.transform.localPosition;
        }
    }
}
