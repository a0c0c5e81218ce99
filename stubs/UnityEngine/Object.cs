// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with only the members that the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool Alive(Object o) { return !(o is null) && !o.destroyed; }

        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return id; }
        /// <summary>
        /// Gives the bare name in this stub, unlike Unity, which also appends the object's type in
        /// parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object o)
        {
            if (Alive(o)) Engine.doomed.Add(o);
        }

        /// <summary>The object itself, or the one a component sits on.</summary>
        static GameObject GameObjectOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObjectOf(o).transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = GameObjectOf(original);
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, map);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is Component c) Remap(c, map);
            copy.transform.parent = null;
            Engine.Wake(copy, false);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = GameObjectOf(copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag, active = source.active };
            map[source] = go;
            foreach (Component c in source.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.owner = go;
                k.awoken = false;
                if (k is Behaviour b) b.started = false;
                k.Cloned();
                map[c] = k;
                go.components.Add(k);
            }
            go.transform = (Transform)map[source.transform];
            go.transform.children = new List<Transform>();
            foreach (Transform child in source.transform.children)
            {
                GameObject cc = Copy(child.gameObject, map);
                cc.transform.parent_ = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            Type type = c.GetType();
            if (!fieldCache.TryGetValue(type, out FieldInfo[] fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != typeof(Object); t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => typeof(Object).IsAssignableFrom(f.FieldType) || (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))));
                fieldCache[type] = fields = list.ToArray();
            }
            foreach (FieldInfo f in fields)
            {
                object value = f.GetValue(c);
                if (value is Object o && map.TryGetValue(o, out Object mapped))
                    f.SetValue(c, mapped);
                else if (value is Array array)
                {
                    Array copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
                            copy.SetValue(m, i);
                    f.SetValue(c, copy);
                }
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so asking for GameObject gives an empty array in this
            // stub, unlike Unity, which returns the GameObjects themselves.
            return Engine.LiveObjects().SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, asset, kept;
        public string tag = "Untagged";
        public Transform transform { get; internal set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (withTransform)
            {
                transform = new Transform { owner = this };
                components.Add(transform);
            }
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool IsAsset { get { return transform.root.gameObject.asset; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Deactivating sends no OnDisable in this stub, unlike Unity, which calls it on each
            // enabled script of the object and its children.
            if (value) Engine.Wake(this, false);
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.owner = this;
            components.Add(c);
            if (Engine.IsLive(this)) Engine.WakeComponent(c, false);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public bool CompareTag(string value) { return tag == value; }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour) Engine.Send(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            // The argument is matched only as a whole name in this stub, unlike Unity, which reads
            // a slash-separated argument as a path down the hierarchy.
            return Engine.LiveObjects().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Any tag string is accepted and an unknown one just gives an empty array in this
            // stub, unlike Unity, which throws for a tag that is not defined.
            return Engine.LiveObjects().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public bool CompareTag(string value) { return owner.CompareTag(value); }
        public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }

        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                bool wasEnabled = isEnabled;
                isEnabled = value;
                // Turning a script off sends no OnDisable in this stub, unlike Unity, which calls
                // it when an enabled script on an active object is disabled.
                if (value && !wasEnabled && awoken && Engine.IsLive(owner)) Engine.Send(this, "OnEnable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.elapsed + time });
        }

        public static void print(object message) { Debug.Log(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
