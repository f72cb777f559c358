// Stand-in for Unity's ScriptableObject: a data asset (Resources.Load fills one from JSON).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            World.CallScriptable(so, "Awake");
            World.CallScriptable(so, "OnEnable");
            return so;
        }
    }
}
