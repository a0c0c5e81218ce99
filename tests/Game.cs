using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game with the example's own commands; the engine is static, so one test at a time.</summary>
static class Game
{
    public static readonly List<string> Log = new List<string>();
    static bool started;

    /// <summary>Empty prefs and a fresh start's static state, then the scene, as the editor opens it.</summary>
    public static void Open(string scene)
    {
        if (!started)
        {
            Engine.Log = Log.Add;
            PlayerPrefs.UseFile(null);
            Program.Start();
            started = true;
        }
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Engine.QuitRequested = false;
        CharacterSelection.isUnLockCharacter2 = CharacterSelection.isUnLockCharacter3 = false;
        Do("scene " + scene);
        Log.Clear();
    }

    /// <summary>Opens a level with the first character and waits for the instructions to end.</summary>
    public static gamemanager Fight(int level = 1)
    {
        Constant.selectedLevel = level;
        Constant.selectedCharacter = 0;
        Open("Gameplay");
        Do("wait 15");
        return gamemanager.instance;
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Do(command);
    }

    public static string Scene { get { return SceneManager.GetActiveScene().name; } }
    public static bool Active(string name) { return GameObject.Find(name) != null; }
    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    public static GameObject[] Enemies() { return GameObject.FindGameObjectsWithTag("Enemy"); }
    public static float[] EnemyHealth() { return Enemies().Select(e => e.GetComponent<HealthController>().enemyBlood).ToArray(); }
}
