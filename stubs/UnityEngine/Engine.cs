// Stand-in for the Unity player loop. The host registers scenes, prefabs and resources here and
// calls Step once a frame; a step loads a pending scene, delivers messages, runs Start, trigger
// physics, Update, animation clip events, due Invokes and coroutines, then removes destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(string target, string method, string message)> mail = new List<(string, string, string)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        static bool building;
        internal static int pendingScene = -1, activeScene = -1, frame;

        /// <summary>Where log lines go; the console unless the host says otherwise.</summary>
        public static Action<string> Log = Console.WriteLine;
        /// <summary>
        /// Every frame has this fixed length, 1/30 s unless the host changes it, whereas Unity
        /// measures deltaTime from real time.
        /// </summary>
        public static float FrameTime = 1f / 30;
        public static bool QuitRequested { get; set; }

        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }
        public static int SceneIndex(string name) { return scenes.FindIndex(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase)); }
        internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : ""; }

        /// <summary>Marks an object and all below it as a prefab: never found, woken or updated.</summary>
        public static GameObject Asset(GameObject go) { go.asset = true; return go; }
        public static void AddResource(string path, GameObject prefab) { resources[path] = Asset(prefab); }

        internal static void SendLater(string target, string method, string message) { mail.Add((target, method, message)); }

        internal static bool IsLive(GameObject go)
        {
            return !building && Object.Alive(go) && !go.IsAsset && go.activeInHierarchy;
        }

        /// <summary>Active objects of the open scenes, in the order they were made.</summary>
        public static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(g => !g.destroyed && !g.IsAsset && g.activeInHierarchy).ToList();
        }

        internal static void Wake(GameObject go, bool fresh)
        {
            if (!IsLive(go)) return;
            foreach (Component c in go.components.ToArray()) WakeComponent(c, fresh);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.active) Wake(child.gameObject, fresh);
        }

        internal static void WakeComponent(Component c, bool fresh)
        {
            if (c.awoken && fresh) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake", null);
            }
            if (c is Behaviour b && b.enabled && Object.Alive(c)) Send(c, "OnEnable", null);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a method by name, private ones too, as Unity's messages do.</summary>
        internal static void Send(Component target, string name, object value)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            if (m == null) return;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("Exception in " + type.Name + "." + name + ": " + e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (Advance(c)) coroutines.Add(c);
            return c;
        }

        static bool Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.Log("Exception in coroutine of " + c.owner.GetType().Name + ": " + e);
                return false;
            }
            c.frame = frame;
            // Only WaitForSeconds delays by time here; any other yielded value, a nested
            // IEnumerator or a Coroutine included, resumes on the next frame, whereas Unity waits
            // for a yielded coroutine to finish.
            c.due = Time.elapsed + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
            return true;
        }

        /// <summary>Runs one frame of FrameTime seconds, scaled by Time.timeScale.</summary>
        public static void Step()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.elapsed += Time.deltaTime;
            if (pendingScene >= 0) LoadPending();
            Input.NextFrame();
            var letters = mail.ToArray();
            mail.Clear();
            foreach (var (target, method, message) in letters)
                GameObject.Find(target)?.SendMessage(method, message);

            foreach (Behaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start", null);
            }
            Physics.Simulate();
            foreach (Behaviour b in Behaviours().Where(b => b.started))
                if (Object.Alive(b) && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update", null);
            foreach (Animator a in Behaviours().OfType<Animator>()) a.SendClipEvents();

            foreach (Pending p in invokes.Where(p => p.due <= Time.elapsed + 1e-6).ToList())
            {
                invokes.Remove(p);
                if (Object.Alive(p.owner)) Send(p.owner, p.method, null);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!Object.Alive(c.owner) || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.frame < frame && c.due <= Time.elapsed + 1e-6 && !Advance(c)) coroutines.Remove(c);
            }
            RemoveDoomed();
        }

        static List<Behaviour> Behaviours()
        {
            return LiveObjects().SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.enabled).ToList();
        }

        static void RemoveDoomed()
        {
            foreach (Object o in doomed.ToList())
            {
                if (o is GameObject go) Remove(go);
                else if (o is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            doomed.Clear();
            objects.RemoveAll(g => g.destroyed);
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            go.transform.SetParent(null);
            foreach (GameObject g in Descendants(go))
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
        }

        static IEnumerable<GameObject> Descendants(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children)
                foreach (GameObject g in Descendants(child.gameObject)) yield return g;
        }

        static void LoadPending()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in objects.Where(g => g.transform.parent is null && !g.asset && !g.kept).ToList()) Remove(go);
            objects.RemoveAll(g => g.destroyed);
            invokes.RemoveAll(p => !Object.Alive(p.owner));
            coroutines.RemoveAll(c => !Object.Alive(c.owner));
            activeScene = index;
            int first = objects.Count;
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (GameObject go in objects.Skip(first).Where(g => g.transform.parent is null).ToList())
                Wake(go, true);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double due;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
