// Stand-in for Unity's Component, Behaviour, Transform and RectTransform (not the real engine).
// Positions have no rotation: world position = parent's position + local position scaled by the
// parents' scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject => go;

        public Transform transform => go.transform;

        public override string name
        {
            get => go.name;
            set => go.name = value;
        }

        public T GetComponent<T>() => go.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        /// <summary>
        /// Turning it off runs OnDisable, on runs OnEnable (on an active object). Coroutines go on.
        /// </summary>
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (this is MonoBehaviour b)
                {
                    b.RefreshState();
                }
            }
        }

        public bool isActiveAndEnabled => m_Enabled && go.activeInHierarchy;
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 localEulerAngles { get; set; }

        public Vector3 lossyScale => (object)parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        public Vector3 position
        {
            get => (object)parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition);
            set => localPosition = (object)parentT == null ? value : Divide(value - parentT.position, parentT.lossyScale);
        }

        public Vector3 eulerAngles
        {
            get => (object)parentT == null ? localEulerAngles : parentT.eulerAngles + localEulerAngles;
            set => localEulerAngles = (object)parentT == null ? value : value - parentT.eulerAngles;
        }

        public Transform parent
        {
            get => parentT;
            set => SetParent(value, true);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// A direct child by name, or a path "a/b" down through children; inactive ones too.
        /// </summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if ((object)t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>
        /// worldPositionStays keeps the world position and scale; otherwise the local values stay.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Vector3 scale = lossyScale;
            Vector3 euler = eulerAngles;
            if ((object)parentT != null)
            {
                parentT.children.Remove(this);
            }
            parentT = p;
            if ((object)p != null)
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                localScale = (object)p == null ? scale : Divide(scale, p.lossyScale);
                eulerAngles = euler;
            }
            PlayerLoop.Refresh(gameObject);
        }

        /// <summary>
        /// Moves by the translation (no rotation here, so local axes are the world axes).
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        /// <summary>
        /// Component-wise division; a zero scale gives 0 (no inverse exists).
        /// </summary>
        private static Vector3 Divide(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
    }

    /// <summary>
    /// Layout values are kept as plain values (no layout is computed); anchoredPosition3D's z is the
    /// local z.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 offsetMin { get; set; }

        public Vector2 offsetMax { get; set; }

        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition { get; set; }

        public Vector3 anchoredPosition3D
        {
            get => new Vector3(anchoredPosition.x, anchoredPosition.y, localPosition.z);
            set
            {
                anchoredPosition = new Vector2(value.x, value.y);
                localPosition = new Vector3(localPosition.x, localPosition.y, value.z);
            }
        }
    }
}
