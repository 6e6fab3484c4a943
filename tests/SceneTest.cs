using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh level (scene 4) with no preferences, in a temporary working folder that holds the game's
// data folder, as the installed game has it beside it.
public abstract class SceneTest
{
    protected const string DataFolder = "theStickAlpha-remastered_Data";

    static SceneTest()
    {
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        Directory.CreateDirectory(DataFolder);
    }

    protected SceneTest()
    {
        Engine.Reset(4);
        PlayerPrefs.DeleteAll();
    }

    protected static T Make<T>(string name = "object") where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    protected static void Seconds(float seconds)
    {
        Engine.Frames((int)Math.Round(seconds / Time.deltaTime));
    }

    protected static void Press(KeyCode key)
    {
        Input.PressKey(key);
        Engine.Frame();
        Input.ReleaseKey(key);
    }

    protected static int Scene
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex; }
    }
}
