/// <summary>
/// Hands out ids, unique for the run.
/// </summary>
public class OnlyIDSystem : SingleBase<OnlyIDSystem>
{
    int maxID;

    public int GetMaxID()
    {
        return ++maxID;
    }
}
