// Does the engine's part for the game's first scene, the console main menu, on the terminal. It
// builds the scene's objects, runs frames, types each line of standard input into the input field
// (its keys pressed in that frame, Return in the next), runs one second of frames, and prints the
// console whenever it changes. It ends when the menu loads a scene or quits, or one second after the
// input ends.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

const string DataFolder = "theStickAlpha-remastered_Data";
const int FramesPerSecond = 50;

Directory.CreateDirectory(DataFolder);
Engine.Reset(0);
bool quit = false;
Application.quitting += () => quit = true;

GameObject console = new GameObject("Console");
ConsosScript menu = console.AddComponent<ConsosScript>();
menu.InpF = console.AddComponent<InputField>();
menu.Consos = console.AddComponent<Text>();
menu.waythings = Path.Combine(DataFolder, "scenes.sv");

string shown = string.Empty;
bool Run(int frames)
{
    for (int frame = 0; frame < frames; frame++)
    {
        Engine.Frame();
        if (menu.Consos.text != shown)
        {
            shown = menu.Consos.text;
            Console.WriteLine(shown);
            Console.WriteLine();
        }
        if (quit)
        {
            Console.WriteLine("The game asked to quit.");
            return false;
        }
        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            Console.WriteLine("Scene " + SceneManager.GetActiveScene().buildIndex + " was asked for.");
            return false;
        }
    }
    return true;
}

// Letters, digits, space and brackets have keys, whose codes are their lower-case characters.
bool HasKey(char c)
{
    return c is >= 'a' and <= 'z' or >= '0' and <= '9' or ' ' or '[' or ']';
}

// The scene starts before the player types.
Run(1);
string line;
while ((line = Console.ReadLine()) != null)
{
    menu.InpF.text = line;
    string keys = line.ToLowerInvariant();
    foreach (char c in keys)
    {
        if (HasKey(c))
        {
            Input.PressKey((KeyCode)c);
        }
    }
    bool running = Run(1);
    foreach (char c in keys)
    {
        Input.ReleaseKey((KeyCode)c);
    }
    Input.PressKey(KeyCode.Return);
    running = running && Run(1);
    Input.ReleaseKey(KeyCode.Return);
    if (!running || !Run(FramesPerSecond))
    {
        return;
    }
}
Run(FramesPerSecond);
