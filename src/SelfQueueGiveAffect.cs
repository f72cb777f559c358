/*
 * When applied, passes each configured child config to GS2System.HandleAffect in list order. Each
 * child effect is owned by the target, launched with the target's group, and gets a fresh ID and
 * empty number and string lists. Entries that are not affect configs are skipped with a warning.
 */
using GS2;
using System.Collections.Generic;
using UnityEngine;

public class SelfQueueGiveAffect :AffectBase 
{
    [SerializeField]
    List<BaseConfigData> affectPnames = new List<BaseConfigData>();
    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
        SelfQueueGiveAffectCD cd = cData as SelfQueueGiveAffectCD;
        if(cd==null)
        {
            Debug.LogError(" configData 类型不对");
        }
        affectPnames = cd.affectNames;
    }
    public override void Initial(AffectData msg)
    {
        for (int i = 0;i<affectPnames.Count;i++)
        {
            // Only AffectConfigData entries can become effects; any other BaseConfigData is logged
            // by type name and skipped, and the rest still run.
            AffectConfigData csv = affectPnames[i] as AffectConfigData;
            if (csv == null)
            {
                Debug.LogWarning("不支持 的cd 类型"+ affectPnames[i].typeName);
                continue;
            }

            GS2System.HandleAffect(new AffectData
            {
                affectID = SingleBase<OnlyIDSystem>.Instance.GetMaxID(),
                ownerUnitID = target.unitID,
                lancherID = target.groupID,
                cdName = csv,   
                nums=new List<float>(),
                strs = new List<string>()
            }); 
        }
      
    }
}
public class SelfQueueGiveAffectCD : AffectConfigData
{
    /// <summary>
    /// Editor list whose choices come from GetFieldOption_cds.
    /// </summary>
    [CDPanelAttribute(typeof(Battlehub.RTEditor.ListNEditor), "GetFieldOption_cds")]
    public List<BaseConfigData> affectNames = new List<BaseConfigData>();

    public SelfQueueGiveAffectCD()
    {
        typeName = "SelfQueueGiveAffect";
    }

    public object GetFieldOption_cds()
    {
        return SelectRTOptionHelp.GetAffectCDs();
    }
}
