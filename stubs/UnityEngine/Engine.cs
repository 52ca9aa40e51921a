// Stand-in for Unity's player loop: frames on a fixed step, scaled time, coroutines, Invoke, Destroy,
// scene loading by name and the log. The host (a console program or a test) builds each scene's objects
// through SceneManager.sceneBuilders and drives frames with Engine.Frame / Engine.Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.05f;
        internal static double now;
        internal static int frame;
        internal static bool building;
        internal static string pendingScene, activeScene = "";
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float rate;
        }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / step)); i++) Frame();
        }

        /// <summary>
        /// Only Start and Update are sent; no FixedUpdate, LateUpdate or physics messages run,
        /// unlike Unity's loop.
        /// </summary>
        public static void Frame()
        {
            frame++;
            // Every frame is one fixed step times timeScale, not the measured frame time Unity
            // uses.
            Time.deltaTime = step * Time.timeScale;
            now += Time.deltaTime;
            foreach (Behaviour b in behaviours.ToList().Where(b => b.onEnabled && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (Behaviour b in behaviours.ToList().Where(b => b.onEnabled && b.started))
                Call(b, "Update");
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && co.owner && co.Ready()) Step(co);
            coroutines.RemoveAll(c => c.done || !c.owner);
            foreach (Invocation inv in invokes.ToList().Where(i => i.at <= now + 1e-6))
            {
                if (!inv.owner) continue;
                if (inv.rate > 0) inv.at += inv.rate;
                else invokes.Remove(inv);
                if (Method(inv.owner.GetType(), inv.method) == null)
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Call(inv.owner, inv.method);
            }
            invokes.RemoveAll(i => !i.owner);
            foreach (var d in doomed.ToList().Where(d => d.at <= now + 1e-6))
            {
                doomed.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingScene != null) Load();
        }

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in roots.Where(r => !r.keep).ToList()) DestroyNow(go);
            // The current scene's objects are destroyed before the name is looked up, so an
            // unknown name leaves only kept objects, unlike Unity, which logs the error and keeps
            // the current scene.
            if (!SceneManager.sceneBuilders.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            activeScene = name;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in roots.ToList()) Refresh(go);
        }

        /// <summary>Destroys every object, the kept ones too, and starts time again: a fresh world.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToList()) DestroyNow(go);
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear();
            now = 0; frame = 0; pendingScene = null; activeScene = "";
            Time.timeScale = 1f;
            Debug.lines.Clear();
        }

        internal static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        /// <summary>Every object active in the scene, parents before their children.</summary>
        public static IEnumerable<GameObject> ActiveObjects() =>
            roots.ToList().SelectMany(Tree).Where(go => go.activeInHierarchy);

        internal static void Refresh(GameObject go)
        {
            foreach (Behaviour b in Tree(go).SelectMany(g => g.components.OfType<Behaviour>()).ToList()) Refresh(b);
        }

        /// <summary>Awake on first activation, then OnEnable or OnDisable as the behaviour turns on or off.</summary>
        internal static void Refresh(Behaviour b)
        {
            bool active = !b.destroyed && b.gameObject.activeInHierarchy;
            if (building || (active && !b.awoken && !Awake(b))) return;
            bool on = active && b.enabled && b.awoken;
            if (on && !b.onEnabled)
            {
                b.onEnabled = true;
                Call(b, "OnEnable");
            }
            else if (!on && b.onEnabled)
            {
                b.onEnabled = false;
                Call(b, "OnDisable");
            }
            if (!active && b is MonoBehaviour m) m.StopAllCoroutines();
        }

        static bool Awake(Behaviour b)
        {
            b.awoken = true;
            Call(b, "Awake");
            return !b.destroyed;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message method by name; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static void Call(Behaviour b, string name, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null || b.destroyed) return;
            // The return value is dropped, so a Start written as an IEnumerator never runs its
            // body, unlike Unity, which starts it as a coroutine.
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    co.done = co.stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = top.Current is WaitForSeconds w ? now + w.seconds : top.Current;
                co.frame = frame;
                return;
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) doomed.Add((obj, now + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (!(obj is GameObject || obj is Component))
            {
                obj.destroyed = true;
                return;
            }
            if (obj is Component c && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
                Kill(c);
                return;
            }
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            List<GameObject> tree = Tree(go).ToList();
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
            foreach (GameObject g in tree)
            {
                foreach (Component part in g.components.ToList()) Kill(part);
                g.destroyed = true;
            }
        }

        static void Kill(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.onEnabled) Call(b, "OnDisable");
                if (b.awoken) Call(b, "OnDestroy");
                behaviours.Remove(b);
            }
            c.destroyed = true;
        }

        /// <summary>Instantiate: clones the hierarchy and its components' fields, pointing references inside
        /// the original at their copies, then wakes the copy.</summary>
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            bool was = building;
            building = true;
            GameObject copy = CloneTree(source, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            building = was;
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = source.tag;
            go.layer = source.layer;
            go.SetActive(source.activeSelf);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.rotation = source.transform.rotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied, private and non-serialized ones too, and
                    // lists and other arrays are shared with the original rather than copied;
                    // Unity's Instantiate copies only serialized fields and gives the copy its own
                    // lists.
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                    else if (value is Object[] list)
                    {
                        var array = (Object[])Array.CreateInstance(list.GetType().GetElementType(), list.Length);
                        for (int i = 0; i < list.Length; i++)
                            array[i] = list[i] is Object e && map.TryGetValue(e, out Object m) ? m : list[i];
                        value = array;
                    }
                    f.SetValue(to, value);
                }
            if (to is Behaviour b) b.enabled = ((Behaviour)from).enabled;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        // WaitForSeconds runs on scaled time; null waits for the next frame; a nested coroutine or a WWW until done.
        internal bool Ready() => wait switch
        {
            double until => Engine.now + 1e-6 >= until,
            Coroutine c => c.done || !c.owner,
            WWW w => w.isDone && Engine.frame > frame,
            _ => Engine.frame > frame
        };
    }

    public static class Time
    {
        public static float time => (float)Engine.now;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount => Engine.frame;
    }

    public static class Debug
    {
        /// <summary>Every line logged since the host last read it.</summary>
        public static readonly List<string> lines = new List<string>();

        /// <summary>
        /// Lines are only gathered in lines for the host; nothing reaches a console or log file as
        /// in Unity.
        /// </summary>
        public static void Log(object message) => lines.Add(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Log("Warning: " + message);
        public static void LogError(object message) => Log("Error: " + message);
        /// <summary>
        /// No stack trace is kept, only the exception's type name and message.
        /// </summary>
        public static void LogException(Exception e) => Log(e.GetType().Name + ": " + e.Message);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>What Unity's scene files hold: the host registers a builder of each scene's objects by name.</summary>
        public static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();

        /// <summary>Loads the scene at the end of this frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
