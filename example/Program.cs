// The game's start. It does the Unity player's part: builds the four scenes in code, runs their
// frames, and takes touches, keys and button clicks as typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Scene Build last made; it heads each returned line and the missing-button message.
    /// </summary>
    private static string sceneName;
    /// <summary>
    /// Components whose Start has run; Build empties it, so each component of a new scene starts
    /// once, on its first active frame.
    /// </summary>
    private static HashSet<MonoBehaviour> started;
    /// <summary>
    /// Click names of the current scene bound to handlers; Build refills it per scene.
    /// </summary>
    private static Dictionary<string, Action> buttons;

    public static void Main () {
        Console.WriteLine (Open ("Start"));
        string line;
        // Each command's line is printed until input ends; the four caught kinds go to the error
        // stream and the loop goes on. An empty line yields no words, so words[0] throws
        // IndexOutOfRangeException.
        while ((line = Console.ReadLine ()) != null) {
            try {
                Console.WriteLine (Command (line));
            } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException || e is KeyNotFoundException) {
                Console.Error.WriteLine ("can't do \"" + line + "\": " + e.Message);
            }
        }
    }

    /// <summary>
    /// Opens a scene and runs its first frame. Returns the scene's line.
    /// </summary>
    public static string Open (string name) {
        Build (name);
        return Run ();
    }

    /// <summary>
    /// touch N X Y, touch 0, wait S, esc or click NAME. Each runs one frame and returns the scene's line.
    /// </summary>
    public static string Command (string line) {
        var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "touch") {
            Input.touchCount = int.Parse (words[1]);
            // Only a count above zero reads X and Y, so "touch 0" needs none and keeps the last
            // position.
            if (Input.touchCount > 0) {
                Input.mousePosition = new Vector3 (float.Parse (words[2]), float.Parse (words[3]), 0f);
            }
        } else if (words[0] == "wait") {
            // With timeScale 1, "wait 4" adds 4 seconds; at timeScale 0, "wait 20" adds nothing.
            Time.time += float.Parse (words[1]) * Time.timeScale;
        } else if (words[0] == "esc") {
            Input.keyDown = KeyCode.Escape;
        } else if (words[0] == "click") {
            // Only the current scene's buttons are known; "click Leave" on Start throws.
            if (!buttons.TryGetValue (words[1], out var button)) {
                throw new KeyNotFoundException (sceneName + " has no button " + words[1]);
            }
            // The handler runs before the frame, so a scene it asks for loads only after one more
            // frame of the current scene.
            button ();
        } else {
            throw new FormatException ("unknown command");
        }
        return Run ();
    }

    // Runs a frame, then loads the scene asked for during it and runs that scene's first frame.
    private static string Run () {
        Frame ();
        // Build clears the request, so the loop stops once a frame asks for no scene.
        while (SceneManager.requested != null) {
            Build (SceneManager.requested);
            Frame ();
        }

        var line = sceneName;
        // Objects are read in the order Build added them; an empty text leaves two spaces, as in
        // "LimitDistance  | LimitTime ", and only GameoverPage and Warn report shown or hidden.
        foreach (var gameObject in GameObject.scene) {
            var text = gameObject.GetComponent<Text> ();
            if (text != null) {
                line += " | " + gameObject.name + " " + text.text;
            }
            if (gameObject.name == "GameoverPage" || gameObject.name == "Warn") {
                line += " | " + gameObject.name + (gameObject.activeSelf ? " shown" : " hidden");
            }
        }
        return line;
    }

    private static void Frame () {
        // Every newly active component gets Start before any gets Update; started.Add is false
        // once started.
        foreach (var component in Active ()) {
            if (started.Add (component)) {
                Call (component, "Start");
            }
        }
        foreach (var component in Active ()) {
            Call (component, "Update");
        }
        // Cleared after Update so an "esc" counts for one frame.
        Input.keyDown = KeyCode.None;
    }

    private static List<MonoBehaviour> Active () {
        // ToList snapshots the objects, so ones created during Start or Update don't change the
        // list being walked.
        return GameObject.scene.Where (o => o.activeSelf).SelectMany (o => o.components).ToList ();
    }

    private static void Call (MonoBehaviour component, string message) {
        // Private methods count too; components without Start or Update, such as Text, are
        // skipped.
        component.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (component, null);
    }

    private static void Build (string name) {
        sceneName = name;
        // State is replaced before any Add, since each new GameObject joins GameObject.scene and
        // must land in the new list.
        SceneManager.requested = null;
        GameObject.scene = new List<GameObject> ();
        started = new HashSet<MonoBehaviour> ();
        buttons = new Dictionary<string, Action> ();

        if (name == "Start") {
            buttons["StartButton"] = Add ("StartButton").AddComponent<SceneChanging> ().StartButton;
            var limitRecord = Add ("LimitRecord");
            limitRecord.AddComponent<Text> ();
            limitRecord.AddComponent<DisplayRecord> ().mode = 0;
            var unlimitRecord = Add ("UnlimitRecord");
            unlimitRecord.AddComponent<Text> ();
            unlimitRecord.AddComponent<DisplayRecord> ().mode = 1;
        } else if (name == "Menu") {
            var menu = Add ("Menu").AddComponent<SceneChanging> ();
            buttons["LimitMode"] = menu.LimitMode;
            buttons["UnlimitMode"] = menu.UnlimitMode;
        } else if (name == "LimitMode") {
            Add ("LimitDistance").AddComponent<Text> ();
            Add ("LimitTime").AddComponent<Text> ();
            var limitMode = Add ("LimitMode").AddComponent<LimitMode> ();
            limitMode.gameoverPage = Add ("GameoverPage");
            buttons["Leave"] = limitMode.Leave;
            buttons["BackToGame"] = limitMode.BackToGame;
            buttons["ShowRewardedAd"] = Add ("AdButton").AddComponent<UnityAdsLimit> ().ShowRewardedAd;
        } else if (name == "UnlimitMode") {
            Add ("UnlimitDistance").AddComponent<Text> ();
            var unlimitMode = Add ("UnlimitMode").AddComponent<UnlimitMode> ();
            unlimitMode.warn = Add ("Warn");
            buttons["Leave"] = unlimitMode.Leave;
            buttons["ShowRewardedAd"] = Add ("AdButton").AddComponent<UnityAdsUnlimit> ().ShowRewardedAd;
        }
    }

    // An object named and tagged as the scripts look it up.
    private static GameObject Add (string name) {
        // Tag equals name so FindGameObjectWithTag finds the object by name while active.
        return new GameObject (name) { tag = name };
    }
}
