/*
 * Config that carries playerY; its typeName names PlayerCtrlAffect.
 */
using UnityEngine;

public class PlayerCtrlCD : AffectConfigData
{
    public float playerY;

    public PlayerCtrlCD()
    {
        typeName = "PlayerCtrlAffect";
    }
}
