/*
 * Config for JointLauncherAffect; it adds no fields and only sets the type name.
 */
using GS2;
using System;

[Serializable]
public class JointLauncherAffectCD : AffectConfigData
{
    public JointLauncherAffectCD()
    {
        this.typeName = "JointLauncherAffect";
    }
}
