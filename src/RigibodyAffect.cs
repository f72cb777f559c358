/*
 * Gives the target Rigidbody physics from config. Initial reuses an existing Rigidbody or adds
 * one, then sets mass, gravity, kinematic mode and freeze constraints. ReturnGo destroys the body
 * only if this effect added it.
 */
using UnityEngine;
using GS2;

/// <summary>
/// 物理属性（施加力的）
/// </summary>
public class RigibodyAffect : AffectBase
{
    public Rigidbody rigi;
    /// <summary>
    /// Set when Initial had to add the Rigidbody; ReturnGo reads it to decide whether to destroy
    /// the body.
    /// </summary>
    bool addedRigi;
    public override void ReturnGo()
    {
        // Only a body added in Initial is destroyed on return; one already on the target stays.
        if (rigi != null && addedRigi)
        {
            Destroy(rigi);
        }
        base.ReturnGo();
    }
    public override void Initial(AffectData msg)
    {
        // An existing body is taken over and reconfigured, not replaced.
        rigi = target.GetComponent<Rigidbody>();
        if (rigi == null)
        {
            rigi = target.gameObject.AddComponent<Rigidbody>();
            addedRigi = true;
        }

        RigibodyCD cd = selfCData as RigibodyCD;
        rigi.mass = cd.MassKey;
        rigi.useGravity = cd.UseGravity;
        rigi.isKinematic = cd.IsKineKey;
   

        // Each enabled flag contributes its constraint and the results are ORed. FreezePositionY
        // plus FreezeRotationX gives FreezePositionY | FreezeRotationX. All false gives None,
        // which clears any constraints the body had.
        rigi.constraints = 
       (cd.FreezePositionX? RigidbodyConstraints.FreezePositionX:RigidbodyConstraints.None)|
       (cd.FreezePositionY ? RigidbodyConstraints.FreezePositionY : RigidbodyConstraints.None)|
       (cd.FreezePositionZ ? RigidbodyConstraints.FreezePositionZ : RigidbodyConstraints.None)|
       (cd.FreezeRotationX ? RigidbodyConstraints.FreezeRotationX : RigidbodyConstraints.None) |
       (cd.FreezeRotationY ? RigidbodyConstraints.FreezeRotationY : RigidbodyConstraints.None) |
       (cd.FreezeRotationZ ? RigidbodyConstraints.FreezeRotationZ : RigidbodyConstraints.None) ;
    }
}
public class RigibodyCD : AffectConfigData
{
    public bool IsRigibodyKey = true;
    public float MassKey = 1;
    public bool UseGravity = true;
    public bool IsKineKey = false;

    public bool FreezePositionX = false;
    public bool FreezePositionY = false;
    public bool FreezePositionZ = false;

    public bool FreezeRotationX = false;
    public bool FreezeRotationY = false;
    public bool FreezeRotationZ = false;
    public RigibodyCD()
    {
        typeName = "RigibodyAffect";
    }
}
