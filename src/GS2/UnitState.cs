using UnityEngine;

/// <summary>
/// What a new unit starts with: ids, its config, position and euler angles.
/// </summary>
public class UnitState
{
    public int unitID;
    public int ownerUnitID;
    public int groupID;
    public int teamID;
    public UnitConfigData pName;
    public Vector3 pos;
    public Vector3 dir;
}
