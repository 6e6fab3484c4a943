using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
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

    // A script whose flags another script reads, not running itself.
    protected static T Idle<T>() where T : MonoBehaviour, new()
    {
        T script = Make<T>(typeof(T).Name);
        script.enabled = false;
        return script;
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

    // Sets a field as the scene does, private serialized ones too.
    protected static void Wire(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    protected static ExitGame Pause(TwilightAnimation hero)
    {
        ExitGame pause = Make<ExitGame>("Pause");
        pause.Twy = hero;
        pause.Ask3 = new GameObject("Pause question");
        return pause;
    }

    // A script that types a text out, with its click, text box, menu and the pause script.
    protected static T Typed<T>(TwilightAnimation hero, ExitGame pause, params string[] text) where T : MonoBehaviour, new()
    {
        T script = Make<T>(typeof(T).Name);
        script.gameObject.AddComponent<AudioSource>();
        Wire(script, "pik", Clip(0.05f));
        Wire(script, "placetext", Make<Text>("Text"));
        Wire(script, "Menu", new GameObject("Menu"));
        Wire(script, "Exiting", pause);
        Wire(script, "text", text);
        if (hero != null)
        {
            Wire(script, "MayGo", hero);
        }
        return script;
    }

    protected static FindingThingScript Thing(TwilightAnimation hero, ExitGame pause, MovingControllerAndroid joystick, params string[] text)
    {
        FindingThingScript thing = Typed<FindingThingScript>(hero, pause, text);
        thing.Joystic = joystick;
        thing.Thing = new GameObject("Highlight");
        return thing;
    }

    protected static StoryImportantThing Story(TwilightAnimation hero, ExitGame pause, MovingControllerAndroid joystick, string name)
    {
        StoryImportantThing story = Typed<StoryImportantThing>(hero, pause, "It is ", name);
        story.Joystic = joystick;
        story._name = name;
        story.Thing = new GameObject("Highlight");
        story.Ask = new GameObject("Question");
        story.OriginalThing = new GameObject(name);
        return story;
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
