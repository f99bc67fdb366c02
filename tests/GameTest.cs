using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program of example/ in this process, as a player would type it: each test starts the
/// app anew with a save file and a remote settings file of its own, and reads what it prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string _Dir = Directory.CreateTempSubdirectory("race").FullName;
    private readonly StringWriter _Out = new StringWriter();
    private readonly TextWriter _Console = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(_Dir, "save.prefs"));
        Environment.SetEnvironmentVariable("REMOTE_SETTINGS_FILE", Path.Combine(_Dir, "remote.txt"));
        Console.SetOut(_Out);
    }

    public void Dispose()
    {
        Console.SetOut(_Console);
        Directory.Delete(_Dir, true);
    }

    /// <summary>Runs the commands and returns what the program printed meanwhile.</summary>
    protected string Run(params string[] commands)
    {
        int from = _Out.GetStringBuilder().Length;
        foreach (string c in commands)
        {
            Program.Command(c);
        }
        return _Out.ToString().Substring(from);
    }

    protected void Remote(string settings)
    {
        File.WriteAllText(Path.Combine(_Dir, "remote.txt"), settings);
    }

    /// <summary>Starts the app anew and waits for the main menu; returns what it printed.</summary>
    protected string Launch()
    {
        int from = _Out.GetStringBuilder().Length;
        Program.Start(7);
        Run("wait 2.1");
        return _Out.ToString().Substring(from);
    }

    /// <summary>New game from the main menu, the tap to start and the countdown.</summary>
    protected string Race()
    {
        return Run("press MainMenu.NewGame_Btn", "wait 0.1", "press Ingame_Menu.Btn_StartGame", "wait 4.2");
    }

    protected static bool IsShown(string name)
    {
        return Engine.All.Any(o => o.name == name && o.activeInHierarchy);
    }

    protected static Player_Vehicle Player => Player_Vehicle.instance;
    protected static VehicleInfo Car => Player.Vehicles[PlayerMainInfo.VehicleIndex];

    /// <summary>Puts a pooled object where the car is, for one frame.</summary>
    protected string Meet(Transform thing)
    {
        thing.position = Car.transform.position;
        thing.gameObject.SetActive(true);
        return Run("wait 0.02");
    }

    /// <summary>Drives into an obstacle, then waits out the hurt time.</summary>
    protected string Crash()
    {
        Transform obstacle = GroundGenerator.instance.Obstacles.GetChild(0);
        string printed = Meet(obstacle);
        obstacle.gameObject.SetActive(false);
        return printed + Run("wait 1.1");
    }

    /// <summary>Crashes until the car is gone, then waits for the in-game menu.</summary>
    protected string Die()
    {
        string printed = "";
        for (int hit = 0; hit < 10 && Car.gameObject.activeSelf; hit++)
        {
            printed += Crash();
        }
        return printed + Run("wait 0.5");
    }
}
