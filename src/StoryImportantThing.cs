/*
 * An inspectable story item. Entering its trigger shows Thing. Clicking Thing starts a typed
 * dialogue that locks movement, and after the last chunk the Ask prompt appears. SetYes marks the
 * item finished, hides OriginalThing, stores _name as 1 in PlayerPrefs and disables this object.
 * SetNo hides Ask and, after a short delay, raises noseted. TVScript reads starting, finished and
 * noseted to decide when to move the chain on.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryImportantThing : MonoBehaviour {
    public MovingControllerAndroid Joystic;
    AudioSource audi;
    public bool finished;
    public string _name;
    public string number;
    public AudioClip pik;
    public GameObject Ask, OriginalThing;
    public GameObject Thing;
    public Text placetext;
    public ExitGame Exiting;
    public GameObject Menu;
    public TwilightAnimation MayGo;
    public string[] text;
    public int[] pause, clear;
    string OldInfo = string.Empty;
    /// <summary>
    /// Raised once SetNo's delay runs out; TVScript treats it like finished.
    /// </summary>
    public bool noseted;
    float timer;
    bool trying;
    bool settingno;
    public bool starting;
    bool skipping, mistake = true;
    int i, j, paused;

    void Start() {
        audi = GetComponent<AudioSource>();
        Menu.SetActive(false);
        placetext.enabled = false;
        placetext.text = string.Empty;
        Thing.SetActive(false);
        // A stored pik value of 0 mutes the clicks; otherwise volume comes from SoundVolume, or
        // full volume if that is unset.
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
    void OnTriggerEnter2D() {
        Thing.SetActive(true);
    }
    void OnTriggerExit2D() {
        Thing.SetActive(false);
    }
    void OnMouseDown() {
        if (Thing.activeSelf) {
            Joystic.MayGo = false;
            starting = true;
        }
    }
    void OnMouseUp() {
        Joystic.MayGo = true;
    }
    /// <summary>
    /// Disabling this object stops Update, so the Ask latch is not reapplied.
    /// </summary>
    public void SetYes() {
        finished = true;
        OriginalThing.SetActive(false);
        PlayerPrefs.SetInt(_name, 1);
        MayGo.maygo = true;
        Ask.SetActive(false);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// trying becomes false so Update hides Ask. The countdown then uses the 0.1 that timer got
    /// when the dialogue ended.
    /// </summary>
    public void SetNo() {
        MayGo.maygo = true;
        trying = false;
        settingno = true;
    }
    void Update() {
        // This countdown shares timer with the typing below, so noseted comes about 0.1 s after
        // SetNo.
        if (settingno) {
            if (timer > 0) {
                timer -= Time.deltaTime;
            }
            else {
                noseted = true;
                settingno = false;
            }
        }
        if (!Exiting.quiting) {          
            if (starting) {
                // The trigger prompt is hidden while the dialogue runs.
                Thing.SetActive(false);
                placetext.enabled = true;
                Menu.SetActive(true);
                MayGo.maygo = false;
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
                            // Pauses are ignored at the final index so the dialogue ends without a
                            // hold.
                            if (i == pause[j] && i != text.Length) {
                                timer = 2.8f;
                            }
                        }
                        // Reaching an index listed in clear empties the box, so the following
                        // chunks start on a blank box.
                        for (j = 0; j < clear.Length; j++) {
                            if (i == clear[j]) {
                                placetext.text = string.Empty;
                            }
                        }
                    }
                }
                else {
                    // On the first skip frame (timer is still 1), the code picks the next pause
                    // index above i as the stop point, or the end if none remains; timer = 0 marks
                    // the stop as chosen. With pause {5,9} and a press at i = 3, chunks 3 and 4
                    // appear one per frame, then it waits.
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
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
                    // A later press after the stop point is reached returns to normal typing. The
                    // same press that started skipping cannot pass here, because timer was just
                    // set to 1.
                    if (timer == 0 && skipping) {
                        skipping = false;
                    }
                }
                // timer = 0.1 is reused by SetNo as its delay; trying latches the Ask prompt.
                if (i == text.Length) {
                    placetext.text = string.Empty;
                    MayGo.maygo = true;
                    Menu.SetActive(false);
                    placetext.enabled = false;
                    timer = 0.1f;
                    trying = true;
                    starting = false;
                }
            }
        }
        // While the answer is pending, Ask is reasserted and movement stays locked every frame.
        if (trying) {
            Ask.SetActive(true);
            MayGo.maygo = false;
        }
        else {
            Ask.SetActive(false);
        }
    }
}
