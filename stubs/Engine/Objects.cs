// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, written from what the game's scripts call. Messages, the serializer,
// coroutines and the frame loop live in Runtime.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string m_name;
        internal bool m_destroyed;

        public virtual string name { get => m_name; set => m_name = value; }

        internal virtual bool Alive => !m_destroyed;

        /// <summary>A destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || !a.Alive;
            bool bNull = ReferenceEquals(b, null) || !b.Alive;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static void Destroy(Object obj) => Runtime.Destroy(obj);

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Marks the root of the hierarchy, so a call on a child keeps its whole tree. Unity
            // applies DontDestroyOnLoad only to root objects and warns when it is called on a
            // child.
            if (go) go.transform.root.gameObject.m_persistent = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Runtime.Instantiate(original, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Runtime.Instantiate(original, position, rotation);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool m_activeSelf = true;
        internal bool m_template;
        internal bool m_persistent;
        internal readonly List<Component> m_components = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject => this;

        /// <summary>Made in the scene being built, as a prefab template, or live, as the runtime's mode says.</summary>
        public GameObject(string name)
        {
            this.name = name;
            m_template = Runtime.Mode == Runtime.BuildMode.Prefab;
            transform = new Transform();
            transform.gameObject = this;
            m_components.Add(transform);
            Runtime.Register(this);
        }

        public bool activeSelf => m_activeSelf;

        public bool activeInHierarchy =>
            m_activeSelf && !m_template && Alive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            Runtime.Refresh(this);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in m_components)
                if (c is T t) return t;
            return null;
        }

        public T[] GetComponents<T>() where T : class => m_components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            m_components.Add(c);
            Runtime.Serializer.FillEmpty(c);
            Runtime.Refresh(this);
            return c;
        }

        public T GetComponentInChildren<T>() where T : class => transform.GetComponentInChildren<T>();

        /// <summary>
        /// Matches the whole name only. Unity's GameObject.Find also takes a path with '/'
        /// separators, which here matches only an object whose name contains that slash.
        /// </summary>
        public static GameObject Find(string name) => Runtime.FindActive(go => go.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Runtime.FindActive(go => go.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;

        public override string name { get => gameObject is not null ? gameObject.name : base.name; set { if (gameObject is not null) gameObject.name = value; else base.name = value; } }

        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        internal override bool Alive => base.Alive && (gameObject is null || gameObject.Alive);

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        /// <summary>Depth first from this object, on active objects only.</summary>
        public T GetComponentInChildren<T>() where T : class
        {
            if (gameObject.activeInHierarchy)
            {
                T own = gameObject.GetComponent<T>();
                if (own != null) return own;
            }
            foreach (Transform child in transform.m_children.ToArray())
            {
                T found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_live, m_started;

        public Coroutine StartCoroutine(IEnumerator routine) => Runtime.StartCoroutine(this, routine);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal double m_wakeAt;
        internal int m_yieldFrame;
        internal bool m_dead;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        public Transform parent => m_parent;
        public Transform root => m_parent is null ? this : m_parent.root;
        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];

        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }

        public Vector3 lossyScale => m_parent is null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

        public Vector3 position
        {
            get => m_parent is null ? m_localPosition : m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, m_localPosition);
            set
            {
                if (m_parent is null) { m_localPosition = value; return; }
                Vector3 local = Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position);
                Vector3 s = m_parent.lossyScale;
                m_localPosition = new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
            }
        }

        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public Quaternion rotation
        {
            get => m_parent is null ? m_localRotation : m_parent.rotation * m_localRotation;
            set => m_localRotation = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        /// <summary>Keeps the world position, rotation and scale.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            m_parent?.m_children.Remove(this);
            m_parent = newParent;
            newParent?.m_children.Add(this);
            position = pos;
            rotation = rot;
            Vector3 ps = newParent is null ? Vector3.one : newParent.lossyScale;
            m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            Runtime.Refresh(gameObject);
        }

        /// <summary>A direct child by name, or null.</summary>
        public Transform Find(string name)
        {
            // Checks the names of direct children only. Unity's Transform.Find also walks a
            // '/'-separated path down the hierarchy, which this stub never does.
            foreach (Transform child in m_children)
                if (child.name == name) return child;
            return null;
        }

        public void SetAsLastSibling()
        {
            if (m_parent is null) return;
            m_parent.m_children.Remove(this);
            m_parent.m_children.Add(this);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    /// <summary>
    /// These two attributes drop their argument, while Unity's keep it in a public height or header
    /// field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
