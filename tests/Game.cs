/*
 * Starts the game for a test in its own temporary data folder and gives tests helpers to drive it
 * by Program.Execute command lines and to read scene objects, guards and saved files. Tests run
 * one at a time because the platform, data path and joystick mode live in shared static state.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game, started as the example starts it, in a fresh data folder.
/// </summary>
public sealed class Game : IDisposable
{
    /// <summary>
    /// Each instance gets a fresh, uniquely named folder, so one test's saved files do not reach
    /// another; Dispose removes it.
    /// </summary>
    readonly string data = Directory.CreateTempSubdirectory("stealth").FullName;

    public Game(bool android = false, string joystick = "fixed")
    {
        // These are set before Engine.Start because the main menu reads and writes its files in
        // the data path on first start.
        Application.persistentDataPath = data;
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        Scenes.joystick = joystick;
        Scenes.Register();
        Engine.Start("MainMenu");
    }

    /// <summary>
    /// The first level, entered from the main menu through the level selection.
    /// </summary>
    public static Game Level(bool android = false, string joystick = "fixed")
    {
        Game game = new Game(android, joystick);
        // The trailing 1 picks the first level's panel, as 2 picks the second in
        // LevelSelectionTests.
        game.Do("click Play", "click Panel_level(Clone) 1");
        return game;
    }

    public void Do(params string[] lines)
    {
        Array.ForEach(lines, Program.Execute);
    }

    public static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static T Get<T>(string name) where T : class
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static Vector3 At(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    public static NavMeshAgent Guard(int index)
    {
        // Guards are the children of Ennemys in child order, so index 0 is its first child.
        return Find("Ennemys").transform.GetChild(index).GetComponent<NavMeshAgent>();
    }

    public string Saved(string file)
    {
        return File.ReadAllText(Path.Combine(data, file));
    }

    public GameSettings Settings
    {
        // Parses the file again on each read, so it shows what the game last saved rather than an
        // object held in memory.
        get { return JsonUtility.FromJson<GameSettings>(Saved("gameData.txt")); }
    }

    public void Dispose()
    {
        // Deletes recursively, taking every settings and level file the run wrote.
        Directory.Delete(data, true);
    }
}
