/// <summary>
/// Plain-class singleton, created on first use.
/// </summary>
public class SingleBase<T> where T : class, new()
{
    static T instance;

    public static T Instance
    {
        get { return instance ?? (instance = new T()); }
    }
}
