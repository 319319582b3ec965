// Stand-in for the Unity engine (not Unity's code): objects, components, transforms and the
// attributes that the game's scripts use. The frame loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.ScheduleDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of target's hierarchy, so calling it on a child keeps the whole
            // hierarchy across scene loads. Unity applies DontDestroyOnLoad only to root objects,
            // or to components on them, and warns otherwise.
            if (go != null) go.transform.root.gameObject.keptAcrossScenes = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null, null, null, true); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Host.Clone(original, parent, null, null, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Host.Clone(original, parent, null, null, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Host.Clone(original, null, position, rotation, true); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Host.Clone(original, parent, position, rotation, true); }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfValue = true;
        [NonSerialized] internal bool keptAcrossScenes;
        [NonSerialized] internal bool isPrefab;
        [NonSerialized] internal bool awoken;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Host.Register(this);
            foreach (Type t in types) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            AddComponent(rect ? typeof(RectTransform) : typeof(Transform));
            Host.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.activeSelfValue) return false;
                return !isPrefabRoot();
            }
        }
        bool isPrefabRoot() { return transform.root.gameObject.isPrefab; }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool before = activeInHierarchy;
            activeSelfValue = value;
            // Only a change from inactive to active does anything here, and then it only awakens
            // the object. Unlike Unity, neither OnEnable nor OnDisable is ever called on its
            // scripts.
            if (!before && activeInHierarchy) Host.Awaken(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) && components.Count > 0) return transform;
            if (type == typeof(RectTransform) && components.Count > 0 && components[0] is RectTransform) return transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            if (type == typeof(RectTransform) && components.Count > 0)
            {
                Transform old = transform;
                components[0] = c;
                ((Transform)c).AdoptFrom(old);
            }
            else components.Add(c);
            if (awoken && activeInHierarchy) Host.AwakeComponent(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(c => !((Component)(object)c).destroyed); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject g in transform.SelfAndDescendants())
            {
                if (!includeInactive && !g.activeInHierarchy && g != this) continue;
                T c = g.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = Host.FindMethod(c.GetType(), methodName);
                if (m == null) continue;
                // A method that no script on the object has is skipped silently, while Unity's
                // default SendMessage logs an error when nothing receives the message.
                Host.Call(c, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
            }
        }

        /// <summary>Finds an active object by name, or by a path "Parent/Child".</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject g in Host.AllObjects())
            {
                if (g.name != path[path.Length - 1] || !g.activeInHierarchy) continue;
                Transform t = g.transform;
                bool ok = true;
                for (int i = path.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == path[i];
                }
                if (ok && (!name.StartsWith("/") || t.parent == null)) return g;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        internal virtual void OnAwake() { }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type t) { return go.GetComponent(t); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public bool CompareTag(string t) { return go.tag == t; }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [NonSerialized] bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            // Changing enabled only calls the OnEnabledChanged hook. Unity would also call
            // OnEnable or OnDisable on a MonoBehaviour, which this stub never does.
            set { if (enabledValue != value) { enabledValue = value; OnEnabledChanged(); } }
        }
        internal virtual void OnEnabledChanged() { }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;
        [NonSerialized] internal bool awakeCalled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName);
            IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            return Host.StartCoroutine(this, e, methodName);
        }
        public void StopCoroutine(string methodName) { Host.StopCoroutines(this, c => c.methodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, c => c.Holds(routine)); }
        public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(this, c => c == routine); }
        public void StopAllCoroutines() { Host.StopCoroutines(this, c => true); }
        public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, time); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentValue;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void AdoptFrom(Transform old)
        {
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
            parentValue = old.parentValue;
            if (parentValue != null) parentValue.children[parentValue.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (Transform c in children) c.parentValue = this;
        }

        public Transform parent { get { return parentValue; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public int GetSiblingIndex() { return parentValue == null ? 0 : parentValue.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (parentValue == null) return;
            List<Transform> list = parentValue.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return gameObject;
            foreach (Transform c in children.ToList())
                foreach (GameObject g in c.SelfAndDescendants()) yield return g;
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }
        public Vector3 lossyScale
        {
            get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }
        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 d = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal string methodName;
        internal object waitingOn;
        internal float resumeAt;
        internal bool done;
        internal bool Holds(IEnumerator e) { return stack.Contains(e); }
    }
}
