// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms,
// with the engine's rules that the scripts rely on (destroyed objects compare to null, lifecycle on activation,
// Instantiate cloning a hierarchy). Only the members that src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    public class Object
    {
        string m_name = "";
        internal bool destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, t => { t.position = position; t.rotation = rotation; });
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        /// <summary>The live scripts of that type in the scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Searches components only, so asking for GameObject gives an empty array in this
            // stub, unlike Unity, which returns the active game objects.
            return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>Destroys at the end of the frame, or after t seconds of game time.</summary>
        public static void Destroy(Object obj, float t = 0) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_active = true, isRoot, keepOnLoad;
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            components.Add(new Transform { m_go = this });
            if (inScene) Engine.AddRoot(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!m_active || destroyed) return false;
                var p = transform.parent;
                return p == null ? isRoot : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            m_active = value;
            Engine.Sync(this);
        }


        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_go = this;
            Cloner.InitSerialized(c, type, 0);
            if (c is Transform)
            {
                var old = transform;
                var t = (Transform)c;
                t.TakeOver(old);
                components[0] = t;
            }
            else components.Add(c);
            Engine.Sync(this);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            // Only each object's own active flag is checked while descending, so a child under an
            // inactive parent still counts when the search starts there; Unity, without
            // includeInactive, returns only components on objects active in the hierarchy.
            if (!includeInactive && !go.m_active) return;
            list.AddRange(go.components.OfType<T>());
            foreach (var child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            // Parents are searched whether active or not, unlike Unity, whose parameterless
            // GetComponentInParent returns only components on active game objects.
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>Calls the method of that name on every script of this object (as the engine's messages).</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Engine.Call(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            foreach (var root in Engine.Roots())
            {
                var found = Find(root.transform, name);
                if (found != null) return found.gameObject;
            }
            return null;
        }

        static Transform Find(Transform t, string name)
        {
            if (!t.gameObject.activeInHierarchy) return null;
            if (name.Contains('/'))
            {
                var hit = t.name == name.Split('/')[0] ? t.Find(name.Substring(name.IndexOf('/') + 1)) : null;
                if (hit != null && hit.gameObject.activeInHierarchy) return hit;
            }
            else if (t.name == name) return t;
            foreach (var c in t.children.ToArray())
            {
                var f = Find(c, name);
                if (f != null) return f;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, unlike Unity, which throws for a tag not
            // defined in the project.
            return Engine.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
    }

    public class Component : Object
    {
        internal GameObject m_go;

        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go.transform; } }
        public override string name { get { return m_go.name; } set { m_go.name = value; } }
        public string tag { get { return m_go.tag; } set { m_go.tag = value; } }

        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_go.GetComponentInParent<T>(); }
        public bool CompareTag(string t) { return m_go.tag == t; }
        public void SendMessage(string methodName, object value = null) { m_go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_enabled = true;
        internal bool awoken, live, started, inHierarchy;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (m_go != null) Engine.Sync(m_go, false);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 m_localPosition;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        internal void TakeOver(Transform old)
        {
            m_parent = old.m_parent;
            if (m_parent != null) m_parent.children[m_parent.children.IndexOf(old)] = this;
            foreach (var c in old.children) { c.m_parent = this; children.Add(c); }
            m_localPosition = old.m_localPosition; m_localRotation = old.m_localRotation; m_localScale = old.m_localScale;
        }

        internal void CopyLocal(Transform from)
        {
            m_localPosition = from.m_localPosition; m_localRotation = from.m_localRotation; m_localScale = from.m_localScale;
        }

        public Transform parent { get { return m_parent; } set { SetParent(value); } }
        public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Iterates a copy of the child list, so children can be reparented inside a foreach;
        /// Unity's enumerator walks live child indices, where removing children during the loop
        /// skips some.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (m_parent != null) m_parent.children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            m_parent = p;
            if (p != null) p.children.Add(this);
            else Engine.AddRoot(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.Sync(gameObject);
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public void LookAt(Vector3 target)
        {
            Vector3 f = (target - position).normalized;
            if (f == Vector3.zero) return;
            Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
            if (r == Vector3.zero) r = Vector3.right;
            Vector3 u = Vector3.Cross(f, r);
            rotation = FromAxes(r, u, f);
        }

        static Quaternion FromAxes(Vector3 r, Vector3 u, Vector3 f)
        {
            float t = r.x + u.y + f.z;
            if (t > 0)
            {
                float s = (float)Math.Sqrt(t + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float s2 = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, 0.25f * s2, (r.y - u.x) / s2);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    /// <summary>Instantiate: clones a hierarchy with its components' serialized fields, pointing references
    /// that lead inside the original at the matching objects of the clone.</summary>
    static class Cloner
    {
        internal static Object Clone(Object original, Action<Transform> place)
        {
            var go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                // A plain Object outside a hierarchy comes back as a fresh instance with no fields
                // copied, unlike Unity, which copies its serialized data into the clone.
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(go, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            clone.name = go.name + "(Clone)";
            if (place != null) place(clone.transform);
            Engine.AddRoot(clone);
            Engine.Sync(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject go, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(go.name, false) { m_active = go.m_active, tag = go.tag };
            map[go] = clone;
            clone.components.Clear();
            foreach (var c in go.components)
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_go = clone;
                clone.components.Add(cc);
                map[c] = cc;
            }
            clone.transform.CopyLocal(go.transform);
            foreach (var child in go.transform.children)
            {
                var cc = CloneTree(child.gameObject, map).transform;
                cc.m_parent = clone.transform;
                clone.transform.children.Add(cc);
            }
            return clone;
        }

        static bool Serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f))
                    {
                        var v = Copy(f.GetValue(from), map, 0);
                        if (v != Skip) f.SetValue(to, v);
                    }
        }

        static readonly object Skip = new object();

        static object New(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>As the engine's serializer: a new script's serialized strings, lists, arrays and plain
        /// serializable objects are empty, not null.</summary>
        internal static void InitSerialized(object target, Type type, int depth)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f) || f.GetValue(target) != null) continue;
                    var ft = f.FieldType;
                    object value = null;
                    if (ft == typeof(string)) value = "";
                    else if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
                    else if (depth < 5 && ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft))
                    {
                        value = New(ft);
                        InitSerialized(value, ft, depth + 1);
                    }
                    if (value != null) f.SetValue(target, value);
                }
        }

        static object Item(object v, Dictionary<Object, Object> map, int depth)
        {
            var c = Copy(v, map, depth + 1);
            return c == Skip ? null : c;
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            // Structs are returned as a boxed copy without visiting their fields, so a List or
            // array inside a serializable struct stays shared with the original and Object
            // references inside it are not remapped; Unity serializes struct fields, giving the
            // clone its own copies.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            Object mapped;
            if (v is Object) return map.TryGetValue((Object)v, out mapped) ? mapped : v;
            if (depth > 7) return Skip;
            if (v is Array)
            {
                var a = (Array)v;
                var na = Array.CreateInstance(v.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Item(a.GetValue(i), map, depth), i);
                return na;
            }
            var type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)v) list.Add(Item(item, map, depth));
                return list;
            }
            if (!type.IsSerializable || v is Delegate) return Skip;
            var copy = New(type);
            CopyFields(v, copy, type, map);
            return copy;
        }
    }
}
