/*
 * Button handlers for a touch main menu: panel one is the menu and panel two is settings, swapped
 * by InitiateSettings and CancelSettings. CancelSettings also writes the slider and toggle values
 * into PlayerPrefs. starting resets progress keys before loading scene 1, while Continue loads it
 * unchanged. Update shows ContinueButton whenever a LevelsSave key exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ConsosAndroid : MonoBehaviour
{
    public GameObject one;
    public GameObject two;
    public GameObject loading;
    public GameObject ContinueButton;
    public Slider SoundVolume;
    public Slider MusicVolume;
    public Toggle PikaPika;
    public string waythings;
    public void InitiateSettings()
    {
        two.SetActive(true);
        one.SetActive(false);
    }
    public void Continue()
    {
        one.SetActive(false);
        loading.SetActive(true);
        SceneManager.LoadScene(1);
    }
    public void starting()
    {
        one.SetActive(false);
        loading.SetActive(true);
        // Writing LevelsSave also creates the key, so the Continue button appears from then on.
        PlayerPrefs.SetInt("LevelsSave", 0);
        // Each companion flag is zeroed only if already stored; a missing key already reads as 0
        // in CheckThings-style checks.
        if (PlayerPrefs.HasKey("Rainbow"))
        {
            PlayerPrefs.SetInt("Rainbow", 0);
        }
        if (PlayerPrefs.HasKey("Rarity"))
        {
            PlayerPrefs.SetInt("Rarity", 0);
        }
        if (PlayerPrefs.HasKey("Fluttershy"))
        {
            PlayerPrefs.SetInt("Fluttershy", 0);
        }
        if (PlayerPrefs.HasKey("Pinkie"))
        {
            PlayerPrefs.SetInt("Pinkie", 0);
        }
        if (PlayerPrefs.HasKey("Applejack"))
        {
            PlayerPrefs.SetInt("Applejack", 0);
        }
        SceneManager.LoadScene(1);
    }
    public void CancelSettings()
    {
        one.SetActive(true);
        two.SetActive(false);
        PlayerPrefs.SetFloat("SoundVolume", SoundVolume.value);
        PlayerPrefs.SetFloat("MusicVolume", MusicVolume.value);
        // The toggle is saved as 1 or 0 under pik, the same key the text console writes.
        if (PikaPika.isOn == true)
        {
            PlayerPrefs.SetInt("pik", 1);
        }
        else
        {
            PlayerPrefs.SetInt("pik", 0);
        }
    }
    private void Update()
    {
        if (PlayerPrefs.HasKey("LevelsSave"))
        {
            ContinueButton.SetActive(true);
        }
        else
        {
            ContinueButton.SetActive(false);
        }
    }
}
