/*
 * Config for UnitRotateAffect; angleSpeed is the spin about the up axis and defaults to 90.
 */
using UnityEngine;

public class UnitRotateCD : AffectConfigData
{
    public float angleSpeed = 90;

    public UnitRotateCD()
    {
        typeName = "UnitRotateAffect";
    }
}
