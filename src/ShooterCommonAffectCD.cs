/*
 * Config for ShooterCommonAffect, copied field by field into the affect on initialisation;
 * fireEffect becomes its particle name and branchs its angle list. Each new instance gets a bullet
 * UnitConfigData whose pName is a fresh GUID string.
 */
using GS2;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ShooterCommonAffectCD : AffectConfigData
{
    public Vector3 offsetPos = Vector3.zero;

    public int bulletNum = 1;
    [CDPanelAttribute(typeof(Battlehub.RTEditor.ListNEditor), "")]
    public List<int> branchs = new List<int>() ;

    [UnityEngine.Range(0, 10)]
    public float firstDelay = 0.1f;

    /// <summary>
    /// The 0.1 lower bound applies only in the inspector; the code does not clamp the value.
    /// </summary>
    [UnityEngine.Range(0.1f, 10f)]
    public float fireCD = 1;

    [CDPanelAttribute(typeof(Battlehub.RTEditor.ObjSelectEditor), "GetField_fireEffect")]
    public string fireEffect;

    [Tooltip("开火方式，0永远不开火，1玩家攻击开火，2 一直攻击")]
    public FireTypeGS2 fireType = FireTypeGS2.PlayerFire;

    public UnitConfigData bulletUnit = new UnitConfigData()
    {
        pName = System.Guid.NewGuid().ToString(),
    };
    public ShooterCommonAffectCD()
    {
        this.typeName = "ShooterCommonAffect";
    }
    /// <summary>
    /// Hook ๅ็งฐไธๅฎ่ฆๅ t_Xๅผๅคด ๅพๅ็งฐๆฏๅฑๆงๅ็งฐ
    /// </summary>
    /// <returns></returns>
    object GetField_fireEffect()
    {
        // Supplies the option list for fireEffect's selection panel, named in the CDPanelAttribute
        // above.
        return SelectRTOptionHelp.CreateSelectRTOWindowParam(SelectRTOptionHelp.GetAllModelName);
    }
    object GetFireEffect()
    {
        return GS2Runner.GetFilesName(GS2Runner.ParticlePath);
    }
}
