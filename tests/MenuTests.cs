/*
 * Tests call the menu button methods directly on the touch menu and the classic menu. They check
 * the panels shown, the PlayerPrefs keys, the loaded scene, and the save and settings files in
 * DataFolder.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The touch main menu (ConsosAndroid) and the classic main menu (menuscript), driven
// by the methods their buttons call.
public class MenuTests : SceneTest
{
    /// <summary>
    /// scenes.sv holds the save line and settings.set the difficulty digit.
    /// </summary>
    readonly string saveFile = Path.Combine(DataFolder, "scenes.sv");
    readonly string settingsFile = Path.Combine(DataFolder, "settings.set");

    [Fact]
    public void TouchMenuSetsUpAndStartsANewGame()
    {
        ConsosAndroid menu = Build<ConsosAndroid>();
        // Opening settings swaps panel one for panel two; cancelling swaps back and still stores
        // both slider values and a pik key.
        menu.InitiateSettings();
        Assert.True(menu.two.activeSelf);
        Assert.False(menu.one.activeSelf);
        menu.SoundVolume.value = 0.3f;
        menu.MusicVolume.value = 0.7f;
        menu.CancelSettings();
        Assert.True(menu.one.activeSelf);
        Assert.False(menu.two.activeSelf);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("SoundVolume"));
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.True(PlayerPrefs.HasKey("pik"));

        PlayerPrefs.SetInt("Rarity", 1);
        // A new game shows the loading screen, creates LevelsSave, sets Rarity back to 0, leaves
        // the other item keys absent and loads scene 1.
        menu.starting();
        Assert.False(menu.one.activeSelf);
        Assert.True(menu.loading.activeSelf);
        Assert.True(PlayerPrefs.HasKey("LevelsSave"));
        Assert.Equal(0, PlayerPrefs.GetInt("Rarity"));
        foreach (string item in new[] { "Rainbow", "Fluttershy", "Pinkie", "Applejack" })
        {
            Assert.False(PlayerPrefs.HasKey(item));
        }
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void TouchMenuContinuesOnlyFromASave()
    {
        ConsosAndroid menu = Build<ConsosAndroid>();
        menu.PikaPika.isOn = true;
        menu.CancelSettings();
        Assert.Equal(1, PlayerPrefs.GetInt("pik"));
        // The Continue button is checked each frame, so it stays hidden until LevelsSave exists
        // and shows one frame after it is set.
        Engine.Frame();
        Assert.False(menu.ContinueButton.activeSelf);

        PlayerPrefs.SetInt("LevelsSave", 3);
        Engine.Frame();
        Assert.True(menu.ContinueButton.activeSelf);
        // Continue keeps the saved level 3 and loads scene 1.
        menu.Continue();
        Assert.True(menu.loading.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelsSave"));
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void ClassicMenuOpensPanelsAndStartsTheGame()
    {
        menuscript menu = Build<menuscript>();
        // The classic menu's first frame shows and unlocks the cursor.
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        Engine.Frame();
        Assert.False(menu.Really.activeSelf);
        Assert.False(menu.Settings.activeSelf);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        // Settings and the confirm panel hide each other, and Not closes the confirm panel.
        menu.Setting();
        Assert.True(menu.Settings.activeSelf);
        menu.TryPlay();
        Assert.True(menu.Really.activeSelf);
        Assert.False(menu.Settings.activeSelf);
        menu.Setting();
        Assert.False(menu.Really.activeSelf);
        menu.TryPlay();
        menu.Not();
        Assert.False(menu.Really.activeSelf);

        // Play loads scene 2 and empties scenes.sv; with DataFolder deleted, Play creates the file
        // again.
        menu.Load();
        Assert.Equal(3, Scene);
        File.WriteAllText(saveFile, "Scene 3 is Ready");
        menu.Play();
        Assert.Equal(2, Scene);
        Assert.Equal(0, new FileInfo(saveFile).Length);
        File.WriteAllText(saveFile, "Scene 2 is Ready");
        Directory.Delete(DataFolder, true);
        menu.Play();
        Assert.True(File.Exists(saveFile));

        bool quit = false;
        // Exit is checked through Application.quitting.
        Application.quitting += () => quit = true;
        menu.Exit();
        Assert.True(quit);
    }

    [Fact]
    public void DifficultyFollowsTheSlidersQuarter()
    {
        menuscript menu = Build<menuscript>();
        // A value on a quarter boundary falls to the lower level: 0.25 gives 1, 0.26 and 0.5 give
        // 2, 0.6 gives 3 and 1 gives 4, with the matching label.
        var quarters = new (float value, string digit, string label)[]
        {
            (0.25f, "1", "Очень легкий. Точно уж сможешь"),
            (0.26f, "2", "Чуть посложнее легкого."),
            (0.5f, "2", "Чуть посложнее легкого."),
            (0.6f, "3", "Нормальный. Как раз для тебя."),
            (1f, "4", "Как задумано изначально."),
        };
        foreach (var quarter in quarters)
        {
            menu.Slider.value = quarter.value;
            menu.SetSetting();
            Engine.Frame();
            Assert.Equal(new[] { quarter.digit }, File.ReadAllLines(settingsFile));
            Assert.Equal(quarter.label, menu.Text.text);
        }
    }
}
