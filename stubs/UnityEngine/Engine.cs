// Stand-in for the game engine's API: the frame loop, time, randomness, saved preferences, scenes,
// quitting and the cursor. Own code written from the scripts' calls; see ../shared/engine.md and
// README.md. Engine is the host's side: it builds nothing, it runs the frames of the objects that
// the host has made.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<Component> components = new List<Component>();
        static bool unloading;

        internal static void Add(Component component)
        {
            components.Add(component);
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (Component component in components.ToArray())
            {
                if (component is T found)
                {
                    yield return found;
                }
            }
        }

        // Unloads every object and starts a new scene with this build index, with no input held.
        public static void Reset(int buildIndex)
        {
            components.Clear();
            unloading = false;
            SceneManager.active = new Scene(buildIndex);
            Input.Reset();
            Time.time = 0;
            Application.Reset();
        }

        public static void Frames(int count)
        {
            for (int frame = 0; frame < count; frame++)
            {
                Frame();
            }
        }

        // Start once where it is due, then FixedUpdate of all, the physics step, and Update of all.
        public static void Frame()
        {
            foreach (MonoBehaviour script in Live<MonoBehaviour>())
            {
                Begin(script);
            }
            foreach (MonoBehaviour script in Live<MonoBehaviour>())
            {
                Run(script, "FixedUpdate");
            }
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
            {
                if (body.gameObject.activeInHierarchy)
                {
                    body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
                }
            }
            foreach (MonoBehaviour script in Live<MonoBehaviour>())
            {
                Run(script, "Update");
            }
            Time.time += Time.deltaTime;
            Input.EndFrame();
            if (unloading)
            {
                components.Clear();
                unloading = false;
            }
        }

        internal static void Unload()
        {
            unloading = true;
        }

        /// <summary>
        /// Only Start is called when a script first runs. Unlike Unity, this loop never calls
        /// Awake, OnEnable or LateUpdate, and FixedUpdate runs once per frame instead of once per
        /// elapsed fixed step.
        /// </summary>
        static void Begin(MonoBehaviour script)
        {
            if (!script.started && script.isActiveAndEnabled)
            {
                script.started = true;
                Call(script, "Start", null);
            }
        }

        static void Run(MonoBehaviour script, string methodName)
        {
            if (script.isActiveAndEnabled)
            {
                Begin(script);
                Call(script, methodName, null);
            }
        }

        internal static void Call(MonoBehaviour script, string methodName, object value)
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return;
            }
            object[] arguments = method.GetParameters().Length == 1 ? new[] { value } : null;
            try
            {
                method.Invoke(script, arguments);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown by a script leaves Frame here with its own stack trace, and
                // the rest of that frame does not run. Unity logs such an exception and goes on.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // Each frame is a fixed 0.02 seconds here, so 50 frames make one second of Time.time.
            // In Unity, deltaTime is the measured length of the last frame.
            get { return 0.02f; }
        }

        public static float time { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            // Only the handlers run and the program goes on, while Unity's Quit ends the player
            // after raising this event.
            quitting?.Invoke();
        }

        internal static void Reset()
        {
            quitting = null;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState = CursorLockMode.None;
    }

    // Kept in a file in the working folder, one "key, type, value" line each, written on each change.
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, object> values;
        static string loadedFrom;

        static Dictionary<string, object> Values
        {
            get
            {
                string path = Path.GetFullPath(FileName);
                if (path != loadedFrom)
                {
                    loadedFrom = path;
                    values = new Dictionary<string, object>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            string[] parts = line.Split('\t');
                            values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture) : (object)float.Parse(parts[2], CultureInfo.InvariantCulture);
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public static float GetFloat(string key)
        {
            return Values.TryGetValue(key, out object value) && value is float number ? number : 0f;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string type = pair.Value is int ? "int" : "float";
                lines.Add(pair.Key + "\t" + type + "\t" + ((IFormattable)pair.Value).ToString(null, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(loadedFrom, lines);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(int buildIndex)
        {
            this.buildIndex = buildIndex;
        }

        public int buildIndex { get; }
    }

    // No scene is built: the requested index becomes the active scene, and the current objects are
    // unloaded at the end of the frame.
    public static class SceneManager
    {
        internal static Scene active;

        public static void LoadScene(int sceneBuildIndex)
        {
            // GetActiveScene gives the new index at once, in the same frame. Unity switches the
            // active scene only when the load finishes in a later frame.
            active = new Scene(sceneBuildIndex);
            Engine.Unload();
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}
