/*
 * Drives the console main menu the way a player types. Type puts a line in the input field and
 * runs one frame. It then presses Return and runs ten more frames, and the tests check the console
 * text and the saved preferences. The constructor resets the engine to scene 0 and points the
 * menu's waythings at save.sv before the first frame, in which the engine calls the script's
 * Start.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The console main menu (ConsosScript), driven as a player types.
public class ConsoleMenuTests : SceneTest
{
    readonly ConsosScript menu;
    readonly string save = Path.Combine(DataFolder, "save.sv");

    public ConsoleMenuTests()
    {
        Engine.Reset(0);
        menu = Build<ConsosScript>();
        menu.waythings = save;
        Engine.Frame();
    }

    void Type(string line)
    {
        menu.InpF.text = line;
        Engine.Frame();
        Press(KeyCode.Return);
        Engine.Frames(10);
    }

    [Fact]
    public void CommandsSetUpTheGameAndStartIt()
    {
        Type("help");
        Assert.Contains("начать или start -- начать игру", menu.Consos.text);

        Type("настроить звуки");
        // A volume of 40 is stored under SoundVolume as 0.4. In the second test, 250 is refused
        // and nothing is stored.
        Type("громкость = 40");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("SoundVolume"));
        Assert.Contains("Звуки настроены.", menu.Consos.text);

        Type("настроить вверх");
        // The key pressed after the command is stored as its key code number, so Q is saved as
        // 113.
        Press(KeyCode.Q);
        Assert.Equal((int)KeyCode.Q, PlayerPrefs.GetInt("FonarKeyUp"));
        Type("настроить вниз");
        Press(KeyCode.P);
        Type("управление");
        Assert.Contains("Клавиши Q и P отвечают за поворот луча фонарика", menu.Consos.text);

        Type("выключить пикание");
        Assert.True(PlayerPrefs.HasKey("pik"));
        Assert.Equal(0, PlayerPrefs.GetInt("pik"));

        File.WriteAllText(save, "Scene 3 is Ready");
        Type("start");
        Assert.True(PlayerPrefs.HasKey("LevelsSave"));
        Assert.Equal(0, Scene);
        Seconds(1);
        Assert.Equal(1, Scene);
        Assert.Equal(0, new FileInfo(save).Length);
        // The menu leaves the save file empty after start, so this writes content back into it.
        File.WriteAllText(save, "Scene 1 is Ready");
    }

    [Fact]
    public void WrongInputIsRefused()
    {
        Type("настроить звуки");
        Type("громкость = 250");
        Assert.Contains("Произошла ошибка, повторите попытку снова.", menu.Consos.text);
        Assert.False(PlayerPrefs.HasKey("SoundVolume"));

        Type("настроить вверх");
        Press(KeyCode.W);
        Assert.Contains("Клавиша занята.", menu.Consos.text);
        Assert.False(PlayerPrefs.HasKey("FonarKeyUp"));

        Type("настроить что-то");
        Assert.Contains("Я хз, что ты там написал", menu.Consos.text);

        // Engine.Reset in the next test's constructor sets Application.quitting back to null, so
        // this handler does not outlive the test.
        bool quit = false;
        Application.quitting += () => quit = true;
        Type("exit");
        Assert.False(quit);
        Seconds(1);
        Assert.True(quit);
    }
}
