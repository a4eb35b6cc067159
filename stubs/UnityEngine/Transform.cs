// Stand-in for the Unity engine: Transform (parent, children, local and world position, rotation,
// scale) and RectTransform (size, anchors, pivot and the rect derived from them). See README.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform m_parent;
        List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal Transform()
        {
        }

        internal virtual void copyTo(Transform other)
        {
            other.localPosition = localPosition;
            other.localRotation = localRotation;
            other.localScale = localScale;
        }

        /// <summary>
        /// Moves this transform's parent and children to its replacement (a RectTransform).
        /// </summary>
        internal void takeOver(Transform old)
        {
            attach(old.gameObject);
            m_children = old.m_children;
            m_children.ForEach(c => c.m_parent = this);
            m_parent = old.m_parent;
            if (m_parent != null)
            {
                m_parent.m_children[m_parent.m_children.IndexOf(old)] = this;
            }
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = p;
            if (p != null)
            {
                p.m_children.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(div(scale.x, ps.x), div(scale.y, ps.y), div(scale.z, ps.z));
            }
        }

        static float div(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }

        internal void detachFromParent()
        {
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
                m_parent = null;
            }
        }

        /// <summary>
        /// Multiplies scales axis by axis up the parent chain and ignores rotation, while Unity's
        /// lossyScale also reflects skew from rotated, non-uniformly scaled parents, so the two
        /// differ in that case.
        /// </summary>
        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(div(local.x, s.x), div(local.y, s.y), div(local.z, s.z));
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        /// <summary>
        /// With no parent this returns 0, unlike Unity, which gives the transform's index among the
        /// scene's root objects.
        /// </summary>
        public int GetSiblingIndex()
        {
            return m_parent == null ? 0 : m_parent.m_children.IndexOf(this);
        }

        /// <summary>
        /// With no parent this does nothing, unlike Unity, which moves the transform among the
        /// scene's root objects.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
                m_parent.m_children.Insert(index, this);
            }
        }

        /// <summary>
        /// Only direct children whose name matches exactly are found, unlike Unity, where the name
        /// may be a slash-separated path into deeper descendants.
        /// </summary>
        public Transform Find(string childName)
        {
            foreach (Transform child in m_children)
            {
                if (child.name == childName)
                {
                    return child;
                }
            }
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(m_children).GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public enum Axis
        {
            Horizontal,
            Vertical,
        }

        internal override void copyTo(Transform other)
        {
            base.copyTo(other);
            if (other is RectTransform r)
            {
                r.sizeDelta = sizeDelta;
                r.anchorMin = anchorMin;
                r.anchorMax = anchorMax;
                r.pivot = pivot;
            }
        }

        Rect parentRect
        {
            get { return parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0); }
        }

        /// <summary>
        /// The size is the parent's size times the anchors' spread, plus sizeDelta; the pivot sits at
        /// the local origin.
        /// </summary>
        public Rect rect
        {
            get
            {
                Rect p = parentRect;
                float w = p.width * (anchorMax.x - anchorMin.x) + sizeDelta.x;
                float h = p.height * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }

        Vector2 anchorReference
        {
            get
            {
                Rect p = parentRect;
                float rx = anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x;
                float ry = anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y;
                return new Vector2(p.x + p.width * rx, p.y + p.height * ry);
            }
        }

        /// <summary>
        /// The pivot's offset from the anchor reference point, in the parent's space.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 a = anchorReference;
                return new Vector2(localPosition.x - a.x, localPosition.y - a.y);
            }
            set
            {
                Vector2 a = anchorReference;
                localPosition = new Vector3(value.x + a.x, value.y + a.y, localPosition.z);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Rect p = parentRect;
            Vector2 d = sizeDelta;
            if (axis == Axis.Horizontal)
            {
                d.x = size - p.width * (anchorMax.x - anchorMin.x);
            }
            else
            {
                d.y = size - p.height * (anchorMax.y - anchorMin.y);
            }
            sizeDelta = d;
        }
    }
}
