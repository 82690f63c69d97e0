// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform, Time, Input, Debug): the object tree, activation and transforms; the lifecycle runs in UnityStub.Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityStub;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool da = Dead(a), db = Dead(b);
            return da || db ? da && db : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return o == null ? Dead(this) : (o is Object && this == (Object)o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (g) g.keep = true;
        }
        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in Engine.ActiveComponents()) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, true, position, rotation);
        }
        internal Object CloneShallow() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool keep, dying;
        bool _activeSelf = true;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tr = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            tr.go = this;
            comps.Add(tr);
            Engine.AddRoot(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && _activeSelf && (tr.parentT == null || tr.parentT.go.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value || destroyed) return;
            _activeSelf = value;
            Engine.SyncTree(this);
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(tr is RectTransform)) ToRectTransform();
                return tr;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            Engine.Sync(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // Adding a RectTransform replaces the Transform, keeping place, parent and children.
        void ToRectTransform()
        {
            RectTransform n = new RectTransform();
            n.go = this;
            n.parentT = tr.parentT;
            n.children = tr.children;
            n.lp = tr.lp; n.lr = tr.lr; n.ls = tr.ls;
            foreach (Transform c in n.children) c.parentT = n;
            if (n.parentT != null) n.parentT.children[n.parentT.children.IndexOf(tr)] = n;
            comps[comps.IndexOf(tr)] = n;
            tr.destroyed = true;
            tr = n;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in comps) if (!c.destroyed && c is T) list.Add((T)(object)c);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            object c = GetComponent(typeof(T));
            if (c != null) return (T)c;
            foreach (Transform t in tr.children)
            {
                T found = t.go.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in comps.ToArray())
                if (!c.destroyed && Engine.Invoke(c, methodName)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Over active objects: "name" anywhere, "a/b" a chain of names ending anywhere, "/a/b" from a root.
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (Transform t in Engine.ActiveTransforms())
            {
                Transform cur = t;
                int i = parts.Length - 1;
                while (i >= 0 && cur != null && cur.go.name == parts[i]) { cur = cur.parentT; i--; }
                if (i < 0 && (!rooted || cur == null)) return t.go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, onEnabled, started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.tr; } }
        public override string name
        {
            get { return go == null ? base.name : go.name; }
            set { if (go == null) base.name = value; else go.name = value; }
        }
        internal virtual bool IsOn { get { return true; } }
        // Called on the copy after Instantiate has cloned it and remapped its references.
        internal virtual void AfterClone() { }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set { if (_enabled == value) return; _enabled = value; Engine.Sync(this); }
        }
        public bool isActiveAndEnabled { get { return onEnabled; } }
        internal override bool IsOn { get { return _enabled; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 lp = Vector3.zero, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, null) || p.destroyed) p = null;
            if (p == parentT) return;
            for (Transform a = p; a != null; a = a.parentT)
                if (a == this) throw new InvalidOperationException("Cannot parent a transform under its own child");
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            if (parentT != null) parentT.children.Remove(this); else Engine.RemoveRoot(go);
            parentT = p;
            if (p != null) p.children.Add(this); else Engine.AddRoot(go);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            Engine.SyncTree(go);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index)
        {
            // A bad index throws InvalidOperationException here, while Unity throws UnityException
            // with the same message, so a catch written for one does not catch the other.
            if (index < 0 || index >= children.Count) throw new InvalidOperationException("Transform child out of bounds");
            return children[index];
        }
        // Relative path; inactive children are found too.
        public Transform Find(string name)
        {
            Transform cur = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in cur.children) if (c.go.name == part) { next = c; break; }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }
        public Transform FindChild(string name) { return Find(name); }
        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 position
        {
            get { return parentT == null ? lp : parentT.TransformPoint(lp); }
            set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? lr : parentT.rotation * lr; }
            set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Rotate(Vector3 eulers) { lr = lr * Quaternion.Euler(eulers); }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return parentT == null ? v : parentT.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentT == null ? p : parentT.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(lr) * (q - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Rect rect
        {
            // The size is sizeDelta alone, as if the anchors met at one point. In Unity, rect also
            // adds the span between the anchors in the parent, so stretched elements read smaller
            // here. Example: sizeDelta (100, 50) with pivot (0.5, 0.5) gives x -50, y -25, width
            // 100, height 50.
            get { Vector2 s = sizeDelta; return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool held, up;

        /// <summary>
        /// An axis that was never set reads 0 here, whereas Unity throws ArgumentException for an
        /// axis name that is not set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
        /// <summary>
        /// Only button 0 is tracked, here and in GetMouseButtonUp, so any other button always reads
        /// false. Unity reports each mouse button.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        // Host side.
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void SetMouseButton(bool down) { held = down; }
        public static void MouseUp() { up = true; held = false; }
        internal static void EndFrame() { up = false; }
        internal static void Reset() { axes.Clear(); held = up = false; }
    }

    public static class Debug
    {
        /// <summary>
        /// Logging is off unless the UNITY_LOG environment variable is exactly "1", and then it
        /// goes to standard error. Unity logs whatever the environment holds.
        /// </summary>
        static bool On { get { return Environment.GetEnvironmentVariable("UNITY_LOG") == "1"; } }
        public static void Log(object message) { if (On) Console.Error.WriteLine(message); }
        public static void LogError(object message) { if (On) Console.Error.WriteLine("Error: " + message); }
    }
}
