using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Tests share the engine's static state: each starts from empty PlayerPrefs (in a folder of its
// own, not the player's) and the example's fresh MainScreen, and drives it with the example's
// typed commands.
public abstract class GameTest
{
    static GameTest()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "maze-tests"));
        Scenes.Register();
    }

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
        Input.touches = new Touch[0];
        CrossPlatformInputManager.SetAxis("Mouse Y", 0);
        Time.timeScale = 1;
        Engine.quit = false;
        OpenMenu();
    }

    // Opens the menu as a new run of the game does, reading PlayerPrefs anew.
    protected static void OpenMenu()
    {
        if (MusicManager.Instance != null)
            UnityEngine.Object.Destroy(MusicManager.Instance.gameObject);
        Engine.Load("MainScreen");
    }

    protected static void StartLevel(int level)
    {
        MazeInfo.level = level;
        Engine.Load("Maze");
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Host.Run(line);
    }
}
