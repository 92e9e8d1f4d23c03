// Stand-in for the Unity engine: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
// The player loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        string m_Name = string.Empty;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x.m_Destroyed;
            bool yNull = ReferenceEquals(y, null) || y.m_Destroyed;
            if (xNull || yNull) { return xNull && yNull; }
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return exists != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && m_Destroyed); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        /// <summary>Takes effect at once here (Unity waits for the end of the frame).</summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) { return; }
            if (obj is GameObject go) { Host.DestroyObject(go); }
            else if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); }
            else if (obj is Component c) { Host.DestroyComponent(c); }
            else { obj.m_Destroyed = true; }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) { return; }
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_DontDestroyOnLoad = true;
        }

        /// <summary>The first component of the type on an active object.</summary>
        public static Object FindObjectOfType(Type type)
        {
            // Objects are searched in creation order, so the first match created wins. Unity
            // promises no order for this search.
            foreach (GameObject go in Host.objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy) { continue; }
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) { return c; }
                }
            }
            return null;
        }
        /// <summary>Every component of the type on active objects, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Host.objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy) { continue; }
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Destroyed && c is T t) { found.Add(t); }
                }
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Host.Clone(original, parent, true); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroyOnLoad;
        internal bool m_Destroying;
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) { AddComponent(t); }
        }
        internal GameObject(string name, bool makeTransform)
        {
            this.name = name;
            if (makeTransform)
            {
                m_Transform = new RectTransform();
                m_Transform.m_GameObject = this;
                m_Components.Add(m_Transform);
            }
            Host.objects.Add(this);
        }
        internal void SetTransform(Transform t) { m_Transform = t; m_Components.Insert(0, t); }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_Destroyed) { return false; }
                Transform p = m_Transform.m_Parent;
                return ReferenceEquals(p, null) || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value) { return; }
            m_ActiveSelf = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            // Asking for Transform or a subclass hands back the object's existing transform. Unity
            // adds no second transform either, but it does not return the existing one.
            if (typeof(Transform).IsAssignableFrom(componentType)) { return m_Transform; }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            Host.Sync(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) { return c; }
            }
            return null;
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            foreach (GameObject go in Host.Subtree(this))
            {
                if (!includeInactive && !go.activeInHierarchy) { continue; }
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Destroyed && c is T t) { found.Add(t); }
                }
            }
            return found.ToArray();
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName)
        {
            if (!Host.Send(this, methodName)) { Debug.LogError("SendMessage " + methodName + " has no receiver!"); }
        }

        /// <summary>An active object by name, or by path "A/B/C" (a leading "/" means A is a root).</summary>
        public static GameObject Find(string name)
        {
            bool rootOnly = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Host.objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) { continue; }
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.m_Parent;
                    ok = !ReferenceEquals(t, null) && t.name == parts[i];
                }
                if (ok && rootOnly && !ReferenceEquals(t.m_Parent, null)) { ok = false; }
                if (ok) { return go; }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

        /// <summary>Called on the copy made by Instantiate, after its fields were copied.</summary>
        internal virtual void OnCloned() { }
    }

    /// <summary>2D-style transform: rotation is about z only, world position follows the parents.</summary>
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        Vector3 m_LocalPosition;
        Vector3 m_LocalEuler;
        Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 localEulerAngles { get { return Normalize(m_LocalEuler); } set { m_LocalEuler = value; } }

        public Vector3 position
        {
            get
            {
                if (m_Parent == null) { return m_LocalPosition; }
                Vector3 s = m_Parent.lossyScale;
                Vector3 v = Rotate(new Vector3(m_LocalPosition.x * s.x, m_LocalPosition.y * s.y, m_LocalPosition.z * s.z), m_Parent.eulerAngles.z);
                return m_Parent.position + v;
            }
            set
            {
                if (m_Parent == null) { m_LocalPosition = value; return; }
                Vector3 s = m_Parent.lossyScale;
                Vector3 v = Rotate(value - m_Parent.position, -m_Parent.eulerAngles.z);
                m_LocalPosition = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
            }
        }
        public Vector3 eulerAngles
        {
            // Parent and child angles are summed per axis, x and y as well as z. Unity composes
            // rotations, so these sums agree with it only for turns about z alone.
            get { return Normalize(m_Parent == null ? m_LocalEuler : m_Parent.eulerAngles + m_LocalEuler); }
            set { m_LocalEuler = m_Parent == null ? value : value - m_Parent.eulerAngles; }
        }
        public Vector3 lossyScale
        {
            get
            {
                if (m_Parent == null) { return m_LocalScale; }
                Vector3 p = m_Parent.lossyScale;
                return new Vector3(p.x * m_LocalScale.x, p.y * m_LocalScale.y, p.z * m_LocalScale.z);
            }
        }

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == null) { parent = null; } // a destroyed parent counts as none
            for (Transform p = parent; p != null; p = p.m_Parent)
            {
                if (ReferenceEquals(p, this)) { Debug.LogError("Cannot make " + name + " a child of itself."); return; }
            }
            Vector3 pos = position, euler = eulerAngles, scale = lossyScale;
            if (!ReferenceEquals(m_Parent, null)) { m_Parent.m_Children.Remove(this); }
            m_Parent = parent;
            if (parent != null) { parent.m_Children.Add(this); }
            if (worldPositionStays)
            {
                position = pos;
                eulerAngles = euler;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            gameObject.m_DontDestroyOnLoad &= parent == null;
            Host.Refresh(gameObject);
        }

        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }

        /// <summary>A child by name or path "a/b"; inactive children are found too.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_Children)
                {
                    if (c.name == part) { next = c; break; }
                }
                if (next == null) { return null; }
                t = next;
            }
            return t;
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
        static Vector3 Rotate(Vector3 v, float degZ)
        {
            double r = degZ * Math.PI / 180.0;
            double c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }
        static float Norm(float a) { a %= 360f; if (a < 0) { a += 360f; } return a >= 360f ? 0 : a; }
        static Vector3 Normalize(Vector3 e) { return new Vector3(Norm(e.x), Norm(e.y), Norm(e.z)); }
    }

    /// <summary>Every object's transform is a RectTransform here.</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        internal bool m_Awoken;       // Awake has run
        internal bool m_OnEnabled;    // OnEnable has run and OnDisable not since
        internal bool m_Started;      // Start has run

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) { return; }
                m_Enabled = value;
                if (!m_Destroyed) { Host.Sync(gameObject); }
            }
        }
        public bool isActiveAndEnabled { get { return m_OnEnabled && !m_Destroyed; } }

        internal override void OnCloned() { m_Awoken = m_OnEnabled = m_Started = false; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Host.StartCoroutine(this, routine);
        }
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_Owner == this) { routine.Stop(); }
        }
        public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, routine); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
