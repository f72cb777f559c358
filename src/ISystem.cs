/// <summary>
/// A game system: the launcher creates one of each and calls Start at boot.
/// </summary>
public interface ISystem
{
    void Start();
}
