/*
 * Base for the game's xUnit tests: each test gets its own temporary data folder and captured
 * console output that assertions can search, and Dispose undoes both. Launch and StartRun drive
 * the game by text commands passed to Program.Do, and the getters find objects by name or reach
 * the game's singletons.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is shared: tests run one at a time, each from a fresh engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    readonly TextWriter console = Console.Out;
    /// <summary>
    /// Not readonly: a test may put a new writer here and point Console at it, so later checks see
    /// only later lines.
    /// </summary>
    protected StringWriter output = new StringWriter();

    protected GameTest()
    {
        Directory.CreateDirectory(dataPath);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(dataPath, true);
    }

    protected string SaveFile => Path.Combine(dataPath, "Persist.period");

    // Launches the game and waits out the opening fade.
    protected void Launch()
    {
        Scenes.Launch(dataPath);
        Do("wait 1.1");
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Do(command);
    }

    protected void StartRun(string mode = "ExtremeButton")
    {
        Launch();
        Do("click TitleButton", "wait 1", "click " + mode, "wait 1", "touch Ground");
    }

    protected static GameObject Get(string name) => Program.Find(name);

    protected static T Get<T>(string name) => Get(name).GetComponent<T>();

    protected static bool Shown(string name) => Get(name).activeInHierarchy;

    protected static bool Clickable(string name) => Shown(name) && Get<Button>(name).IsInteractable();

    protected static GameplayController Game => GameplayController.instance;

    protected static PlayerBehaviour Player => Game.thePlayer;

    protected static SavedData Saved => PlayerData.Instance._SavedData;

    /// <summary>
    /// Reads the save file from disk, so it shows only what the game has written, unlike Saved,
    /// which is the in-memory data.
    /// </summary>
    protected SavedData SavedFile => JsonUtility.FromJson<SavedData>(File.ReadAllText(SaveFile));
}
