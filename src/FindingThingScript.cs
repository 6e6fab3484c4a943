/*
 * Reveals a dialogue one text element at a time after the player clicks this object while standing
 * inside its trigger. Entering the trigger shows the Thing prompt, hides every object in
 * OtherThings and marks their scripts closed. Leaving or finishing brings back those that are
 * closed and not finished. While starting is set, Update appends one element every 0.2 seconds
 * with a click sound. It waits 2.8 seconds at pause indices and empties the text at clear indices,
 * and a click rushes ahead to the next pause. Once every element has been shown, movement is
 * restored, finished is set and the object deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class FindingThingScript : MonoBehaviour
{
    public MovingControllerAndroid Joystic;
    private AudioSource audi;
    public AudioClip pik;

    public GameObject Thing;
    public GameObject[] OtherThings;
    public Text placetext;

    public ExitGame Exiting;
    public GameObject Menu;
    public TwilightAnimation MayGo;

    public string[] text;

    public int[] pause;
    public int[] clear;

    public bool starting;
    public bool closed;
    public bool finished;

    float timer;
    bool close;
    bool skipping;
    int i;
    int j;
    int paused;

    void Start()
    {
        audi = GetComponent<AudioSource>();

        // A stored pik value of 0 mutes the sound outright. Otherwise the SoundVolume setting
        // applies, with full volume as the default.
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

        Menu.SetActive(false);
        placetext.enabled = false;
        placetext.text = string.Empty;
        Thing.SetActive(false);
    }

    /// <summary>
    /// Any collider entering counts. Each object in OtherThings needs a FindingThingScript, because
    /// its component is used without a null check.
    /// </summary>
    void OnTriggerEnter2D()
    {
        close = true;
        Thing.SetActive(true);
        foreach (GameObject otherThing in OtherThings)
        {
            otherThing.SetActive(false);

            otherThing.GetComponent<FindingThingScript>().closed = true;
        }
    }

    void OnTriggerExit2D()
    {
        close = false;
        Thing.SetActive(false);
        foreach (GameObject otherThing in OtherThings)
        {
            if (otherThing.GetComponent<FindingThingScript>().closed && !otherThing.GetComponent<FindingThingScript>().finished)
            {
                otherThing.SetActive(true);

                otherThing.GetComponent<FindingThingScript>().closed = false;
            }
        }
    }

    /// <summary>
    /// The click counts only while the player is inside the trigger. starting stays set after
    /// release, so the dialogue keeps running.
    /// </summary>
    void OnMouseDown()
    {
        if (close)
        {
            Joystic.MayGo = false;

            starting = true;
        }
    }
    void OnMouseUp()
    {
        Joystic.MayGo = true;
    }

    void Update()
    {
        if (!Exiting.quiting)
        {
            if (starting && !finished)
            {
                Thing.SetActive(false);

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
                        // timer starts at 0, so the first element appears on the first frame the
                        // dialogue runs.
                        timer = 0.2f;

                        if (i < text.Length)
                        {
                            placetext.text += text[i];
                            audi.PlayOneShot(pik);
                            i++;
                        }

                        for (j = 0; j < pause.Length; j++)
                        {
                            if (i == pause[j] && i != text.Length)
                            {
                                timer = 2.8f;
                            }
                        }

                        // This check follows the increment, so when i lands on a clear index the
                        // element just appended is emptied in the same frame.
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
                    // The first fast-mode frame picks the nearest pause index above i as the stop
                    // point, or text.Length if there is none, and zeroing timer ends the search.
                    // Example: with pause {3, 7} and i at 1, paused becomes 3, and elements 1 and
                    // 2 are then appended one per frame with no sound.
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

                // Both input blocks see the same press. The entering press sets timer to 1, so the
                // block below cannot leave fast mode on that frame. A later press, after the stop
                // point is found, returns to normal pacing.
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
                {
                    if (!skipping)
                    {
                        skipping = true;
                        timer = 1f;

                        // With one element left, the press jumps i to the end, so the dialogue
                        // closes this frame without appending that element.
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

                if (i == text.Length)
                {
                    placetext.text = string.Empty;
                    MayGo.maygo = true;
                    Menu.SetActive(false);
                    placetext.enabled = false;
                    Joystic.MayGo = true;
                    finished = true;

                    foreach (GameObject otherThing in OtherThings)
                    {
                        if (otherThing.GetComponent<FindingThingScript>().closed && !otherThing.GetComponent<FindingThingScript>().finished)
                        {
                            otherThing.SetActive(true);

                            otherThing.GetComponent<FindingThingScript>().closed = false;
                        }
                    }

                    gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // While the game is quitting, the dialogue stays hidden and its progress is frozen.
            Menu.SetActive(false);
            placetext.enabled = false;
        }
    }
}
