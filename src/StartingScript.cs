/*
 * Types the intro text one chunk every 0.2 seconds with a click sound, holding 2.8 seconds after
 * the indices listed in pause. The first Space or click switches to skip mode, which adds one
 * chunk per frame without sound. A second press, after a 0.1-second guard, reveals twilight, room
 * and soundtrack and disables this object. Without skipping, the same reveal happens as soon as
 * the last chunk is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartingScript : MonoBehaviour {
    AudioSource audi;
    public AudioClip pik;
    public GameObject twilight;
    public Text placetext;
    public GameObject room;
    public GameObject soundrack;
    public string[] text;
    public int[] pause;
    [SerializeField] float timer;
    bool skipping;
    int i, j;

    void Start() {
        audi = GetComponent<AudioSource>();
        twilight.SetActive(false);
        room.SetActive(false);
        soundrack.SetActive(false);
        // A stored pik value of 0 mutes the clicks and takes priority over SoundVolume.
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

    void Update() {
        if (!skipping) {
            if (timer > 0) {
                timer -= Time.deltaTime;
            }
            else {
                // The interval is reset before the pause check so a pause can override it. With
                // pause {3}, the chunk after the third waits 2.8 s instead of 0.2 s.
                timer = 0.2f;
                if (i < text.Length) {
                    placetext.text += text[i];
                    audi.PlayOneShot(pik);
                    i++;
                }
                for (j = 0; j < pause.Length; j++) {
                    if (i == pause[j]) {
                        timer = 2.8f;
                    }
                }
            }
        }
        else {
            if (i < text.Length) {
                placetext.text += text[i];
                i++;
            }
            if (timer > 0) {
                timer -= Time.deltaTime;
            }
            else timer = 0;
        }
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
            if (!skipping) {
                skipping = true;
                // The 0.1 s guard keeps the press that starts skipping from also passing the timer
                // == 0 check later in the same frame.
                timer = 0.1f;
            }
        }
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
            if (timer == 0 && skipping) {
                twilight.SetActive(true);
                placetext.enabled = false;
                room.SetActive(true);
                soundrack.SetActive(true);
                gameObject.SetActive(false);
            }
        }
        // The automatic reveal only happens in normal mode; in skip mode the scene waits for the
        // second press.
        if (i == text.Length && !skipping) {
            twilight.SetActive(true);
            placetext.enabled = false;
            room.SetActive(true);
            soundrack.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
