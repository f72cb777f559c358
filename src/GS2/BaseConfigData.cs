/// <summary>
/// Base of all config data: typeName pairs an affect config with its affect class.
/// </summary>
public class BaseConfigData
{
    public string typeName;
    public string uName;
}
