using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example program does, over an empty data folder of its own, and keeps what
/// it prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    protected readonly string dataPath = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Console.SetOut(output);
        Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        EngineHost.Reset();
        Directory.Delete(dataPath, true);
    }

    /// <summary>A fresh start of the program: splash screen, then the main menu with its intro done.</summary>
    protected void Start()
    {
        EngineHost.Reset();
        Scenes.Register();
        EngineHost.LoadFirstScene();
        Run("wait 6");
    }

    /// <summary>Runs the example's commands and returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) Program.Execute(command);
        return output.ToString().Substring(from);
    }

    protected string Show() { return Run("show"); }

    protected string Log { get { return output.ToString(); } }

    protected Scene Loaded { get { return (Scene)EngineHost.LoadedScene; } }

    protected static GameManager Game { get { return GameManager.Instance; } }

    /// <summary>Saves progress up to the given mission with the Skyhawk owned, then starts the program again.</summary>
    protected void Progress(int levelUnlocked, params int[] scores)
    {
        Game.LevelUnlocked = levelUnlocked;
        Game.spaceships[SpaceshipType.Skyhawk] = true;
        for (int i = 0; i < scores.Length; i++) Game.LevelScore[i] = scores[i];
        Game.SaveData();
        Start();
    }

    /// <summary>From the main menu: level select, the mission's panel, Start, the travel and the loading screen.</summary>
    protected void EnterMission(int mission, bool dialogue)
    {
        Run("click Continue", "wait 2", "click " + mission);
        if (!dialogue) Run("click Dialogue");
        Run("click Start", "wait 2.5", "wait 3", "click Tap", "wait 1");
    }

    protected static T Find<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(); }

    /// <summary>Holds the ship at the bottom centre, firing, with nothing able to hit it.</summary>
    protected void Shielded()
    {
        Find<SpaceshipController>().GetComponent<BoxCollider2D>().enabled = false;
        Run("touch 540 0");
    }

    /// <summary>Runs the game a second at a time until the condition holds or the time is up.</summary>
    protected bool RunUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t++)
        {
            if (condition()) return true;
            Run("wait 1");
        }
        return condition();
    }

    /// <summary>The save file as the game writes it: header, unlocked mission, ships, scores.</summary>
    protected (int unlocked, bool[] ships, int[] scores) SavedFile()
    {
        using (BinaryReader reader = new BinaryReader(File.OpenRead(Path.Combine(dataPath, "playerData.dat"))))
        {
            Assert.Equal("playerData", reader.ReadString());
            int unlocked = reader.ReadInt32();
            bool[] ships = Enumerable.Range(0, reader.ReadInt32()).Select(i => reader.ReadBoolean()).ToArray();
            int[] scores = Enumerable.Range(0, reader.ReadInt32()).Select(i => reader.ReadInt32()).ToArray();
            return (unlocked, ships, scores);
        }
    }
}
