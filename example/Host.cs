/*
 * Runs the game as a console program. Boot resets the runtime, points the data path at a folder,
 * registers the prefabs and the five scene builders, loads the splash and runs one frame. Main
 * then reads lines until quit is requested or input ends, and Run turns each line into a button
 * click, a press, a frame wait or a printed view of the scene. Every command that changes state
 * ends by running frames, so a following show sees the result.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console host standing where the Unity player does: it registers the assets, builds each scene
/// in code when it is loaded, starts at the splash, runs frames of 1/60 s and reads typed commands.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        // The data folder is the first argument, or save when none is given.
        Boot(args.Length > 0 ? args[0] : "save");
        string line;
        while (!Runtime.QuitRequested && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>A fresh engine on the given data folder, at the splash.</summary>
    public static void Boot(string dataFolder)
    {
        Runtime.Reset();
        // CreateDirectory does nothing if the folder already exists, and the full path is stored
        // rather than the relative one.
        Directory.CreateDirectory(dataFolder);
        Application.persistentDataPath = Path.GetFullPath(dataFolder);
        Screen.width = 1280;
        Screen.height = 720;
        // Prefabs are registered before any scene is added or loaded, since the scene builders
        // read them.
        Prefabs.Register();
        Runtime.AddScene("Splash", Scenes.Splash);
        Runtime.AddScene(TheConstDefine.NAME_SCENE_MENU, Scenes.Menu);
        Runtime.AddScene(TheConstDefine.NAME_SCENE_WORLD_SELECTION, Scenes.WorldSelection);
        Runtime.AddScene(TheConstDefine.NAME_SCENE_LEVEL_SELECTION, Scenes.LevelSelection);
        Runtime.AddScene(TheConstDefine.NAME_SCENE_GAMEPLAY, Scenes.Gameplay);
        Runtime.LoadSceneNow("Splash");
        // One frame runs before the first command is read.
        Runtime.Frame();
    }

    /// <summary>One command: click NAME, tap X Y, drag X1 Y1 X2 Y2, wait SECONDS, show or quit.</summary>
    public static void Run(string line)
    {
        // Repeated spaces are dropped, and a blank line does nothing.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Parses with invariant culture, so 0.5 reads the same on any locale; a missing or
        // malformed number throws.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "click":
                // Everything after click is the name, so names containing spaces work.
                string name = line.Trim().Substring(5).Trim();
                // Clicks the first active object with that name that has a Button; inactive or
                // button-less objects with the same name are skipped.
                Button button = Runtime.Objects.Where(go => go.name == name && go.activeInHierarchy)
                    .Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null);
                if (button == null) Runtime.Output.WriteLine("No active button " + name);
                else button.onClick.Invoke();
                // A frame runs whether or not a button was found.
                Runtime.Frame();
                break;
            case "tap":
                // A tap is a press and a release at the same point.
                Press(new Vector2(F(1), F(2)), new Vector2(F(1), F(2)));
                break;
            case "drag":
                Press(new Vector2(F(1), F(2)), new Vector2(F(3), F(4)));
                break;
            case "wait":
                Wait(F(1));
                break;
            case "show":
                Show();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Runtime.Output.WriteLine("Commands: click NAME, tap X Y, drag X1 Y1 X2 Y2, wait SECONDS, show, quit");
                break;
        }
    }

    /// <summary>
    /// Each half is followed by a frame, so a tap or drag takes two frames.
    /// </summary>
    static void Press(Vector2 from, Vector2 to)
    {
        Input.Press(from);
        Runtime.Frame();
        Input.Release(to);
        Runtime.Frame();
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds / FrameStep, rounded: at 1/60 s, wait 1 runs 60 frames and
        // wait 0.01 runs 1. The loop stops early once quit is requested.
        for (int i = 0; i < Math.Round(seconds / Runtime.FrameStep) && !Runtime.QuitRequested; i++)
            Runtime.Frame();
    }

    /// <summary>Prints each active text, each sprite by name, and where tappable objects stand.</summary>
    public static void Show()
    {
        Runtime.Output.WriteLine("== " + Runtime.SceneName + " ==");
        // Walks a snapshot of the objects, printing each root and its subtree.
        foreach (GameObject go in Runtime.Objects.ToArray())
            if (go.transform.parent == null) Show(go, 0);
    }

    static void Show(GameObject go, int depth)
    {
        // An inactive object hides its whole subtree.
        if (!go.activeInHierarchy) return;
        string parts = "";
        // Each component adds at most one part. Colors show only when not white, and fill only
        // below 1; for example, 0.456 prints as fill 0.46.
        foreach (Component c in go.GetComponents<Component>())
            parts += c switch
            {
                Text t => " \"" + t.text + "\"",
                TextMesh m => " \"" + m.text + "\"",
                Image i when i.sprite != null => " [" + i.sprite.name + (i.color == Color.white ? "" : " " + i.color) + (i.fillAmount < 1 ? " fill " + i.fillAmount.ToString("0.##") : "") + "]",
                SpriteRenderer s when s.sprite != null => " <" + s.sprite.name + (s.color == Color.white ? "" : " " + s.color) + ">",
                Button => " (button)",
                AudioSource a when a.clip != null => " {" + a.clip.name + (a.isPlaying ? " playing" : "") + (a.mute ? " muted" : "") + "}",
                Collider2D => " tap " + (Vector2)go.transform.position,
                Camera => " camera at " + (Vector2)go.transform.position,
                _ => "",
            };
        // Objects with no parts print nothing, but their children are still walked and indented
        // one level deeper.
        if (parts != "") Runtime.Output.WriteLine(new string(' ', depth * 2) + go.name + ":" + parts);
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1);
    }
}
