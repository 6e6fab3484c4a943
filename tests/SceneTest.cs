using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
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

    // The script on an object with an AudioSource, each of its empty public object, transform,
    // sprite, clip, sprite renderer and UI fields given a new one named after the field, as a scene
    // holds them.
    protected static T Build<T>() where T : MonoBehaviour, new()
    {
        T script = Make<T>(typeof(T).Name);
        script.gameObject.AddComponent<AudioSource>();
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            Type type = field.FieldType;
            object part = null;
            if (type == typeof(GameObject))
            {
                part = new GameObject(field.Name);
            }
            else if (type == typeof(Transform))
            {
                part = new GameObject(field.Name).transform;
            }
            else if (type == typeof(Sprite))
            {
                part = new Sprite();
            }
            else if (type == typeof(AudioClip))
            {
                part = Clip(0.05f);
            }
            else if (type == typeof(SpriteRenderer) || type.Namespace == "UnityEngine.UI")
            {
                part = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(new GameObject(field.Name), null);
            }
            if (part != null && field.GetValue(script) == null)
            {
                field.SetValue(script, part);
            }
        }
        return script;
    }

    // A script whose flags another script reads, not running itself.
    protected static T Idle<T>() where T : MonoBehaviour, new()
    {
        T script = Make<T>(typeof(T).Name);
        script.enabled = false;
        return script;
    }

    protected static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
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
        MovingControllerAndroid joystick = Build<MovingControllerAndroid>();
        joystick.Twilight = heroes;
        joystick.controlPipka.SetParent(joystick.controlPanel.transform);
        return joystick;
    }

    protected static Vector3 Pixel(float x, float y)
    {
        return new Vector3(960 + x * 108, 540 + y * 108, 0);
    }

    // Sets a field as the scene does, private serialized ones too.
    protected static void Wire(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    protected static ExitGame Pause(TwilightAnimation hero)
    {
        ExitGame pause = Build<ExitGame>();
        pause.Twy = hero;
        return pause;
    }

    // A script that types a text out, with the hero it holds (if any) and the pause script.
    protected static T Typed<T>(TwilightAnimation hero, ExitGame pause, params string[] text) where T : MonoBehaviour, new()
    {
        T script = Build<T>();
        Wire(script, "Exiting", pause);
        Wire(script, "text", text);
        if (hero != null)
        {
            Wire(script, "MayGo", hero);
        }
        return script;
    }

    // The hero walks into the script's trigger and the player clicks it.
    protected static void EnterAndClick(Component script, Collider2D body = null)
    {
        script.gameObject.SendMessage("OnTriggerEnter2D", body);
        script.gameObject.SendMessage("OnMouseDown");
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
        get { return SceneManager.GetActiveScene().buildIndex; }
    }
}

// A level with the hero, the pause menu and the joystick.
public abstract class LevelTest : SceneTest
{
    protected readonly TwilightAnimation hero;
    protected readonly ExitGame pause;
    protected readonly MovingControllerAndroid joystick;

    protected LevelTest()
    {
        hero = Hero();
        pause = Pause(hero);
        joystick = Joystick(hero);
    }
}
