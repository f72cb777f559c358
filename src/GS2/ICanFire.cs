/// <summary>
/// An affect that can veto a shooter's volley.
/// </summary>
public interface ICanFire
{
    bool ICanFire();
}
