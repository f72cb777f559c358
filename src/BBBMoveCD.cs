/// <summary>
/// Config for BBBMoveAffect: the player's top speed before upgrades.
/// </summary>
public class BBBMoveCD : AffectConfigData
{
    public float speed = 8;

    public BBBMoveCD()
    {
        typeName = "BBBMoveAffect";
    }
}
