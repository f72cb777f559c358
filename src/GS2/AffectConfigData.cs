/// <summary>
/// Base of the affect configs (the *CD classes); each sets typeName to its affect class.
/// </summary>
public class AffectConfigData : BaseConfigData
{
}
