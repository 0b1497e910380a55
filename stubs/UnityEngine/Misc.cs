// Stand-in for the Unity engine (UnityEngine): time, application and scenes, saved values, input, camera,
// 2D picking, assets and the small components, only the members that src/ calls. Plain: nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer, Android }
    public enum SystemLanguage { Chinese, English }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>This is an Android game; the host may set another platform or language.</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }

        /// <summary>The old scene's objects go at the end of this frame and the host builds the new one.</summary>
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in memory only and are lost on exit. Unity saves them to disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    /// <summary>Set by the host, as a player's finger or mouse would.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly bool[] mouseButtons = new bool[3];
        public static readonly HashSet<string> keysDown = new HashSet<string>();
        public static bool GetMouseButton(int button) { return mouseButtons[button]; }
        public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5, depth;
        public const float PixelsPerUnit = 100;

        public static Camera main
        {
            get
            {
                var go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>A plain fixed mapping: the screen's centre is the camera's position, 100 pixels a unit.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y + (p.y - Screen.height / 2f) / PixelsPerUnit, c.z + p.z);
        }
    }

    public class Collider : Behaviour { }

    /// <summary>A plain box of the given size around its transform.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 offset, size = Vector2.one;
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position + (Vector3)offset, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>Finds the enabled collider of an active scene object whose box holds the point: of several, the one
        /// nearest the camera, then the one on top (last in the hierarchy).</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is ignored and only the origin point is tested. Unity casts a ray
            // along the direction.
            var hits = Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>())
                .Where(c => c.enabled && c.bounds.Contains(origin)).ToList();
            float nearest = hits.Count == 0 ? 0 : hits.Min(c => c.transform.position.z);
            return new RaycastHit2D { collider = hits.LastOrDefault(c => c.transform.position.z == nearest) };
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Play and Stop do nothing in this stub. In Unity they start and stop emitting particles.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }

    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object { public float length; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        /// <summary>
        /// Nothing is played in this stub. Unity plays the clip.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }

    public static class Resources
    {
        /// <summary>What the host registered at that path; a sprite, font or sound that nobody registered is a blank
        /// placeholder named after the path's last part (missing art); a missing prefab is null, as the engine.</summary>
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            Object asset;
            if (Engine.resources.TryGetValue(path, out asset))
            {
                if (type.IsInstanceOfType(asset)) return asset;
                var go = asset as GameObject;
                if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            }
            // Unity returns null for any missing asset. This stub returns null only for types
            // other than these three.
            if (type == typeof(Sprite) || type == typeof(Font) || type == typeof(AudioClip))
            {
                var blank = (Object)Activator.CreateInstance(type);
                blank.name = path.Substring(path.LastIndexOf('/') + 1);
                return blank;
            }
            return null;
        }

        /// <summary>The assets registered under that folder, in the order of their paths.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Engine.resources.Where(r => r.Key.StartsWith(path.TrimEnd('/') + "/") && r.Value is T).OrderBy(r => r.Key, StringComparer.Ordinal).Select(r => (T)r.Value).ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    /// <summary>Stand-in for the Android bridge to the billing SDK: nothing is charged and nothing calls back.</summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public T GetStatic<T>(string field) where T : AndroidJavaObject
        {
            return (T)Activator.CreateInstance(typeof(T), className + "." + field);
        }
        public void Call(string method, params object[] args)
        {
            Debug.Log("Android " + className + "." + method + "(" + string.Join(", ", args) + "): not paid");
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
