using System.Collections.Generic;

/// <summary>
/// A unit type: its pName (id), the model prefab it shows and the affects it starts with.
/// </summary>
public class UnitConfigData : BaseConfigData
{
    public string pName;
    public string modelName;
    public List<AffectConfigData> affectCDs = new List<AffectConfigData>();
}
