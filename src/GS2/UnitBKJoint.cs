using UnityEngine;

/// <summary>
/// A named attachment point of a unit; every unit gets one named "Main" holding its model.
/// </summary>
public class UnitBKJoint : MonoBehaviour
{
    public string jointName = "Main";
}
