// Stand-in for the Unity engine, written from what src/ calls: not Unity's code.
// Transform: the hierarchy, with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        Vector3 m_localPosition = Vector3.zero;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return m_parent != null ? m_parent.TransformPoint(m_localPosition) : m_localPosition; }
            set { m_localPosition = m_parent != null ? m_parent.InverseTransformPoint(value) : value; }
        }
        public Quaternion rotation
        {
            get { return m_parent != null ? m_parent.rotation * m_localRotation : m_localRotation; }
            set { m_localRotation = m_parent != null ? Quaternion.Inverse(m_parent.rotation) * value : value; }
        }
        internal Vector3 lossyScale
        {
            get { return m_parent != null ? Vector3.Scale(m_parent.lossyScale, m_localScale) : m_localScale; }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = m_localRotation * Vector3.Scale(m_localScale, p) + m_localPosition;
            return m_parent != null ? m_parent.TransformPoint(local) : local;
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = m_parent != null ? m_parent.InverseTransformPoint(p) : p;
            Vector3 v = Quaternion.Inverse(m_localRotation) * (local - m_localPosition);
            return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
        }
        static float Div(float a, float b) { return b != 0f ? a / b : 0f; }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public Transform root { get { return m_parent != null ? m_parent.root : this; } }
        public int childCount { get { return m_children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_parent)
            {
                return;
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            else
            {
                EngineLoop.RemoveRoot(gameObject);
            }
            m_parent = p;
            if (p != null)
            {
                p.m_children.Add(this);
            }
            else if (!gameObject.m_asset)
            {
                EngineLoop.AddRoot(gameObject);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (wasActive != gameObject.activeInHierarchy)
            {
                EngineLoop.ActiveChanged(gameObject, !wasActive);
            }
        }

        public Transform GetChild(int index) { return m_children[index]; }

        // A child by name, or a path of names ("a/b").
        public Transform Find(string name) { return Find(name, true); }

        internal Transform Find(string name, bool makePlaceholder)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                // the player's paths take "name#N" for the N-th child of that name (same-named items of a list)
                string wanted = part;
                int nth = 1;
                // Only the internal call with makePlaceholder false reads a "#N" suffix, so
                // "Item#2" picks the second child named Item. The public Find, like Unity's, takes
                // the whole part as the name, "#" included.
                int hash = makePlaceholder ? -1 : part.LastIndexOf('#');
                if (hash > 0 && int.TryParse(part.Substring(hash + 1), out int n) && n > 0)
                {
                    wanted = part.Substring(0, hash);
                    nth = n;
                }
                foreach (Transform c in t.m_children)
                {
                    if (c.gameObject.name == wanted && --nth == 0)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null && makePlaceholder && t.gameObject.m_placeholder)
                {
                    // a blank prefab holds the named child asked for
                    next = ((GameObject)EngineLoop.PlaceholderChild(t.gameObject, part, typeof(GameObject))).transform;
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public void DetachChildren()
        {
            foreach (Transform c in m_children.ToArray())
            {
                c.SetParent(null, true);
            }
        }

        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }
    }
}
