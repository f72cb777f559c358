/// <summary>
/// Config data whose typeName links it to PlayerBuffAffect.
/// </summary>
public class PlayerBuffCD : AffectConfigData
{
    public PlayerBuffCD()
    {
        typeName = "PlayerBuffAffect";
    }
}
