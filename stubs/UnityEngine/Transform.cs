// Stand-in for Unity's Transform: the hierarchy and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentInternal;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 _localPosition;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Vector3 _localScale = Vector3.one;

        internal Transform() { }

        // Swaps this GameObject's Transform for a RectTransform that takes its place in the hierarchy.
        internal void BecomeRect()
        {
            var rt = new RectTransform { _localPosition = _localPosition, _localRotation = _localRotation, _localScale = _localScale };
            rt.gameObject = gameObject;
            rt.parentInternal = parentInternal;
            rt.children = children;
            foreach (Transform c in children) c.parentInternal = rt;
            if (parentInternal != null) parentInternal.children[parentInternal.children.IndexOf(this)] = rt;
            gameObject.components[gameObject.components.IndexOf(this)] = rt;
            gameObject._transform = rt;
            children = new List<Transform>();
            parentInternal = null;
            destroyed = true;
        }

        public Transform parent { get { return parentInternal; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Unlike Unity, whose enumerator reads the live child list by index, this one walks a
        /// copy, so moving children out during a foreach visits every one instead of skipping some.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentInternal) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            parentInternal?.children.Remove(this);
            parentInternal = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                localRotation = p == null ? rot : Quaternion.Inverse(p.rotation) * rot;
                localPosition = p == null ? pos : p.InverseTransformPoint(pos);
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                _localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            World.OnReparented(gameObject, wasActive);
        }
        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentInternal == null ? _localPosition : parentInternal.TransformPoint(_localPosition); }
            set { _localPosition = parentInternal == null ? value : parentInternal.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentInternal == null ? _localRotation : parentInternal.rotation * _localRotation; }
            set { _localRotation = parentInternal == null ? value : Quaternion.Inverse(parentInternal.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale
        {
            get { return parentInternal == null ? _localScale : Vector3.Scale(parentInternal.lossyScale, _localScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = _localRotation * Vector3.Scale(_localScale, p) + _localPosition;
            return parentInternal == null ? local : parentInternal.TransformPoint(local);
        }
        public Vector3 TransformVector(Vector3 v) { return TransformPoint(v) - TransformPoint(Vector3.zero); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parentInternal == null ? p : parentInternal.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(_localRotation) * (inParent - _localPosition);
            return new Vector3(Div(v.x, _localScale.x), Div(v.y, _localScale.y), Div(v.z, _localScale.z));
        }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Rotate(Vector3 eulers) { _localRotation = _localRotation * Quaternion.Euler(eulers); }
        // Old form: spins about a world axis through this transform's own position.
        public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; } // radians
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children) if (c.gameObject.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public int GetSiblingIndex() { return parentInternal == null ? World.RootIndex(gameObject) : parentInternal.children.IndexOf(this); }
        public void SetAsFirstSibling()
        {
            // Unlike Unity, which also moves a root object first among the scene's roots, a root
            // transform is left in place here and its GetSiblingIndex does not change.
            if (parentInternal == null) return;
            parentInternal.children.Remove(this);
            parentInternal.children.Insert(0, this);
        }
    }
}
