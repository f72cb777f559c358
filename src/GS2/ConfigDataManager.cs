/*
 * Loads the unit config list from a resource text when the singleton is first built, finds a
 * config by pName, and can write the list back with the same serializer settings, so what is saved
 * reads back the same way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GS2.Tables;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// The unit configs shipped in Resources/GS2/UnitConfigs (JSON; affect configs carry their $type).
/// </summary>
public class ConfigDataManager : SingleBase<ConfigDataManager>
{
    const string UnitConfigPath = "GS2/UnitConfigs";

    public List<UnitConfigData> units;

    /// <summary>
    /// Auto type handling writes and reads $type only where an object's class differs from the
    /// declared one, so each affect config comes back as its own class.
    /// </summary>
    static readonly JsonSerializerSettings settings = new JsonSerializerSettings()
    {
        TypeNameHandling = TypeNameHandling.Auto,
        NullValueHandling = NullValueHandling.Ignore,
        Formatting = Formatting.Indented,
        ContractResolver = new FieldsResolver(),
    };

    public ConfigDataManager()
    {
        units = JsonConvert.DeserializeObject<UnitConfigTable>(Resources.Load<TextAsset>(UnitConfigPath).text, settings).units;
    }

    public BaseConfigData GetUnitData(string pName)
    {
        // A linear search where the first match wins; an unknown name gives null.
        for (int i = 0; i < units.Count; i++)
        {
            if (units[i].pName == pName)
                return units[i];
        }
        return null;
    }

    /// <summary>
    /// Writes every config back to the data file.
    /// </summary>
    public void SaveAllConfigData()
    {
        // The file lives under the program's base directory, next to the resource folder the
        // constructor loads from.
        string path = Path.Combine(AppContext.BaseDirectory, "Data", "Resources", UnitConfigPath + ".json");
        File.WriteAllText(path, JsonConvert.SerializeObject(new UnitConfigTable() { units = units }, settings));
    }

    /// <summary>
    /// Public fields only (base class first), as Unity serializes them.
    /// </summary>
    class FieldsResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            List<MemberInfo> members = new List<MemberInfo>();
            // Each class's own fields go in front of what is already there, so base fields come
            // first: BaseConfigData's typeName and uName go before the subclass fields.
            for (Type t = objectType; t != null; t = t.BaseType)
                members.InsertRange(0, t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return members;
        }
    }
}
