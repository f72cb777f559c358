using System;
using System.Collections.Generic;

/// <summary>
/// A unit's material: its elements and their shares.
/// </summary>
[Serializable]
public class MetalInfo
{
    public List<ElementInfo> eles = new List<ElementInfo>();
}
