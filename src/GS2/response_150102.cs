/// <summary>
/// Skill use message of the battle protocol.
/// </summary>
public class response_150102
{
    public int skillID;
}
