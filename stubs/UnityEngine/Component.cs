// Stand-in for Unity's Component: a part of a GameObject; forwards lookups to it.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
        public Transform transform { get { return _gameObject?._transform; } }
        public override string name { get { return _gameObject?.name; } set { if (_gameObject != null) _gameObject.name = value; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
    }
}
