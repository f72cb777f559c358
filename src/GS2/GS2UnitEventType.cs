/// <summary>
/// Unit event kinds; the only one is a shooter firing.
/// </summary>
public enum GS2UnitEventType
{
    ShooterFire,
}
