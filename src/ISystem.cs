/// <summary>
/// A game system: the launcher creates one of each, calls Start at boot and Destroy at shutdown.
/// </summary>
public interface ISystem
{
    void Start();
    void Destroy();
}
