// Stand-in for Unity's runtime services and plain components: Time, Input, Debug, PlayerPrefs,
// Resources, Screen, Application, Animator, AudioSource, Camera, scene loading and the Android
// Java bridge. Nothing is rendered or played; each keeps the state that scripts read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static double elapsed;
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();

        /// <summary>The host presses a button; GetButtonDown sees it in the next step.</summary>
        public static void Press(string buttonName) { pressed.Add(buttonName); }
        public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<string>();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message?.ToString()); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        /// <summary>The host names the file that keeps the values; none keeps them in memory only.</summary>
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (path != null && File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int eq = line.LastIndexOf('=');
                    if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
                }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            return Engine.resources.TryGetValue(path, out GameObject prefab) ? prefab.GetComponent(systemTypeInstance) : null;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Application
    {
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public float normalizedTime { get; }
        internal AnimatorStateInfo(string state, float normalizedTime) { this.state = state; this.normalizedTime = normalizedTime; }
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>
    /// Keeps bools, a state played by name (clips last 1 s) and clip events: the functions that the
    /// host names for a parameter are sent to the object one a frame, from the frame after the
    /// trigger is set or the bool turns true. Triggers do not change the state.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, string[]> clipEvents = new Dictionary<string, string[]>();
        List<(int frame, string function)> due = new List<(int, string)>();
        string state = "";
        double stateStart;

        public void AddClipEvents(string parameter, params string[] functions) { clipEvents[parameter] = functions; }

        public void Play(string stateName)
        {
            state = stateName;
            stateStart = Time.elapsed;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state, (float)(Time.elapsed - stateStart));
        }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (value && !was) Fire(name);
        }

        public void SetTrigger(string name) { Fire(name); }

        void Fire(string parameter)
        {
            if (clipEvents.TryGetValue(parameter, out string[] functions))
                for (int i = 0; i < functions.Length; i++) due.Add((Engine.frame + 1 + i, functions[i]));
        }

        internal void SendClipEvents()
        {
            foreach (var e in due.Where(e => e.frame <= Engine.frame).ToList())
            {
                due.Remove(e);
                gameObject.SendMessage(e.function);
            }
        }

        internal override void Cloned()
        {
            bools = new Dictionary<string, bool>(bools);
            due = new List<(int, string)>();
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>Seconds played since the last Play, which starts the clip from its beginning.</summary>
        public float time { get; private set; }
        public void Play() { isPlaying = true; time = 0; }
        public void Stop() { isPlaying = false; }
        void Update() { if (isPlaying) time += Time.deltaTime; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class AsyncOperation { }

    /// <summary>Calls the static method of the C# class that has the Java class's full name.</summary>
    public class AndroidJavaClass
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
                ?? throw new TypeLoadException("No Java class " + className);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public).Invoke(null, args);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the next step; names are matched without regard to case.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
        public static void LoadScene(string sceneName) { LoadScene(Engine.SceneIndex(sceneName)); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene, name = Engine.SceneName(Engine.activeScene) };
        }
    }
}
