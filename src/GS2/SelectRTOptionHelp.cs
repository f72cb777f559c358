/*
 * Builds the option lists for the config editor's selection fields, from the unit configs held by
 * the ConfigDataManager singleton or, for affects, from every concrete AffectConfigData subclass
 * found by reflection; each call builds a fresh list.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Option lists for the config editor's selection fields.
/// </summary>
public static class SelectRTOptionHelp
{
    /// <summary>
    /// Calls getOptions at once, so the options are read when the parameter is made, not when it is
    /// used.
    /// </summary>
    public static object CreateSelectRTOWindowParam(Func<List<string>> getOptions)
    {
        return getOptions();
    }

    public static List<string> GetAllUnitPName()
    {
        List<string> names = new List<string>();
        foreach (UnitConfigData cd in SingleBase<ConfigDataManager>.Instance.units)
            names.Add(cd.pName);
        return names;
    }

    public static List<string> GetAllModelName()
    {
        List<string> names = new List<string>();
        foreach (UnitConfigData cd in SingleBase<ConfigDataManager>.Instance.units)
        {
            // Drops empty names and repeats: models "a", "a", "" give one entry, "a".
            if (!string.IsNullOrEmpty(cd.modelName) && !names.Contains(cd.modelName))
                names.Add(cd.modelName);
        }
        return names;
    }

    /// <summary>
    /// A new config of every affect type, to pick from.
    /// </summary>
    public static object GetAffectCDs()
    {
        List<BaseConfigData> cds = new List<BaseConfigData>();
        foreach (Type t in typeof(AffectConfigData).Assembly.GetTypes())
        {
            // Abstract types are skipped because Activator.CreateInstance cannot build them.
            if (t.IsSubclassOf(typeof(AffectConfigData)) && !t.IsAbstract)
                cds.Add((BaseConfigData)Activator.CreateInstance(t));
        }
        return cds;
    }
}
