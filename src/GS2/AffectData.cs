using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A request to give an affect (cdName) to the unit ownerUnitID.
/// </summary>
public class AffectData
{
    public int affectID;
    public int ownerUnitID;
    public int lancherID;
    public int level;
    public BaseConfigData cdName;
    public AffectTimes affectTimes;
    public Vector3 pos;
    public Vector3 dir;
    public List<float> nums;
    public List<string> strs;
}
