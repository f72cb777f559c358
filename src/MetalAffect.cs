/*
 * Gives a unit a material composition made of element and percentage pairs copied from config.
 * GetMetalInfo finds the unit's MetalAffect and returns its composition. It returns null for a
 * null unit or one without a MetalAffect. With several, it logs a message and returns the first.
 */
using GS2;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 材质 
/// </summary>
public class MetalAffect :AffectBase 
{
    public MetalInfo metal = new MetalInfo();
    public const string IsRigibodyKey = "IsRigibodyKey";
    public override void InitialAffectCData(AffectConfigData cData)
    {
        // Cleared before copying, so a reused instance does not keep elements from an earlier
        // config.
        metal.eles.Clear();
        base.InitialAffectCData(cData);
        MetalAffectCD cd = cData as MetalAffectCD;
        for (int i = 0; i < cd.eles.Count;i++)
        {
            metal.eles.Add(new ElementInfo(cd.eles[i].ele,cd.eles[i].percentage));
        }
    }

    public override void Initial(AffectData msg)
    {
        SetName(msg.cdName.uName);
    }

    /// <summary>
    /// Scratch list shared by every GetMetalInfo call and cleared at the start of each.
    /// </summary>
    static List<MetalAffect> metals = new List<MetalAffect>();
    public static MetalInfo GetMetalInfo(Unit unit)
    {
        if (unit == null)
            return null;
        metals.Clear();
        unit.GetAffect<MetalAffect>(metals,false);
        if (metals.Count == 1)
        {
            return metals[0].metal;
        }else if (metals.Count == 0)
        {
            return null;
         }
        Debug.Log(" 物体不应该有两种材质：" + unit.name);
        return metals[0].metal; 

    }
}
public class MetalAffectCD : AffectConfigData
{
    [Tooltip("元素成分列表")] public List<ElementInfo> eles = new List<ElementInfo>();

    public MetalAffectCD()
    {
        typeName = "MetalAffect";
    }
}
