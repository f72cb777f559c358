using UnityEngine;

/// <summary>
/// Scene singleton: Instance is the live component of type T, else a new object carrying one.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                T[] found = FindObjectsOfType<T>();
                instance = found.Length > 0 ? found[0] : new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }
}
