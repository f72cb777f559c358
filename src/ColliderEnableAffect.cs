/*
 * Switches on the target's model collider. It applies the configured trigger mode, moves the
 * target's GameObject to the configured layer, and enables the collider. If the target has no
 * model collider, it logs a warning and leaves everything unchanged.
 */
using GS2;
using UnityEngine;

public class ColliderEnableAffect :AffectBase
{
    public Collider collider;
    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
  
    }

    public override void Initial(AffectData msg)
    {
        SetName(msg.cdName.uName);
        Collider targetCollider = target.GetModelCollider();
        if (targetCollider == null)
        {
            Debug.LogWarning(" 找不到 演算体上的 Collider。。。。。 ################");
            // On this early return the collider field keeps its previous value.
            return;
        }
        ColliderEnableCD cd = selfCData as ColliderEnableCD;
        targetCollider.isTrigger = cd.isTrigger;
        target.gameObject.layer = LayerMask.NameToLayer(cd.layerName);
        collider = targetCollider;
        collider.enabled = true;
    }

}
public class ColliderEnableCD : AffectConfigData
{
    [Tooltip("碰撞层")] public string layerName = "Default";
    public bool isTrigger = true;
    public ColliderEnableCD()
    {
        typeName = "ColliderEnableAffect";
    }
}
