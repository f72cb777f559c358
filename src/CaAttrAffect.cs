using System.Collections.Generic;
using UnityEngine;
using System;
using GS2;


public class CaAttrAffect :AffectBase,ICaAttr 
{
    public const int countNumIndex=0;
    [SerializeField]
    string nameAttr;
    [SerializeField] float count;
    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
        CaAttrCD cd= cData as CaAttrCD;
        if (cd == null)
        {
            Debug.LogError(" configData 类型不对");
        }

        nameAttr = cd.nameAttr;
        count = cd.count;


    }

    List<AffectBase> attrs = new List<AffectBase>();
    /// <summary>
    /// Takes count from each of the target's health pools named by this effect, then returns itself
    /// right away, so it acts only during Initial.
    /// </summary>
    public override void Initial(AffectData msg)
    {
        base.Initial(msg);
        
        // The list field is reused across pooled uses, so it is cleared before refilling.
        attrs.Clear();
        AttrVHHelp.GetAffects(target, this, attrs);
        for (int i = 0; i < attrs.Count; i++)
            (attrs[i] as AttrVHAffect).ChangeHP(-count);

        target.ReturnGOAff(this);

    }
    public string GetNameAttr()
    {
        return nameAttr;
    }
}
[Serializable]
public class CaAttrCD:AffectConfigData
{

    public string nameAttr;
    public float count=1;
    public CaAttrCD()
    {
        typeName = "CaAttrAffect";
    }
}
