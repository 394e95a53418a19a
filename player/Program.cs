/*
 * Drives the game headlessly from text commands: Main registers the scenes, loads the loading
 * scene, then passes each command to Run, which maps it onto Engine time steps, pointer input,
 * Click or Look. Program advances time only through Engine.Run and Engine.Frame, so a look after a
 * click reports the state one frame later. The process exits with 0 when every command succeeds
 * and with 2 at the first one that fails.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: registers the scenes, loads "loading" and runs the frame loop on simulated time, taking
/// one command per argument or per line of standard input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefsPath = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
        // An unset or empty variable leaves the default prefs path in place.
        if (!string.IsNullOrEmpty(prefsPath)) PlayerPrefs.FilePath = prefsPath;

        // Registration has to come before the first load, because Engine learns the scene names
        // from it.
        Scenes.Register();
        SceneManager.LoadSceneAsync("loading");
        // Advances simulated time so the asynchronous load has finished before the first command
        // runs.
        Engine.Run(Engine.SceneLoadTime);

        // With arguments, each argument is one whole command, so a click with its name must be
        // passed as a single quoted argument; without them, lines are read lazily until end of
        // input.
        IEnumerable<string> commands = args.Length > 0 ? args : ReadLines();
        foreach (string command in commands)
        {
            if (string.IsNullOrWhiteSpace(command)) continue;
            Console.WriteLine("> " + command.Trim());
            // A failing command ends the run at once, so the PlayerPrefs.Save below is skipped.
            if (!Run(command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries))) return 2;
        }

        // Unity writes the prefs when the player quits.
        PlayerPrefs.Save();
        return 0;
    }

    static IEnumerable<string> ReadLines()
    {
        string line;
        while ((line = Console.ReadLine()) != null) yield return line;
    }

    static bool Run(string[] words)
    {
        // words is never empty here: Main skips blank commands and the split removes empty
        // entries.
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return true;
            case "click":
                // The remaining words are joined again, so "click Main Camera" looks for an object
                // named Main Camera.
                return Click(string.Join(" ", words.Skip(1)));
            case "touch":
                Engine.SetPointer(true, new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)));
                Engine.Frame(Engine.FrameTime);
                return true;
            case "release":
                // Passes the current Input.mousePosition, so only the pressed state changes.
                Engine.SetPointer(false, Input.mousePosition);
                Engine.Frame(Engine.FrameTime);
                return true;
            case "scene":
                SceneManager.LoadSceneAsync(words[1]);
                Engine.Run(Engine.SceneLoadTime);
                return true;
            case "look":
                Look();
                return true;
            default:
                Console.WriteLine("unknown command: " + words[0] + " (wait S, click NAME, touch X Y, release, scene NAME, look)");
                return false;
        }
    }

    /// <summary>Presses and releases the active button or trigger on the named object, then runs a frame.</summary>
    public static bool Click(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("no active object named " + name);
            return false;
        }
        EventTrigger trigger = target.GetComponent<EventTrigger>();
        Button button = target.GetComponent<Button>();
        if (trigger == null && button == null)
        {
            Console.WriteLine(name + " is neither a button nor a trigger");
            return false;
        }
        if (trigger != null)
        {
            // Entries fire by type in the order down, up, click, whatever order they were added
            // in; each pass walks a copy of the list, so a callback that changes the triggers does
            // not break the loop. For StartButton this runs ButtonScaleAction's down and up, then
            // the Button's start handler below.
            foreach (EventTriggerType type in new[] { EventTriggerType.PointerDown, EventTriggerType.PointerUp, EventTriggerType.PointerClick })
                foreach (EventTrigger.Entry entry in trigger.triggers.ToArray())
                    if (entry.eventID == type) entry.callback.Invoke(new BaseEventData());
        }
        if (button != null && button.enabled) button.onClick.Invoke();
        Engine.Frame(Engine.FrameTime);
        return true;
    }

    /// <summary>The active scene, each active Text with its object's name, and the active objects counted by name.</summary>
    public static void Look()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name + string.Format(CultureInfo.InvariantCulture, " (time {0:F2})", Time.time));
        // Newlines in the text are escaped so each label stays on one output line.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine("  text " + text.name + ": " + text.text.Replace("\n", "\\n"));
        // Objects are grouped by name and sorted ordinally, and repeated names print with a count,
        // so the 200 grass sprites of the game scene show as Grass x200.
        IEnumerable<string> counts = UnityEngine.Object.FindObjectsOfType<GameObject>()
            .GroupBy(go => go.name).OrderBy(g => g.Key, StringComparer.Ordinal)
            .Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key);
        Console.WriteLine("  objects: " + string.Join(", ", counts));
    }
}
