// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// MonoBehaviour, ScriptableObject, the serialization attributes and the serializer behind
// Instantiate, so the game's scripts run without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }

    public class Object
    {
        private string _name;
        internal bool destroyed;

        public string name
        {
            get => this is Component c ? ((Object)c.gameObject)._name : _name;
            set { if (this is Component c) ((Object)c.gameObject)._name = value; else _name = value; }
        }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && !this;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Gives the bare name. Unity's Object.ToString adds the type in parentheses after the
        /// name.
        /// </summary>
        public override string ToString() => name;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            if (o) Host.destroyQueue.Add(o);
        }

        public static T Instantiate<T>(T original) where T : Object => Serializer.Clone(original, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Serializer.Clone(original, position, rotation);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;
        private bool _active = true;
        public int layer;
        public Transform transform { get; }

        /// <summary>
        /// An unnamed object is called "GameObject" here. Unity names it "New Game Object".
        /// </summary>
        public GameObject(string name = "GameObject", params Type[] components) : this(name, true, components) { }

        internal GameObject(string name, bool inScene, Type[] types)
        {
            this.name = name;
            this.inScene = inScene;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            if (inScene) Host.objects.Add(this);
            foreach (var t in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        /// <summary>A GameObject outside the scene, as a prefab asset: never woken, updated or shown.</summary>
        public static GameObject Prefab(string name, params Type[] components) => new GameObject(name, false, components);

        /// <summary>A child at local (0, 0, 0), in the scene or in the prefab as its parent is.</summary>
        public GameObject Child(string name, params Type[] components)
        {
            var child = new GameObject(name, inScene, components);
            child.transform.SetParent(transform, false);
            return child;
        }

        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_active == value) return;
            bool was = activeInHierarchy;
            _active = value;
            if (inScene && was != activeInHierarchy) Host.SetActiveTree(this, value);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Serializer.FillEmpty(c);
            Attach(c);
            if (inScene && activeInHierarchy) Host.Wake(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>World position is the parent's world position plus localPosition; rotation and scale are local only.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        [SerializeField] private Quaternion _rotation = Quaternion.identity;
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent => _parent;
        public Quaternion localRotation { get => _rotation; set => _rotation = value; }
        public Quaternion rotation { get => _rotation; set => _rotation = value; }

        public Vector3 position
        {
            get => _parent ? _parent.position + localPosition : localPosition;
            set => localPosition = _parent ? value - _parent.position : value;
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var world = position;
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
            if (worldPositionStays) position = world;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so setting it runs no callback. Unity's enabled property
        /// runs OnEnable or OnDisable when the value changes.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Host.StopCoroutines(this);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only constructs the object and fills its empty fields. Unity's CreateInstance also runs
        /// Awake and OnEnable on the new ScriptableObject.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var o = (T)Activator.CreateInstance(typeof(T), true);
            Serializer.FillEmpty(o);
            return o;
        }
    }

    /// <summary>
    /// What Unity's serializer does for the scripts: fills empty serialized fields and clones
    /// hierarchies for Instantiate, copying serialized fields and remapping references into the clone.
    /// </summary>
    internal static class Serializer
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            if (cache.TryGetValue(type, out var found)) return found;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType)));
            return cache[type] = list.ToArray();
        }

        static bool IsPlainClass(Type t) =>
            !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsValueType
            && (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsDefined(typeof(SerializableAttribute), false));

        static object New(Type t) => t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
            : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        /// <summary>Null serialized fields of plain serializable types get new empty instances.</summary>
        internal static void FillEmpty(object o)
        {
            foreach (var f in Fields(o.GetType()))
                if (f.GetValue(o) == null && IsPlainClass(f.FieldType))
                {
                    var value = New(f.FieldType);
                    FillEmpty(value);
                    f.SetValue(o, value);
                }
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (v is Array a)
            {
                var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map), i);
                return r;
            }
            var n = New(v.GetType());
            if (v is IList l)
                foreach (var x in l) ((IList)n).Add(Copy(x, map));
            else
                CopyFields(v, n, map);
            return n;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), map));
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            var root = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var clone = CloneTree(root, null, map, pairs);
            clone.name = root.name + "(Clone)";
            foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            if (clone.activeInHierarchy) Host.SetActiveTree(clone, true, now: true);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(src.name, true, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            g.layer = src.layer;
            if (!src.activeSelf) g.SetActive(false);
            if (parent) g.transform.SetParent(parent, false);
            map[src] = g;
            foreach (var c in src.components)
            {
                var n = c is Transform ? g.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform)) g.Attach(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var child in src.transform.children) CloneTree(child.gameObject, g.transform, map, pairs);
            return g;
        }
    }
}

namespace UnityEditor
{
    /// <summary>Sets a serialized field (or an auto-property's backing field) by name, as the inspector would.</summary>
    public static class Inspector
    {
        public static T Set<T>(this T target, string field, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)
                    ?? t.GetField("<" + field + ">k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return target;
                }
            }
            throw new System.ArgumentException(target.GetType().Name + " has no field " + field);
        }
    }
}
