/*
 * A dialogue that runs on its own, without a trigger or click. While active and not quitting, it
 * shows the box and types text using the same pause, clear and skip rules as StoryImportantThing.
 * At the end it sets finished, empties the box and deactivates itself. Ressurection replays it by
 * resetting i, starting and finished. DontUseSpace disables input skipping and shortens pauses to
 * 1 second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThinkingNoNeedTwilight : MonoBehaviour {
    AudioSource audi;
    public AudioClip pik;
    public Text placetext;
    public ExitGame Exiting;
    public GameObject Menu;
    public string[] text;
    public int[] pause, clear;
    float timer;
    public bool starting;
    public bool finished;
    public bool DontUseSpace;
    bool skipping;
    /// <summary>
    /// i is public so callers can rewind it; 0 replays the text from the first chunk.
    /// </summary>
    [HideInInspector] public int i;
    int j, paused;

    void Start() {
        audi = GetComponent<AudioSource>();
        Menu.SetActive(false);
        placetext.enabled = false;
        placetext.text = string.Empty;
        if (PlayerPrefs.HasKey("pik") && PlayerPrefs.GetInt("pik") == 0) {
            audi.volume = 0;
        }
        else if (PlayerPrefs.HasKey("SoundVolume")) {
            audi.volume = PlayerPrefs.GetFloat("SoundVolume");
        }
        else {
            audi.volume = 1;
        }
    }

    /// <summary>
    /// The box and Menu are re-enabled every frame. While quitting they are hidden and typing
    /// pauses.
    /// </summary>
    void Update() {
        if (!Exiting.quiting) {
            placetext.enabled = true;
            Menu.SetActive(true);
            if (!skipping) {
                if (timer > 0) {
                    timer -= Time.deltaTime;
                }
                else {
                    timer = 0.2f;
                    if (i < text.Length) {
                        placetext.text += text[i];
                        audi.PlayOneShot(pik);
                        i++;
                    }
                    for (j = 0; j < pause.Length; j++) {
                        // With pause {2}, after the second chunk the next waits 2.8 s, or 1 s
                        // under DontUseSpace.
                        if (i == pause[j] && i != text.Length) {
                            timer = 2.8f;
                            if (DontUseSpace) {
                                timer = 1;
                            }
                        }
                    }
                    for (j = 0; j < clear.Length; j++) {
                        if (i == clear[j]) {
                            placetext.text = string.Empty;
                        }
                    }
                }
            }
            else {
                // On the first skip frame it picks the next pause index above i as the stop point,
                // or the end if none remains. Setting timer to 0 keeps the search from running
                // again.
                if (timer > 0) {
                    for (j = 0; j < pause.Length; j++) {
                        if (i < pause[j]) {
                            paused = pause[j];
                            timer = 0;
                            break;
                        }
                    }
                    if (timer > 0) {
                        paused = text.Length;
                        timer = 0;
                    }
                }
                if (i < paused) {
                    placetext.text += text[i];
                    i++;
                }
                for (j = 0; j < clear.Length; j++) {
                    if (i == clear[j]) {
                        placetext.text = string.Empty;
                    }
                }
            }
            // With DontUseSpace, presses are ignored and the text always types at the timed pace.
            if (!DontUseSpace) {
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
                    if (!skipping) {
                        skipping = true;
                        timer = 1;
                        // If only the last chunk remains, the press ends the dialogue at once.
                        if (i == text.Length - 1) {
                            i = text.Length;
                        }
                    }
                }
            }
            if (!DontUseSpace) {
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
                    if (timer == 0 && skipping) {
                        skipping = false;
                    }
                }
            }
            // finished stays true until a caller resets it.
            if (i == text.Length) {
                finished = true;
                placetext.text = string.Empty;
                Menu.SetActive(false);
                placetext.enabled = false;
                gameObject.SetActive(false);
            }
        }
        else {
            Menu.SetActive(false);
            placetext.enabled = false;
        }
    }
}
