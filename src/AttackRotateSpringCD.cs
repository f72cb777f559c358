/*
 * Config that names AttackRotateSpringAffect as the affect type to build.
 */
using UnityEngine;

public class AttackRotateSpringCD : AffectConfigData
{

    public AttackRotateSpringCD()
    {
        typeName = "AttackRotateSpringAffect";
    }
}
