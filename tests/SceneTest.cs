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

    protected static AudioClip Clip(float seconds)
    {
        return AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);
    }

    // The hero as a level holds it, free to walk.
    protected static TwilightAnimation Hero()
    {
        GameObject hero = new GameObject("Hero");
        hero.AddComponent<Rigidbody2D>();
        hero.AddComponent<SpriteRenderer>();
        hero.AddComponent<Animator>();
        hero.AddComponent<AudioSource>();
        TwilightAnimation walk = hero.AddComponent<TwilightAnimation>();
        walk.Steps = new[] { Clip(0.1f), Clip(0.1f) };
        walk.maygo = true;
        return walk;
    }

    // The camera at the origin, 108 pixels a unit, and the joystick panel with its knob.
    protected static MovingControllerAndroid Joystick(params TwilightAnimation[] heroes)
    {
        Make<Camera>("Camera").transform.position = new Vector3(0, 0, -10);
        MovingControllerAndroid joystick = Make<MovingControllerAndroid>("Joystick");
        joystick.Twilight = heroes;
        joystick.controlPanel = new GameObject("Panel");
        joystick.controlPipka = new GameObject("Knob").transform;
        joystick.controlPipka.SetParent(joystick.controlPanel.transform);
        return joystick;
    }

    protected static Vector3 Pixel(float x, float y)
    {
        return new Vector3(960 + x * 108, 540 + y * 108, 0);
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
