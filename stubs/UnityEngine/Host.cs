// Stand-in for the Unity engine: the player loop (Host) and SceneManager.
// Host is not Unity API: it is what the Unity player does for the scripts, driven by the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>The player loop: what the Unity player does for the scripts.</summary>
    public static class Host
    {
        /// <summary>Raised once a frame after LateUpdate; DOTween ticks on it.</summary>
        public static event Action Frame;
        /// <summary>Raised by Reset after every object is gone.</summary>
        public static event Action Resetting;

        internal static readonly List<GameObject> objects = new List<GameObject>(); // creation order
        internal static double now;     // game time, exact sums of the decimal step sizes
        internal static int frame;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading, stepping;
        static string pendingLoad;

        /// <summary>BUILD creates the scene's objects.</summary>
        public static void RegisterScene(string NAME, Action BUILD) { scenes[NAME] = BUILD; }

        /// <summary>One frame of DELTA seconds of game time.</summary>
        public static void Step(float DELTA)
        {
            if (stepping) { throw new InvalidOperationException("Host.Step called during a frame"); }
            stepping = true;
            try
            {
                if (pendingLoad != null) { LoadNow(); }
                frame++;
                Time.m_DeltaTime = DELTA;
                now += Exact(DELTA);

                foreach (Behaviour b in Behaviours())
                {
                    if (b.m_OnEnabled && !b.m_Started && !b.m_Destroyed)
                    {
                        b.m_Started = true;
                        Call(b, "Start");
                    }
                }
                foreach (Behaviour b in Behaviours())
                {
                    if (b.m_Started && b.m_OnEnabled && !b.m_Destroyed) { Call(b, "Update"); }
                }
                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (c.m_Done) { continue; }
                    if (c.m_Owner == null || !c.m_Owner.gameObject.activeInHierarchy) { c.Stop(); continue; }
                    if (c.Ready()) { c.Advance(); }
                }
                coroutines.RemoveAll(c => c.m_Done);
                foreach (Behaviour b in Behaviours())
                {
                    if (b.m_Started && b.m_OnEnabled && !b.m_Destroyed) { Call(b, "LateUpdate"); }
                }
                if (Frame != null)
                {
                    foreach (Action a in Frame.GetInvocationList())
                    {
                        try { a(); } catch (Exception e) { Debug.LogException(e); }
                    }
                }
                if (pendingLoad != null) { LoadNow(); }
            }
            finally { stepping = false; }
        }

        /// <summary>A tap on GO: its Button's onClick when interactable, else OnMouseDown on its scripts.</summary>
        public static void Click(GameObject GO)
        {
            if (GO == null || !GO.activeInHierarchy) { return; }
            Button button = GO.GetComponent<Button>();
            try
            {
                // A GameObject without a Button gets OnMouseDown on its MonoBehaviours with no
                // Collider or pointer test, unlike Unity, which sends it only for a Collider under
                // the pointer.
                if (button != null)
                {
                    if (button.isActiveAndEnabled && button.interactable) { button.onClick.Invoke(); }
                }
                else { Send(GO, "OnMouseDown"); }
            }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Destroys every object (DontDestroyOnLoad ones too), clears pending loads and
        /// coroutines, and sets Time back to 0.</summary>
        public static void Reset()
        {
            pendingLoad = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.m_Destroyed && ReferenceEquals(go.transform.m_Parent, null)) { DestroyObject(go); }
            }
            objects.Clear();
            coroutines.Clear();
            now = 0;
            frame = 0;
            Time.m_DeltaTime = 0;
            Screen.ResetResolution();
            PlayerPrefs.Unload();
            Microphone.End(null);
            Resetting?.Invoke();
        }

        internal static void RequestLoad(string name)
        {
            pendingLoad = name;
        }

        static void LoadNow()
        {
            string name = pendingLoad;
            pendingLoad = null;
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.m_Destroyed && !go.m_DontDestroyOnLoad && ReferenceEquals(go.transform.m_Parent, null)) { DestroyObject(go); }
            }
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToArray()) { Sync(go); }
        }

        internal static double Exact(float f)
        {
            return float.IsFinite(f) && Math.Abs(f) < 1e15f ? (double)(decimal)f : f;
        }

        // ---- lifecycle ----

        static IEnumerable<Behaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is Behaviour b && !go.m_Destroyed && go.activeInHierarchy) { yield return b; }
                }
            }
        }

        /// <summary>After an activation change of GO: brings GO and its children up to date.</summary>
        internal static void Refresh(GameObject GO)
        {
            foreach (GameObject go in Subtree(GO)) { Sync(go); }
        }

        /// <summary>Runs the Awake/OnEnable/OnDisable that the object's state calls for.</summary>
        internal static void Sync(GameObject go)
        {
            if (loading || go.m_Destroyed || go.m_Destroying) { return; }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is Behaviour b) || b.m_Destroyed) { continue; }
                if (go.activeInHierarchy)
                {
                    if (!b.m_Awoken)
                    {
                        b.m_Awoken = true;
                        Call(b, "Awake");
                    }
                    if (!b.m_Destroyed && b.enabled && !b.m_OnEnabled && go.activeInHierarchy)
                    {
                        b.m_OnEnabled = true;
                        Call(b, "OnEnable");
                    }
                }
                if (!b.m_Destroyed && b.m_OnEnabled && (!b.enabled || !go.activeInHierarchy))
                {
                    b.m_OnEnabled = false;
                    Call(b, "OnDisable");
                }
            }
            if (!go.activeInHierarchy)
            {
                foreach (Coroutine c in coroutines)
                {
                    if (ReferenceEquals(c.m_Owner.m_GameObject, go)) { c.Stop(); }
                }
            }
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject>();
            void Add(Transform t)
            {
                list.Add(t.gameObject);
                foreach (Transform c in t.m_Children.ToArray()) { Add(c); }
            }
            Add(root.transform);
            return list;
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) { return m; }
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) { break; }
            }
            methods[(type, name)] = m;
            return m;
        }

        /// <summary>Calls a message method (public or private) as Unity does; exceptions are logged.</summary>
        static bool Call(Behaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) { return false; }
            try
            {
                object r = m.Invoke(b, null);
                if (r is IEnumerator e && b is MonoBehaviour mb) { mb.StartCoroutine(e); }
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }

        /// <summary>Calls the named method on every MonoBehaviour of GO; false when none has it.</summary>
        internal static bool Send(GameObject GO, string name)
        {
            bool any = false;
            foreach (Component c in GO.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed) { any |= Call(mb, name); }
            }
            return any;
        }

        internal static void DestroyObject(GameObject GO)
        {
            if (GO.m_Destroyed || GO.m_Destroying) { return; }
            List<GameObject> list = Subtree(GO);
            foreach (GameObject go in list) { go.m_Destroying = true; }
            foreach (GameObject go in list)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is Behaviour b && b.m_OnEnabled) { b.m_OnEnabled = false; Call(b, "OnDisable"); }
                }
            }
            foreach (GameObject go in list)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is Behaviour b && b.m_Awoken) { Call(b, "OnDestroy"); }
                }
            }
            foreach (GameObject go in list)
            {
                foreach (Component c in go.m_Components) { c.m_Destroyed = true; }
                go.m_Destroyed = true;
            }
            Transform p = GO.transform.m_Parent;
            if (!ReferenceEquals(p, null)) { p.m_Children.Remove(GO.transform); }
            objects.RemoveAll(go => go.m_Destroyed);
            foreach (Coroutine c in coroutines)
            {
                if (c.m_Owner.m_Destroyed) { c.Stop(); }
            }
        }

        internal static void DestroyComponent(Component C)
        {
            if (C is Behaviour b)
            {
                if (b.m_OnEnabled) { b.m_OnEnabled = false; Call(b, "OnDisable"); }
                if (b.m_Awoken) { Call(b, "OnDestroy"); }
            }
            C.m_Destroyed = true;
            C.gameObject.m_Components.Remove(C);
            foreach (Coroutine c in coroutines)
            {
                if (ReferenceEquals(c.m_Owner, C)) { c.Stop(); }
            }
        }

        // ---- Instantiate ----

        /// <summary>Copies a GameObject with its children and components; references into the copied
        /// hierarchy are pointed at the copies. Listeners added at run time are not copied (as in Unity).</summary>
        internal static Object Clone(Object original, Transform parent, bool hasParent)
        {
            if (original == null) { throw new ArgumentException("The Object you want to instantiate is null."); }
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copies = new List<Component>();
            GameObject CloneGO(GameObject src)
            {
                var dst = new GameObject(src.name, false);
                dst.m_ActiveSelf = src.m_ActiveSelf;
                map[src] = dst;
                foreach (Component c in src.m_Components)
                {
                    var cc = (Component)c.ShallowCopy();
                    cc.m_GameObject = dst;
                    cc.OnCloned();
                    map[c] = cc;
                    if (cc is Transform t)
                    {
                        t.m_Parent = null;
                        t.m_Children = new List<Transform>();
                        dst.SetTransform(t);
                    }
                    else
                    {
                        dst.m_Components.Add(cc);
                        copies.Add(cc);
                    }
                }
                foreach (Transform child in src.transform.m_Children)
                {
                    Transform ct = CloneGO(child.gameObject).transform;
                    ct.m_Parent = dst.transform;
                    dst.transform.m_Children.Add(ct);
                }
                return dst;
            }
            bool wasLoading = loading;
            loading = true;
            GameObject root;
            try
            {
                root = CloneGO(srcRoot);
                foreach (Component c in copies) { RemapFields(c, map); }
                root.name = srcRoot.name + "(Clone)";
                Transform rt = root.transform, st = srcRoot.transform;
                if (hasParent && parent != null)
                {
                    rt.m_Parent = parent;
                    parent.m_Children.Add(rt);
                }
                else
                {
                    rt.localPosition = st.position;
                    rt.localEulerAngles = st.eulerAngles;
                    rt.localScale = st.lossyScale;
                }
            }
            finally { loading = wasLoading; }
            Refresh(root);
            return map[original];
        }

        static void RemapFields(object target, Dictionary<Object, Object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                // Every instance field, public or private, of every class up the hierarchy is
                // remapped, unlike Unity's Instantiate, which works on serialized fields only.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(target);
                    object n = Remap(v, map);
                    if (!ReferenceEquals(v, n)) { f.SetValue(target, n); }
                }
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null:
                    return null;
                case Object o:
                    Object mapped;
                    return map.TryGetValue(o, out mapped) ? mapped : o;
                case UnityEventBase e:
                    return Activator.CreateInstance(e.GetType(), true);
                case Array a:
                    var arr = (Array)a.Clone();
                    if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                    {
                        for (int i = 0; i < arr.Length; i++) { arr.SetValue(Remap(arr.GetValue(i), map), i); }
                    }
                    return arr;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object item in l) { list.Add(Remap(item, map)); }
                    return list;
                default:
                    return v;
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // There is no check for an inactive GameObject here, unlike Unity, which logs an error
            // and starts nothing in that case. In this stub the routine still runs up to its first
            // yield, and the next Host.Step stops it.
            if (routine == null) { throw new NullReferenceException("routine is null"); }
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            c.Advance();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines)
            {
                if (ReferenceEquals(c.m_Owner, owner) && ReferenceEquals(c.m_Routine, routine)) { c.Stop(); }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the current frame, or at the start of the next
        /// Host.Step when called between frames.</summary>
        public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName); }
    }
}
