// Stand-in for the Unity engine's player loop: the scene's objects, the scripts' lifecycle (Awake, OnEnable,
// Start, Update, OnDisable, OnDestroy), coroutines, Invoke, deferred Destroy and scene loading.
// The host (the example or a test) plays the engine's part through the class Engine: it builds the scene's
// objects, makes prefabs, registers what Resources should find and runs frames. Nothing in src/ calls Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static string pendingScene;

        class Invocation { public MonoBehaviour owner; public string method; public float at; }

        /// <summary>Told the name of each scene that Application.LoadLevel loads, so that the host builds it.</summary>
        public static Action<string> sceneBuilder;

        /// <summary>A new prefab: an object that is not part of the scene until it is instantiated.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name, false); }

        /// <summary>Makes an asset (a prefab, a sprite, ...) loadable with Resources.Load at that path.</summary>
        public static void AddResource(string path, Object asset) { resources[path] = asset; }

        /// <summary>A fresh engine: no scene objects, tweens, saved values or resources, time at zero, scene named.</summary>
        public static void Reset(string sceneName)
        {
            foreach (var go in roots.ToList()) { go.keepOnLoad = false; DestroyNow(go); }
            roots.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); resources.Clear();
            Holoville.HOTween.HOTween.Kill();
            PlayerPrefs.DeleteAll();
            Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0;
            pendingScene = null;
            Application.loadedLevelName = sceneName;
        }

        /// <summary>The engine's main loop: runs n frames of dt seconds each (scaled by Time.timeScale).</summary>
        public static void Frames(int n, float dt = 1f / 30f)
        {
            for (int i = 0; i < n; i++)
            {
                LoadPendingScene();
                Time.deltaTime = dt * Time.timeScale;
                Time.time += Time.deltaTime;
                var live = LiveBehaviours();
                foreach (var b in live)
                    if (b.live && !b.started) { b.started = true; Safe(() => Call(b, "Start", null)); }
                foreach (var b in live)
                    if (b.live && b.started) Safe(() => Call(b, "Update", null));
                foreach (var inv in invokes.ToList())
                {
                    if (!invokes.Contains(inv) || Time.time < inv.at) continue;
                    invokes.Remove(inv);
                    if (!inv.owner.destroyed) Safe(() => Call(inv.owner, inv.method, null));
                }
                foreach (var c in coroutines.ToList())
                    if (!c.done && !(c.wait is WaitForEndOfFrame) && Ready(c)) Safe(() => Step(c));
                Safe(() => Holoville.HOTween.HOTween.Update(Time.deltaTime));
                foreach (var b in LiveBehaviours())
                    if (b.live && b.started) Safe(() => Call(b, "LateUpdate", null));
                foreach (var c in coroutines.ToList())
                    if (!c.done && c.wait is WaitForEndOfFrame) Safe(() => Step(c));
                foreach (var d in destroys.ToList())
                    if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
                LoadPendingScene();
            }
        }

        /// <summary>As the engine: an exception in one script is logged and the frame goes on.</summary>
        static void Safe(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogError(e); }
        }

        static void LoadPendingScene()
        {
            if (pendingScene == null) return;
            string scene = pendingScene;
            pendingScene = null;
            foreach (var go in roots.ToList()) if (!go.keepOnLoad) DestroyNow(go);
            Application.loadedLevelName = scene;
            if (sceneBuilder != null) sceneBuilder(scene);
        }

        internal static void AddRoot(GameObject go) { go.isRoot = true; if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { go.isRoot = false; roots.Remove(go); }
        internal static IEnumerable<GameObject> Roots() { return roots.ToList(); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (var r in roots.ToList()) AddTree(r.transform, list);
            return list;
        }

        static void AddTree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (var c in t.children.ToList()) AddTree(c, list);
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            return SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.live).ToList();
        }

        /// <summary>Brings the lifecycle of an object and its children in line with their active and enabled state.</summary>
        internal static void Sync(GameObject go, bool children = true)
        {
            if (go.destroyed) return;
            foreach (var c in go.components.ToArray())
            {
                var b = c as Behaviour;
                if (b == null || b.destroyed) continue;
                bool active = go.activeInHierarchy;
                if (active && !b.awoken) { b.awoken = true; Call(b, "Awake", null); }
                active = go.activeInHierarchy;
                if (b.inHierarchy && !active && b is MonoBehaviour) StopCoroutines((MonoBehaviour)b, null);
                b.inHierarchy = active;
                bool live = active && b.enabled && !b.destroyed;
                if (live != b.live) { b.live = live; Call(b, live ? "OnEnable" : "OnDisable", null); }
            }
            if (children)
                foreach (var child in go.transform.children.ToArray()) Sync(child.gameObject);
        }

        /// <summary>Calls a script's message method by name, as the engine does (private ones included).</summary>
        internal static object Call(Component target, string name, object arg)
        {
            var m = Method(target.GetType(), name);
            if (m == null) return null;
            var ps = m.GetParameters();
            object result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null,
                ps.Length == 0 ? null : new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) }, null);
            // Only Start, OnMouse and OnTrigger messages that return IEnumerator are run as
            // coroutines. Unity also does this for collision messages such as OnCollisionEnter;
            // here their enumerator is just returned and never run.
            if (result is IEnumerator && target is MonoBehaviour && IsMessage(name))
                return StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
            return result;
        }

        static bool IsMessage(string name) { return name == "Start" || name.StartsWith("OnMouse") || name.StartsWith("OnTrigger"); }

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod);
            return methods[key] = m;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
            return Time.time >= c.resumeAt;
        }

        static void Step(Coroutine c)
        {
            try { Advance(c); }
            catch { c.done = true; coroutines.Remove(c); throw; }
        }

        static void Advance(Coroutine c)
        {
            c.wait = null;
            while (c.stack.Count > 0)
            {
                if (c.done) return;
                var top = c.stack.Peek();
                if (!top.MoveNext()) { c.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                if (y is Coroutine && ((Coroutine)y).done) continue;
                c.wait = y;
                // Apart from WaitForSeconds, any other yielded value resumes the coroutine on the
                // next frame. Unlike Unity, an object Unity would wait on, such as an
                // AsyncOperation, is not waited on until it finishes.
                c.resumeAt = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : Time.time + 1e-6f;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void StopCoroutines(MonoBehaviour owner, object which)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.owner != owner) continue;
                // A Stack enumerates from its top, so Last() is the routine the coroutine began
                // with, not a nested one. Unity stops by name only the coroutines that were
                // started by name. Here a name stops every coroutine of this owner whose first
                // routine's type name holds that name in angle brackets.
                bool match = which == null || c.stack.Last().GetType().Name.Contains("<" + which + ">");
                if (match) { c.done = true; coroutines.Remove(c); }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var comp = obj as Component;
            // Unity refuses to destroy a Transform component. Here a Transform falls through to
            // the code below and destroys its whole GameObject.
            if (comp != null && !(comp is Transform))
            {
                TearDown(comp);
                comp.gameObject.components.Remove(comp);
                return;
            }
            var go = obj as GameObject ?? (comp != null ? comp.gameObject : null);
            if (go == null) { obj.destroyed = true; return; }
            var t = go.transform;
            if (t.m_parent != null) { t.m_parent.children.Remove(t); t.m_parent = null; }
            RemoveRoot(go);
            TearDownTree(go);
        }

        static void TearDownTree(GameObject go)
        {
            foreach (var c in go.components.ToArray()) TearDown(c);
            foreach (var child in go.transform.children.ToArray()) TearDownTree(child.gameObject);
            go.destroyed = true;
        }

        static void TearDown(Component c)
        {
            var b = c as Behaviour;
            if (b != null)
            {
                if (b.live) { b.live = false; Safe(() => Call(b, "OnDisable", null)); }
                if (b.awoken && b is MonoBehaviour) Safe(() => Call(b, "OnDestroy", null));
                if (b is MonoBehaviour) { StopCoroutines((MonoBehaviour)b, null); CancelInvoke((MonoBehaviour)b, null); }
            }
            c.destroyed = true;
        }
    }
}
