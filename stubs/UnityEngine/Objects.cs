// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Transform, Behaviour, MonoBehaviour, Coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        private string m_name;
        internal bool m_destroyed;

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => m_name;
        internal virtual void SetName(string value) { m_name = value; }

        internal virtual bool IsAlive => !m_destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.IsAlive;

        /// <summary>
        /// Unity's Object.ToString adds the type in parentheses after the name, but this stub
        /// returns the bare name.
        /// </summary>
        public override string ToString() => name;

        /// Resets engine bookkeeping on a MemberwiseClone copy.
        internal virtual void OnCloned() { m_destroyed = false; }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject root = original as GameObject ?? (original as Component)?.gameObject;
            if (root == null)
            {
                var copy = (Object)original.MemberwiseClone();
                copy.OnCloned();
                return (T)copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clonedComponents = new List<Component>();
            // The root copy keeps the original's name, whereas Unity appends "(Clone)" to it. The
            // cloned behaviours also get no Awake or OnEnable call here, unlike in Unity.
            GameObject rootCopy = CloneHierarchy(root, parent, map, clonedComponents);
            foreach (Component c in clonedComponents) Remap(c, map);
            if (original is GameObject) return (T)(Object)rootCopy;
            return (T)map[original];
        }

        private static GameObject CloneHierarchy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> cloned)
        {
            var copy = new GameObject(src.name);
            copy.tag = src.tag;
            copy.m_activeSelf = src.m_activeSelf;
            map[src] = copy;
            map[src.transform] = copy.transform;
            Transform t = copy.transform, st = src.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            t.SetParent(parent, false);
            foreach (Component c in src.m_components)
            {
                if (c is Transform || !c) continue;
                var cc = (Component)c.MemberwiseClone();
                cc.OnCloned();
                cc.m_gameObject = copy;
                copy.m_components.Add(cc);
                map[c] = cc;
                cloned.Add(cc);
            }
            foreach (Transform child in st.m_children.ToArray())
                if (child.gameObject) CloneHierarchy(child.gameObject, t, map, cloned);
            return copy;
        }

        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type type = c.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o)
                    {
                        if (map.TryGetValue(o, out Object counterpart)) f.SetValue(c, counterpart);
                    }
                    else if (value is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()) && arr.Rank == 1)
                    {
                        bool any = false;
                        foreach (object e in arr)
                            if (e is Object eo && map.ContainsKey(eo)) { any = true; break; }
                        if (!any) continue;
                        var copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object eo && map.TryGetValue(eo, out Object cp)) copy.SetValue(cp, i);
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (ReferenceEquals(obj, null)) return;
            Player.ScheduleDestroy(obj, t);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var result = new List<T>();
            foreach (GameObject go in Scene.Snapshot())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) result.Add(g);
                foreach (Component c in go.m_components)
                    if (c is T tc && c) result.Add(tc);
            }
            return result.ToArray();
        }

        internal static void Invoke(MethodInfo m, object target, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static object InvokeResult(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// Instance methods named `name` (public or private), most derived type first.
        internal static IEnumerable<MethodInfo> MethodsNamed(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition) yield return m;
        }
    }

    /// The scene: every live GameObject in creation order.
    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static GameObject[] Snapshot() => objects.ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        private readonly Transform m_transform;

        public string tag { get; set; } = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            Scene.objects.Add(this);
        }

        public Transform transform => m_transform;

        public bool activeSelf => m_activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (GameObject g = this; g != null; g = g.m_transform.m_parent?.m_gameObject)
                    if (!g.m_activeSelf || g.m_destroyed) return false;
                return true;
            }
        }

        /// <summary>
        /// Here only the flag changes and coroutines stop. Unity also sends OnDisable or OnEnable
        /// to the object's behaviours, which this stub never does.
        /// </summary>
        public void SetActive(bool value)
        {
            m_activeSelf = value;
            if (!value) StopCoroutinesIn(this);
        }

        private static void StopCoroutinesIn(GameObject g)
        {
            foreach (Component c in g.m_components)
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            foreach (Transform child in g.m_transform.m_children)
                if (child.m_gameObject != null) StopCoroutinesIn(child.m_gameObject);
        }

        /// <summary>
        /// Unity calls Awake, and OnEnable for an active object, on the new component at once. This
        /// stub calls neither, and its frame loop never sends Awake either.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.m_gameObject = this;
            if (c is Behaviour b) b.enabled = true;
            m_components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T t && c) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_components)
                if (c is T t && c) list.Add(t);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            CollectInChildren(this, list, includeInactive, true);
            return list.ToArray();
        }

        // As in Unity, the object called on is always searched; its descendants only while active,
        // unless inactive ones are asked for.
        private static void CollectInChildren<T>(GameObject g, List<T> list, bool includeInactive, bool self = false)
        {
            if (self || includeInactive || g.activeInHierarchy)
                foreach (Component c in g.m_components)
                    if (c is T t && c) list.Add(t);
            foreach (Transform child in g.m_transform.m_children)
                if (child.m_gameObject != null) CollectInChildren(child.m_gameObject, list, includeInactive);
        }

        /// <summary>
        /// This stub also searches inactive objects and inactive ancestors, whereas Unity's
        /// parameterless GetComponentInParent skips components on inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                T found = t.m_gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName) => SendMessageCore(methodName, null);
        public void SendMessage(string methodName, object value) => SendMessageCore(methodName, value);

        private void SendMessageCore(string methodName, object value)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in m_components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || !c) continue;
                    MethodInfo chosen = null;
                    foreach (MethodInfo m in MethodsNamed(mb.GetType(), methodName))
                    {
                        int n = m.GetParameters().Length;
                        if (n == 0 || n == 1) { chosen = m; break; }
                    }
                    if (chosen == null) continue;
                    received = true;
                    Invoke(chosen, mb, chosen.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
            // Unity reports a missing receiver as an error in its log by default. This stub only
            // prints the line to standard output and carries on.
            if (!received) Console.Out.WriteLine("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// This stub tries only an exact name match, whereas Unity's GameObject.Find also accepts a
        /// path with '/' separators.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Scene.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// Removes this object and its descendants from the scene.
        internal void DestroyNow()
        {
            if (m_destroyed) return;
            foreach (Transform child in m_transform.m_children.ToArray())
                child.m_gameObject?.DestroyNow();
            foreach (Component c in m_components)
            {
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                c.m_destroyed = true;
            }
            m_destroyed = true;
            m_transform.m_parent?.m_children.Remove(m_transform);
            Scene.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject?.transform;
        public string tag => m_gameObject?.tag;

        internal override string GetName() => m_gameObject != null ? m_gameObject.name : base.GetName();
        internal override void SetName(string value)
        {
            if (m_gameObject != null) m_gameObject.name = value; else base.SetName(value);
        }

        internal override bool IsAlive => !m_destroyed && (m_gameObject == null || !m_gameObject.m_destroyed);

        public T GetComponent<T>() => m_gameObject != null ? m_gameObject.GetComponent<T>() : default;
        public T GetComponentInParent<T>() => m_gameObject != null ? m_gameObject.GetComponentInParent<T>() : default;
        public T[] GetComponentsInChildren<T>() => m_gameObject != null ? m_gameObject.GetComponentsInChildren<T>() : new T[0];
        public bool CompareTag(string tag) => m_gameObject != null && m_gameObject.tag == tag;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this only stores the flag, whereas Unity sends OnEnable or OnDisable when the
        /// value changes.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal string m_name;
        internal IEnumerator m_routine;
        internal bool m_stopped, m_done;
        // Wait state after a yield.
        internal int m_yieldFrame;
        internal double m_resumeTime;   // WaitForSeconds
        internal Func<bool> m_waitWhile;
        internal Coroutine() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;

        internal override void OnCloned()
        {
            base.OnCloned();
            m_started = false;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutineCore(methodName, null, false);
        public Coroutine StartCoroutine(string methodName, object value) => StartCoroutineCore(methodName, value, true);

        private Coroutine StartCoroutineCore(string methodName, object value, bool hasValue)
        {
            if (m_gameObject == null || !m_gameObject.activeInHierarchy || !this)
            {
                Console.Out.WriteLine("Coroutine '" + methodName + "' couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            MethodInfo chosen = null;
            foreach (MethodInfo m in MethodsNamed(GetType(), methodName))
            {
                if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
                int n = m.GetParameters().Length;
                if (n == 0 || n == 1)
                {
                    // Prefer the overload that matches whether a value was given.
                    if (chosen == null || (n == 1) == hasValue) chosen = m;
                    if ((n == 1) == hasValue) break;
                }
            }
            if (chosen == null)
            {
                Console.Out.WriteLine("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)InvokeResult(chosen, this, chosen.GetParameters().Length == 0 ? null : new[] { value });
            if (routine == null) return null;
            var co = new Coroutine { m_owner = this, m_name = methodName, m_routine = routine };
            Player.coroutines.Add(co);
            Player.Step(co);
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Player.coroutines)
                if (c.m_owner == this && c.m_name == methodName) c.m_stopped = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Player.coroutines)
                if (c.m_owner == this) c.m_stopped = true;
        }
    }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal Transform() { }

        public Vector3 position
        {
            get => m_parent == null ? localPosition : m_parent.TransformPoint(localPosition);
            set => localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_parent == null ? localRotation : m_parent.rotation * localRotation;
            set => localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }

        public Vector3 lossyScale => m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale);

        public Transform parent
        {
            get => m_parent;
            set => SetParent(value, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == this) return;
            for (Transform p = parent; p != null; p = p.m_parent)
                if (p == this) return; // would make a cycle
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            m_parent?.m_children.Remove(this);
            m_parent = parent;
            parent?.m_children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale = parent == null ? scale : SafeDivide(scale, parent.lossyScale);
            }
        }

        public int childCount => m_children.Count;

        public Transform GetChild(int index) => m_children[index];

        public Vector3 TransformPoint(Vector3 p)
        {
            for (Transform t = this; t != null; t = t.m_parent)
                p = t.localPosition + t.localRotation * Vector3.Scale(t.localScale, p);
            return p;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_parent != null) p = m_parent.InverseTransformPoint(p);
            return SafeDivide(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
        }

        private static float SafeDivide(float a, float b)
        {
            if (b == 0f) return 0f;
            float r = a / b;
            return float.IsNaN(r) || float.IsInfinity(r) ? 0f : r;
        }

        private static Vector3 SafeDivide(Vector3 a, Vector3 b) =>
            new Vector3(SafeDivide(a.x, b.x), SafeDivide(a.y, b.y), SafeDivide(a.z, b.z));
    }
}
