// Stand-in for Unity's ScriptableObject: a data asset (Resources.Load fills one from JSON).
namespace UnityEngine
{
    public class ScriptableObject : Object { }
}
