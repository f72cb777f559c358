using System;
using GS2;
using UnityEngine;

/// <summary>
/// Makes units from their configs and gives affects to units.
/// </summary>
public static class GS2System
{
    /// <summary>
    /// Makes a unit of config cd at the origin; callback gets its root object to place it.
    /// </summary>
    public static void CreateUnit(Unit launcher, BaseConfigData cd, int teamID, Action<GameObject> callback)
    {
        int id = SingleBase<OnlyIDSystem>.Instance.GetMaxID();
        UnitState state = new UnitState()
        {
            unitID = id,
            groupID = launcher != null ? launcher.groupID : id,
            teamID = teamID,
            pName = cd as UnitConfigData,
        };
        CreateUnit(state, unit =>
        {
            if (callback != null) callback(unit.gameObject);
        }, launcher);
    }

    /// <summary>
    /// Loads the model, builds the unit (root, "Main" joint, model), puts it on the field,
    /// gives it its config's affects, then calls back.
    /// </summary>
    public static void CreateUnit(UnitState state, Action<GSU> callback, Unit launcher)
    {
        UnitConfigData cd = state.pName;
        GS2Runner.LoadPrefab(cd.modelName, model =>
        {
            GameObject go = new GameObject(cd.uName ?? cd.pName);
            go.transform.position = state.pos;
            go.transform.eulerAngles = state.dir;
            UnitBKJoint joint = new GameObject("Main").AddComponent<UnitBKJoint>();
            joint.transform.SetParent(go.transform, false);
            GameObject actor = UnityEngine.Object.Instantiate(model);
            actor.transform.SetParent(joint.transform, false);

            Unit unit = go.AddComponent<Unit>();
            unit.unitID = state.unitID;
            unit.groupID = state.groupID;
            unit.teamID = state.teamID;
            unit.unitPName = cd.pName;
            unit.actor = actor;
            // On the field before its affects: they may look it up (HandleAffect), and a summon cap
            // must not count its own unit.
            SingletonBehaviour<FieldManager>.Instance.AddUnit(unit);
            for (int i = 0; i < cd.affectCDs.Count; i++)
            {
                AddAffect(unit, new AffectData()
                {
                    affectID = SingleBase<OnlyIDSystem>.Instance.GetMaxID(),
                    ownerUnitID = unit.unitID,
                    lancherID = unit.groupID,
                    cdName = cd.affectCDs[i],
                });
            }
            if (callback != null) callback(unit);
        });
    }

    /// <summary>
    /// Gives the affect configured by d.cdName to the unit d.ownerUnitID; null when either is unknown.
    /// </summary>
    public static AffectBase HandleAffect(AffectData d)
    {
        Unit unit = SingletonBehaviour<FieldManager>.Instance.GetUnit(d.ownerUnitID);
        if (unit == null)
        {
            Debug.LogWarning("HandleAffect: no unit " + d.ownerUnitID);
            return null;
        }
        return AddAffect(unit, d);
    }

    static AffectBase AddAffect(Unit unit, AffectData d)
    {
        AffectConfigData cd = (AffectConfigData)d.cdName;
        Type type = typeof(AffectBase).Assembly.GetType(cd.typeName);
        if (type == null)
        {
            Debug.LogError("HandleAffect: no affect class for " + cd.typeName);
            return null;
        }
        AffectBase aff = (AffectBase)unit.gameObject.AddComponent(type);
        aff.target = unit;
        aff.id = d.affectID;
        aff.affectName = cd.typeName;
        if (aff.GetRelaceType() == AffectReplaceType.OnlyOne)
        {
            for (int i = unit.affs.Count - 1; i >= 0; i--)
            {
                if (unit.affs[i].GetType() == type)
                    unit.ReturnGOAff(unit.affs[i]);
            }
        }
        aff.InitialAffectCData(cd);
        aff.Initial(d);
        // An affect that returned itself during Initial stays off the list.
        if (!aff.isReturned)
            unit.affs.Add(aff);
        return aff;
    }
}
