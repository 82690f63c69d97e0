// Stand-in for the Unity engine's player loop and scene manager (host API UnityStub.Engine, UnityEngine.SceneManagement, AsyncOperation, Coroutine): the host registers scene builders and steps frames; callbacks and coroutines run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    /// <summary>
    /// Only isDone is modelled here; Unity's AsyncOperation also reports progress and
    /// allowSceneActivation and raises a completed event.
    /// </summary>
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal bool done;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only name is carried in this stub; Unity's Scene also exposes buildIndex, path and load
    /// state.
    /// </summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// In this stub, the queued load runs all at once at the start of the next Step, and isDone
        /// turns true in that same frame, whereas Unity spreads an async load over several frames.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return UnityStub.Engine.QueueLoad(sceneBuildIndex); }
        public static Scene GetActiveScene() { return new Scene { name = UnityStub.Engine.sceneName }; }
    }
}

namespace UnityStub
{
    public static class Engine
    {
        public static float FixedStep = 1f / 30f;
        public static List<Exception> Errors { get; } = new List<Exception>();
        public static List<GameObject> Roots { get { return roots.FindAll(g => g); } }

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly List<KeyValuePair<int, AsyncOperation>> pending = new List<KeyValuePair<int, AsyncOperation>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int deferDepth;
        internal static string sceneName = "";

        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
        }

        // Destroys the roots not kept, builds the scene with activation held back, then wakes it.
        public static void LoadScene(int buildIndex)
        {
            KeyValuePair<string, Action> scene;
            if (!scenes.TryGetValue(buildIndex, out scene))
            {
                Report(new ArgumentException("Scene with build index " + buildIndex + " is not registered"));
                return;
            }
            foreach (GameObject g in roots.ToArray()) if (g && !g.keep) Destroy(g);
            sceneName = scene.Key;
            deferDepth++;
            try { scene.Value(); }
            catch (Exception e) { Report(e); }
            finally { deferDepth--; }
            foreach (GameObject g in roots.ToArray()) SyncTree(g);
        }

        public static void Step() { Step(FixedStep); }
        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            if (pending.Count > 0)
            {
                KeyValuePair<int, AsyncOperation> p = pending[0];
                pending.RemoveAt(0);
                LoadScene(p.Key);
                p.Value.isDone = true;
            }
            // This loop invokes only Start and Update, unlike Unity, which also calls FixedUpdate
            // and LateUpdate.
            foreach (Component c in ActiveComponents())
                if (c.onEnabled && !c.started && !c.destroyed) { c.started = true; Invoke(c, "Start"); }
            foreach (Component c in ActiveComponents())
                if (c.onEnabled && c.started && !c.destroyed) Invoke(c, "Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.frame != Time.frameCount && Ready(co.wait)) Advance(co);
            coroutines.RemoveAll(co => co.done);
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FixedStep - 1e-4);
            for (int i = 0; i < n; i++) Step();
        }

        // Destroys everything (kept objects too) and clears time, input, loads, coroutines and Errors.
        public static void Reset()
        {
            pending.Clear();
            foreach (GameObject g in roots.ToArray()) Destroy(g);
            roots.Clear();
            coroutines.Clear();
            deferDepth = 0;
            Time.deltaTime = Time.time = 0f;
            Time.frameCount = 0;
            Input.Reset();
            sceneName = "";
            Resources.cache.Clear();
            RenderSettings.Reset();
            RenderTexture.active = null;
            WWW.LoadSeconds = 0f;
            UnityEngine.Random.rng = new System.Random(12345);
            Errors.Clear();
        }

        /// <summary>
        /// Exceptions from callbacks and coroutines are collected in Errors and written to standard
        /// error, whereas Unity sends them to its own log and console.
        /// </summary>
        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        internal static AsyncOperation QueueLoad(int buildIndex)
        {
            AsyncOperation op = new AsyncOperation();
            pending.Add(new KeyValuePair<int, AsyncOperation>(buildIndex, op));
            return op;
        }

        internal static void AddRoot(GameObject g) { roots.Add(g); }
        internal static void RemoveRoot(GameObject g) { roots.Remove(g); }

        // Active objects depth-first, roots in creation order.
        internal static List<Transform> ActiveTransforms()
        {
            List<Transform> list = new List<Transform>();
            foreach (GameObject g in roots.ToArray()) Walk(g.tr, list);
            return list;
        }
        internal static List<Component> ActiveComponents()
        {
            List<Component> list = new List<Component>();
            foreach (Transform t in ActiveTransforms())
                foreach (Component c in t.go.comps) if (!c.destroyed) list.Add(c);
            return list;
        }
        static void Walk(Transform t, List<Transform> list)
        {
            if (t.go.destroyed || !t.go.activeSelf) return;
            list.Add(t);
            foreach (Transform c in t.children) Walk(c, list);
        }

        // Runs the exactly-named parameterless method (any visibility, on the type or a base); false if none.
        internal static bool Invoke(Component c, string name)
        {
            MethodInfo m;
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                                    null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            if (m == null) return false;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            catch (Exception e) { Report(e); }
            return true;
        }

        // Brings one component's Awake/OnEnable/OnDisable in line with its object's state.
        internal static void Sync(Component c)
        {
            if (deferDepth > 0 || c.destroyed || c.go == null || c.go.dying) return;
            bool active = c.go.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Invoke(c, "Awake");
                if (c.destroyed) return;
                active = c.go.activeInHierarchy;
            }
            bool want = active && c.IsOn;
            if (want && !c.onEnabled) { c.onEnabled = true; Invoke(c, "OnEnable"); }
            else if (!want && c.onEnabled) { c.onEnabled = false; Invoke(c, "OnDisable"); }
            if (!active && c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
        }

        internal static void SyncTree(GameObject g)
        {
            if (deferDepth > 0 || g.destroyed || g.dying) return;
            foreach (Component c in g.comps.ToArray()) Sync(c);
            foreach (Transform t in g.tr.children.ToArray()) SyncTree(t.go);
        }

        /// <summary>
        /// Destruction here takes effect at once: OnDisable and OnDestroy run and the object counts
        /// as destroyed immediately, whereas Unity's Object.Destroy puts off the actual destruction
        /// until after the current Update loop.
        /// </summary>
        internal static void Destroy(UnityEngine.Object o)
        {
            if (o is GameObject) { DestroyObject((GameObject)o); return; }
            Component c = o as Component;
            if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            if (c != null)
            {
                if (c.onEnabled) { c.onEnabled = false; Invoke(c, "OnDisable"); }
                if (c.awoken && !c.destroyed) Invoke(c, "OnDestroy");
                c.destroyed = true;
                c.go.comps.Remove(c);
                if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
                return;
            }
            o.destroyed = true;
        }

        static void DestroyObject(GameObject g)
        {
            if (g.destroyed || g.dying) return;
            List<GameObject> all = new List<GameObject>();
            Gather(g, all);
            foreach (GameObject x in all) x.dying = true;
            foreach (GameObject x in all)
                foreach (Component c in x.comps.ToArray())
                    if (c.onEnabled) { c.onEnabled = false; Invoke(c, "OnDisable"); }
            foreach (GameObject x in all)
                foreach (Component c in x.comps.ToArray())
                    if (c.awoken && !c.destroyed) Invoke(c, "OnDestroy");
            if (g.tr.parentT != null) g.tr.parentT.children.Remove(g.tr); else roots.Remove(g);
            foreach (GameObject x in all)
            {
                foreach (Component c in x.comps) c.destroyed = true;
                x.destroyed = true;
            }
            foreach (Coroutine co in coroutines) if (co.owner.destroyed) co.done = true;
        }

        static void Gather(GameObject g, List<GameObject> all)
        {
            all.Add(g);
            foreach (Transform t in g.tr.children) Gather(t.go, all);
        }

        internal static UnityEngine.Object Instantiate(UnityEngine.Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if (src == null && original is Component) src = ((Component)original).go;
            if (src == null)
            {
                UnityEngine.Object asset = original.CloneShallow();
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Vector3 wp = src.tr.position;
            Quaternion wr = src.tr.rotation;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(src, null, map);
            copy.name = src.name + "(Clone)";
            copy.tr.lp = place ? position : wp;
            copy.tr.lr = place ? rotation : wr;
            List<Component> made = new List<Component>();
            foreach (object v in map.Values) if (v is Component) made.Add((Component)v);
            foreach (Component k in made) Remap(k, map);
            foreach (Component k in made) k.AfterClone();
            SyncTree(copy);
            return (UnityEngine.Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = (GameObject)src.CloneShallow();
            g.comps = new List<Component>();
            g.keep = g.dying = false;
            map[src] = g;
            foreach (Component c in src.comps)
            {
                if (c.destroyed) continue;
                Component k = (Component)c.CloneShallow();
                k.go = g;
                k.awoken = k.onEnabled = k.started = false;
                map[c] = k;
                g.comps.Add(k);
                if (ReferenceEquals(c, src.tr))
                {
                    g.tr = (Transform)k;
                    g.tr.parentT = parent;
                    g.tr.children = new List<Transform>();
                }
            }
            if (parent == null) roots.Add(g); else parent.children.Add(g.tr);
            foreach (Transform t in src.tr.children) CloneTree(t.go, g.tr, map);
            return g;
        }

        // Fields of the copy that point into the original tree are pointed at the copies.
        static void Remap(Component k, Dictionary<object, object> map)
        {
            for (Type t = k.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour)
                 && !typeof(Transform).IsAssignableFrom(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(k), n = RemapValue(v, map);
                    if (!ReferenceEquals(v, n)) f.SetValue(k, n);
                }
            }
        }

        static object RemapValue(object v, Dictionary<object, object> map)
        {
            object n;
            if (v == null) return null;
            if (map.TryGetValue(v, out n)) return n;
            Type type = v.GetType();
            if (type.IsArray && type.GetArrayRank() == 1 && typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType()))
            {
                Array a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(RemapValue(a.GetValue(i), map), i);
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)
                && typeof(UnityEngine.Object).IsAssignableFrom(type.GetGenericArguments()[0]))
            {
                IList l = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)v) l.Add(RemapValue(e, map));
                return l;
            }
            return v;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Report(new InvalidOperationException("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"));
                return null;
            }
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines) if (ReferenceEquals(co.owner, owner)) co.done = true;
        }

        static bool Ready(object wait)
        {
            if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
            if (wait is WWW) return ((WWW)wait).isDone;
            if (wait is Coroutine) return ((Coroutine)wait).done;
            // Any other yielded value, null included, lets the coroutine resume on the next Step,
            // so timed or conditional waits such as Unity's WaitForSeconds or WaitUntil hold it
            // only one frame in this stub.
            return true;
        }

        // Runs the coroutine to its next wait: a yielded IEnumerator runs nested, anything else waits.
        static void Advance(Coroutine co)
        {
            co.frame = Time.frameCount;
            while (!co.done)
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                co.wait = y;
                return;
            }
        }
    }
}
