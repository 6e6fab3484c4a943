/*
 * Plays a closing dialogue, then loads the scene whose build index is NextScene. An ExitLocation
 * is needed on the same object: once MainIf is finished, that component's fluttershy flag is set,
 * and when its tryexit flag is also set the dialogue starts. The text advances one element every
 * 0.2 seconds with a click sound. It waits 2.8 seconds at pause indices and empties at clear
 * indices, and a click rushes to the next pause. Nothing advances while Exiting.quiting is true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FluttershyExitScript : MonoBehaviour
{
    public FindingThingScript MainIf;
    public GameObject Background;
    public GameObject OtherText;
    ExitLocation exitLocation;
    AudioSource audi;
    public AudioClip pik;

    public Text placetext;

    public ExitGame Exiting;
    public GameObject Menu;
    public TwilightAnimation MayGo;

    public string[] text;

    public int[] pause;
    public int[] clear;
    public int NextScene;

    float timer;
    public bool starting;
    bool skipping;
    int i;
    int j;
    int paused;

    void Start()
    {
        audi = GetComponent<AudioSource>();

        Menu.SetActive(false);
        placetext.enabled = false;
        placetext.text = string.Empty;

        exitLocation = GetComponent<ExitLocation>();

        if (PlayerPrefs.HasKey("pik") && PlayerPrefs.GetInt("pik") == 0)
        {
            audi.volume = 0f;
        }
        else if (PlayerPrefs.HasKey("SoundVolume"))
        {
            audi.volume = PlayerPrefs.GetFloat("SoundVolume");
        }
        else
        {
            audi.volume = 1f;
        }
    }

    private void Update()
    {
        // These checks set flags and never clear them, so once starting is true this script keeps
        // it true.
        if (MainIf.finished)
        {
            exitLocation.fluttershy = true;
        }
        if (exitLocation.tryexit && exitLocation.fluttershy)
        {
            starting = true;
        }
        if (!Exiting.quiting)
        {
            if (starting)
            {
                // Swaps OtherText for this dialogue's Background on every frame the dialogue runs.
                OtherText.SetActive(false);
                Background.SetActive(true);
                placetext.enabled = true;
                Menu.SetActive(true);

                MayGo.maygo = false;

                if (!skipping)
                {
                    if (timer > 0)
                    {
                        timer -= Time.deltaTime;
                    }
                    else
                    {
                        timer = 0.2f;

                        if (i < text.Length)
                        {
                            placetext.text += text[i];
                            audi.PlayOneShot(pik);
                            i++;
                        }

                        // The wait applies at every pause index except the one equal to
                        // text.Length.
                        for (j = 0; j < pause.Length; j++)
                        {
                            if (i == pause[j] && i != text.Length)
                            {
                                timer = 2.8f;
                            }
                        }

                        for (j = 0; j < clear.Length; j++)
                        {
                            if (i == clear[j])
                            {
                                placetext.text = string.Empty;
                            }
                        }

                    }
                }
                else
                {
                    // On the first fast-mode frame, the stop point becomes the nearest pause index
                    // above i, or text.Length if there is none. Setting timer to 0 keeps this
                    // search from repeating. Elements then arrive one per frame without sound.
                    if (timer > 0)
                    {
                        for (j = 0; j < pause.Length; j++)
                        {
                            if (i < pause[j])
                            {
                                paused = pause[j];
                                timer = 0;
                                break;
                            }
                        }
                        if (timer > 0)
                        {
                            paused = text.Length;
                            timer = 0;
                        }
                    }
                    if (i < paused)
                    {
                        placetext.text += text[i];
                        i++;
                    }

                    for (j = 0; j < clear.Length; j++)
                    {
                        if (i == clear[j])
                        {
                            placetext.text = string.Empty;
                        }
                    }
                }

                // The press that enters fast mode sets timer to 1, which keeps the block below
                // from leaving fast mode in the same frame.
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
                {
                    if (!skipping)
                    {
                        skipping = true;
                        timer = 1f;

                        // If only the last element is unshown, the press ends the dialogue at once
                        // without appending it.
                        if (i == text.Length - 1)
                        {
                            i = text.Length;
                        }
                    }
                }

                if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
                {
                    if (timer == 0f && skipping)
                    {
                        skipping = false;
                    }
                }

                // Once every element has been shown, the character may move again and the next
                // scene loads.
                if (i == text.Length)
                {
                    placetext.text = string.Empty;
                    MayGo.maygo = true;
                    Menu.SetActive(false);

                    placetext.enabled = false;
                    SceneManager.LoadScene(NextScene);
                }
            }
        }
        else
        {
            Menu.SetActive(false);
            placetext.enabled = false;
        }
    }
}
