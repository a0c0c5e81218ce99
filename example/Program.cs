/*
 * Drives the game from the console in place of a player. Main points PlayerPrefs at a file and
 * sends engine log lines through Print. It then opens scene 0 and reads one command per line until
 * input ends, a quit command comes or the game asks to quit, saving the prefs in every one of
 * these cases. Each command that acts on the game is followed by at least one Engine.Step so the
 * game reacts before the next line is read. Print folds runs of identical log lines into a count,
 * and Do flushes that count after every command.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: opens the first scene, runs frames of 1/30 s and turns typed commands into a
/// player's taps. PlayerPrefs are kept in the file named by the first argument.
/// </summary>
public static class Program
{
    /// <summary>
    /// Print's state: the last line written and how many identical lines have come since without
    /// being printed.
    /// </summary>
    static string lastLine;
    static int repeats;

    public static void Main(string[] args)
    {
        PlayerPrefs.UseFile(args.Length > 0 ? args[0] : "playerprefs.txt");
        Engine.Log = Print;
        Start();
        string line;
        // Do returns false for quit or once Engine.QuitRequested is set, and ReadLine gives null
        // at end of input; either way the loop ends and the prefs are saved.
        while ((line = Console.ReadLine()) != null && Do(line)) { }
        PlayerPrefs.Save();
    }

    /// <summary>Registers the scenes and opens scene 0, as the player starts the game.</summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Step();
    }

    /// <summary>Runs one command; false once the game quits.</summary>
    public static bool Do(string line)
    {
        // Splits at the first space only, so an argument may itself contain spaces: "click Level
        // 3" gives the command "click" and the argument "Level 3".
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                // Matches by exact name and takes the first hit, so where several buttons share a
                // name (Back, Restart, Menu) the order FindObjectsOfType returns decides which is
                // pressed.
                Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == arg);
                if (button == null) Console.WriteLine("no button " + arg);
                else if (!button.interactable) Console.WriteLine(arg + " is locked");
                else
                {
                    button.onClick.Invoke();
                    Engine.Step();
                }
                break;
            case "press":
                Input.Press(arg);
                Engine.Step();
                break;
            case "wait":
                // A bad number leaves seconds at 0, so no frame runs.
                float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds);
                // Runs round(seconds / FrameTime) frames: "wait 1" at 1/30 s is 30 steps, "wait
                // 0.05" rounds 1.5 up to 2, and a quit request stops the loop early.
                for (int i = 0; i < Math.Round(seconds / Engine.FrameTime) && !Engine.QuitRequested; i++) Engine.Step();
                break;
            case "scene":
                // SceneIndex compares names ignoring case.
                if (Engine.SceneIndex(arg) < 0) Console.WriteLine("no scene " + arg);
                else
                {
                    SceneManager.LoadScene(arg);
                    Engine.Step();
                }
                break;
            case "show":
                Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
                foreach (GameObject root in Engine.LiveObjects().Where(g => g.transform.parent == null)) Show(root, "");
                break;
            case "quit":
                return false;
            case "":
                break;
            default:
                Console.WriteLine("unknown command " + words[0] + " (click, press, wait, scene, show, quit)");
                break;
        }
        // Passing null prints any pending repeat count and clears lastLine, so a line from the
        // next command is never folded into one from this command.
        Print(null);
        return !Engine.QuitRequested;
    }

    /// <summary>
    /// Prints one line per object with its text, fill, lock and field of view, then recurses into
    /// children that are active themselves, indenting two spaces a level.
    /// </summary>
    static void Show(GameObject go, string indent)
    {
        string line = indent + go.name;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        Camera camera = go.GetComponent<Camera>();
        // Newlines are flattened so each object stays on one output line.
        if (text) line += " \"" + text.text.Replace("\n", " ") + "\"";
        if (image) line += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        if (button && !button.interactable) line += " (locked)";
        if (camera) line += " fov " + camera.fieldOfView;
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
            if (go.transform.GetChild(i).gameObject.activeSelf) Show(go.transform.GetChild(i).gameObject, indent + "  ");
    }

    /// <summary>Prints a log line; a line that repeats is counted, not printed again.</summary>
    static void Print(string line)
    {
        // Null never counts as a repeat; it only flushes.
        if (line != null && line == lastLine)
        {
            repeats++;
            return;
        }
        if (repeats > 0) Console.WriteLine("  (" + repeats + " more times)");
        repeats = 0;
        lastLine = line;
        if (line != null) Console.WriteLine(line);
    }
}
