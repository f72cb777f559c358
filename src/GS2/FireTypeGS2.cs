/// <summary>
/// Names of the firing modes, from none to automatic.
/// </summary>
public enum FireTypeGS2
{
    None,
    PlayerFire,
    Allways,
    Auto,
}
