/*
 * Handles the main menu. It toggles the settings and confirm-play panels so only one is open,
 * starts a new game in scene 2 after recreating the save file, loads scene 3, quits, and writes
 * the slider's difficulty to the settings file. Each frame it frees the cursor and shows the label
 * for the slider's current quarter.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class menuscript : MonoBehaviour
    {
	public GameObject Really;
	public GameObject Settings;
	public Slider Slider;
	public Text Text;
	
	void Start ()
	{
		Really.SetActive(false);
		Settings.SetActive(false);
	}
	public void Setting()
	{
		if(Really.activeSelf)
		{Really.SetActive(false);}
		
		Settings.SetActive(!Settings.activeSelf);
		
		FileInfo settings = new FileInfo("theStickAlpha-remastered_Data/settings.set");
			if (!settings.Exists) 
			{ settings.Directory.Create(); settings.Create().Close(); }
	}
	public void TryPlay()
	{
		Really.SetActive(true);
		if(Settings.activeSelf)
		{Settings.SetActive(false);}
	}
	public void Not()
	{
		Really.SetActive(false);
	}
	public void Play()
	{
		// LoadScene finishes later in the frame, so the file work below still runs.
		SceneManager.LoadScene(2);
		
		FileInfo SV = new FileInfo("theStickAlpha-remastered_Data/scenes.sv");
		if (SV == null)
			{SV.Create();}
		else
		{
			// Deleting and recreating the file leaves an empty save for the new game.
			SV.Directory.Create();
			SV.Delete();
			SV.Create().Close();
		}
	}
	public void Load()
	{
		FileInfo SV = new FileInfo("theStickAlpha-remastered_Data/scenes.sv");
		if (SV == null)
			SV.Create();

		SceneManager.LoadScene(3);
	}
	public void Exit()
	{
		Application.Quit();
	}
	public void SetSetting()
	{Directory.CreateDirectory("theStickAlpha-remastered_Data");
		StreamWriter settingsFile = new StreamWriter("theStickAlpha-remastered_Data/settings.set");
		// Splits the slider range into quarters. For example, 0.6 falls in (0.5, 0.75] and writes
		// "3".
		if(Slider.value<=0.25){settingsFile.WriteLine("1");}
		if(Slider.value>0.25&&Slider.value<=0.50){settingsFile.WriteLine("2");}
		if(Slider.value>0.50&&Slider.value<=0.75){settingsFile.WriteLine("3");}
		if(Slider.value>0.75&&Slider.value<=1.00){settingsFile.WriteLine("4");}
		settingsFile.Close();
	}
	void Update ()
	{
		Cursor.visible=true;
		Cursor.lockState=CursorLockMode.None;
		if(Slider.value<=0.25){Text.text="Очень легкий. Точно уж сможешь";}
		if(Slider.value>0.25&&Slider.value<=0.50){Text.text="Чуть посложнее легкого.";}
		if(Slider.value>0.50&&Slider.value<=0.75){Text.text="Нормальный. Как раз для тебя.";}
		if(Slider.value>0.75&&Slider.value<=1.00){Text.text="Как задумано изначально.";}
    }
}
