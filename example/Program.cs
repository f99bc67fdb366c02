using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part and no more. It builds the three scenes (Scenes), loads scene 0,
/// and reads one command a line: wait S, tap, press Class.Method, hide Name, show.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Run(Console.In);
    }

    /// <summary>Starts the game and runs the commands until the input ends or the game quits.</summary>
    public static void Run(TextReader input)
    {
        Start();
        string line;
        while (!Engine.Quit && (line = input.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>Launches the app anew and runs its first frame, which builds scene 0.</summary>
    public static void Start(int? seed = null)
    {
        Engine.Launch(seed, typeof(MainMenu).Assembly);
        SceneManager.Register(0, Scenes.LoadScreen);
        SceneManager.Register(1, Scenes.MainMenu);
        SceneManager.Register(2, Scenes.Race);
        SceneManager.LoadSceneAsync(0);
        Engine.Frame();
    }

    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words.Length == 0 ? "" : words[0])
        {
            case "":
                break;
            case "wait":
                Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "tap":
                Engine.Tap();
                Engine.Frame();
                break;
            case "press":
                Press(arg);
                break;
            case "hide":
                GameObject panel = Engine.All.FirstOrDefault(g => g.name == arg && g.activeInHierarchy);
                if (panel == null) { Console.WriteLine("no panel " + arg); }
                else { panel.SetActive(false); }
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: wait S | tap | press Class.Method | hide Name | show");
                break;
        }
    }

    /// <summary>Runs S seconds of frames of 1/60 s, or fewer when the game quits.</summary>
    public static void Wait(float seconds)
    {
        for (int i = Mathf.RoundToInt(seconds * 60f); i > 0 && !Engine.Quit; i--)
        {
            Engine.Frame();
        }
    }

    /// <summary>A button: calls the public method on the live, active component of that class.</summary>
    private static void Press(string target)
    {
        string[] parts = target.Split('.');
        MonoBehaviour script = parts.Length == 2 ? Engine.Active<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == parts[0]) : null;
        MethodInfo method = script?.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
        if (method == null) { Console.WriteLine("no button " + target); }
        else { method.Invoke(script, null); }
    }

    /// <summary>Prints each active Text and Image, with its colour where that isn't white.</summary>
    private static void Show()
    {
        foreach (Component c in Engine.Active<Component>())
        {
            if (c is Text t) { Console.WriteLine(t.name + ": " + t.text + Tint(t.color)); }
            else if (c is Image i) { Console.WriteLine(i.name + ": fill " + i.fillAmount.ToString("F2") + Tint(i.color)); }
        }
    }

    private static string Tint(Color c) => c == Color.white ? "" : " " + c;
}
