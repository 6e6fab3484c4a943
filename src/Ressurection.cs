/*
 * Runs a table interaction and the two cutscenes it can lead to. Standing in the trigger and
 * clicking the table opens the Ask prompt. Opposit and Right are the two answers: each swaps the
 * music and activates a ThinkingScript. Once that thinking finishes, Update calls InitiateOpposit
 * or InitiateRight every frame, and each advances its scene through its own timer fields. The
 * opposite ending fades to black, slides Luna in, fades the song and loads scene 8. The right
 * ending gathers the items with magic, flashes white, lays them out, runs a chain of dialogues and
 * then ends through InitiateOpposit with NewSong2.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Ressurection : MonoBehaviour {
    public MovingControllerAndroid Joystic;
    public GameObject OldSong, NewSong1, NewSong2;
    public GameObject Table, Ask;
    public TwilightAnimation Twy;
    public GameObject Cryingtwy;
    public ExitGame Exiting;
    public ThinkingScript ThinkingIfOpposit;
    public SpriteRenderer blackscreen, blackscreen2;
    public GameObject CastingTwy;
    public Transform FlyingThingsPoint;
    public ThinkingScript ThinkinIfRight;
    public GameObject Think1;
    public ThinkingNoNeedTwilight Think2, Think3;
    /// <summary>
    /// Start sizes ThingsBefore from this list's count. InitiateRight indexes UsedThingsPosition
    /// with the same indices, so that array needs at least as many entries.
    /// </summary>
    [HideInInspector] public List<Transform> Things;
    Vector2[] ThingsBefore;
    public GameObject BigMagic, Magic1, Magic2;
    GameObject HornMagic;
    public RawImage Whitescreen;
    public Transform[] UsedThingsPosition;
    public GameObject Mane5;
    public ThinkingNoNeedTwilight Whyyy;
    public SpriteRenderer Mane5Sprite;
    public Sprite[] OtherSprites;
    public GameObject Menu, Text;
    public GameObject HappyTwy, PanicTwy;
    public GameObject Luna, Luna_LookingDown;
    public Transform NeedToBe;
    bool trying, onetime, onetime2;
    byte count;
    /// <summary>
    /// These are per-frame progress values, not seconds; only the first delay in InitiateOpposit
    /// uses Time.deltaTime. timer starts at 2, and timer3 starts at 2 so that 1/timer3 - 1 can
    /// serve as the fade curve.
    /// </summary>
    float timer = 2, timer3 = 2, timer2, timer4, timer5, timer6 = 1, timer7 = 2, timer8;
    Vector2 before1, before2;

    /// <summary>
    /// The click only counts while Table is shown, which means a body is inside the trigger. trying
    /// stays latched until an answer clears it.
    /// </summary>
    void OnMouseDown() {
        if (Table.activeSelf) {
            Joystic.MayGo = false;
            trying = true;
        }
    }

    void OnMouseUp() {
        Joystic.MayGo = true;
    }
    /// <summary>
    /// Any collider that carries a Rigidbody2D shows or hides the table prompt.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        if (other.GetComponent<Rigidbody2D>()) {
            Table.SetActive(true);
        }
    }
    void OnTriggerExit2D(Collider2D other) {
        if (other.GetComponent<Rigidbody2D>()) {
            Table.SetActive(false);
        }
    }
    /// <summary>
    /// Hides the walking character and shows the replacement 1.5 units to the side it faces. The
    /// replacement is flipped to match only when Twy is flipped.
    /// </summary>
    void SpawnNewTwy(GameObject NewTwy) {
        Twy.gameObject.SetActive(false);
        if (Twy.SR.flipX) {
            NewTwy.GetComponent<SpriteRenderer>().flipX = true;
            NewTwy.transform.position = new Vector2(Twy.transform.position.x + 1.5f, Twy.transform.position.y);
          
        }
        else {
            NewTwy.transform.position = new Vector2(Twy.transform.position.x - 1.5f, Twy.transform.position.y);
        }
        NewTwy.SetActive(true);
    }
    /// <summary>
    /// Answers the prompt and keeps movement allowed. Clearing trying stops Update from reopening
    /// Ask.
    /// </summary>
    public void Opposit() {
        Twy.maygo = true;
        trying = false;
        Ask.SetActive(false);
        ThinkingIfOpposit.gameObject.SetActive(true);
        OldSong.SetActive(false);
        NewSong1.SetActive(true);
    }
    /// <summary>
    /// Same as Opposit, but it leaves movement locked for the right-answer cutscene.
    /// </summary>
    public void Right() {
        Twy.maygo = false;
        trying = false;
        Ask.SetActive(false);
        ThinkinIfRight.gameObject.SetActive(true);
        OldSong.SetActive(false);
        NewSong2.SetActive(true);
    }
    void InitiateOpposit(GameObject Song) {
        // This is called every frame. Twy stays hidden, so the crying character is placed at the
        // same spot each time.
        SpawnNewTwy(Cryingtwy);
        if (timer > 0) {
            timer -= Time.deltaTime;
        }
        else {
            // The fade to black takes 100 frames (0.01 per frame).
            if (timer2 < 1) {
                timer2 += 0.01f;
                blackscreen.gameObject.SetActive(true);
                blackscreen.color = new Color(0, 0, 0, timer2);
            }
            else {
                // Luna is shown while walking and swapped for the looking-down version once she
                // arrives.
                if (!Luna_LookingDown.activeSelf) {
                    Luna.SetActive(true);
                }
                else {
                    Luna.SetActive(false);
                }
                // The walk takes 250 frames (0.004 per frame) from Luna's position at Start to
                // NeedToBe.
                Luna.transform.position = Vector2.Lerp(before1, NeedToBe.position, timer4);
                if (timer4 < 1) {
                    timer4 += 0.004f;
                }
                else {
                    Luna_LookingDown.transform.position = Luna.transform.position;
                    Luna_LookingDown.SetActive(true);
                }
                if (timer3 > 0) {
                    timer3 -= 0.004F;
                    // The second black screen fades in as timer3 falls from 1 to 0.5. For example,
                    // timer3 = 0.8 gives 1.25 - 1 = 0.25 alpha. Values outside the range 0 to 1
                    // are skipped.
                    if (1 / timer3 - 1 < 1 && 1 / timer3 - 1 > 0) {
                        blackscreen2.gameObject.SetActive(true);
                        blackscreen2.color = new Color(0, 0, 0, 1 / timer3 - 1);
                    }
                    // Once timer3 drops to the song's set volume, MusicVolume is turned off and
                    // timer3 drives the volume directly, so the music fades to silence.
                    if (timer3 <= Song.GetComponent<MusicVolume>().volume) {
                        Song.GetComponent<MusicVolume>().enabled = false;
                        Song.GetComponent<AudioSource>().volume = timer3;
                    }
                }
                else {
                    // This is reached after about 500 frames of timer3 decreasing.
                    blackscreen2.color = new Color(0, 0, 0, 1);
                    UnityEngine.SceneManagement.SceneManager.LoadScene(8);
                }
            }
        }
    }
    void InitiateRight() {
        // onetime makes the character swap and the first thought happen only once, although this
        // method runs every frame.
        if (!onetime) {
            SpawnNewTwy(CastingTwy);
            Think1.SetActive(true);
            onetime = true;
        }
        if (Twy.SR.flipX) {
            HornMagic = Magic1;
        }
        else {
            HornMagic = Magic2;
        }
        HornMagic.SetActive(true);
        BigMagic.SetActive(true);
        // The items fly from their Start positions to FlyingThingsPoint over 200 frames (0.005 per
        // frame).
        if (timer8 < 1) {
            timer8 += 0.005f;
        }
        for (int i = 0; i < ThingsBefore.Length; i++) {
            Things[i].transform.position = Vector2.Lerp(ThingsBefore[i], FlyingThingsPoint.position, timer8);
        }
        BigMagic.transform.position = Vector2.Lerp(before2, FlyingThingsPoint.position, timer8);
        // z is forced to -1 so the magic draws in front.
        BigMagic.transform.position = new Vector3(BigMagic.transform.position.x, BigMagic.transform.position.y, -1);
        // Once timer reaches 1 or less, the x scale is multiplied by timer on every frame, so it
        // shrinks geometrically rather than linearly.
        if (timer <= 1) {
            BigMagic.transform.localScale = new Vector3(BigMagic.transform.localScale.x * timer, BigMagic.transform.localScale.y, 1);
        }
        // The first phase steps timer from 2 down to about 0.8. The second phase fades white in
        // over 20 frames while timer7 falls from 2 to 1 over 100 frames.
        if (timer > 0.8f) {
            timer -= 0.005f;
        }
        else if (timer7 > 1) {
            if (timer5 < 1) {
                timer5 += 0.05f;
            }
            Whitescreen.gameObject.SetActive(true);
            Whitescreen.color = new Color(1, 1, 1, timer5);
            timer7 -= 0.01f;
        }
        else {
            // In the final phase each item snaps to its matching UsedThingsPosition.
            for (int i = 0; i < Things.Count; i++) {
                Things[i].transform.position = UsedThingsPosition[i].position;
                Things[i].transform.rotation = UsedThingsPosition[i].rotation;
            }
            CastingTwy.SetActive(false);
            if (!onetime2) {
                SpawnNewTwy(HappyTwy);
                onetime2 = true;
            }
            HornMagic.SetActive(false);
            BigMagic.SetActive(false);
            Mane5.SetActive(true);
            // timer7 starts this phase near 1 and drops 0.1 per frame, so the white fades out in
            // about 10 frames.
            Whitescreen.color = new Color(1, 1, 1, timer7);
            if (timer7 > 0) {
                timer7 -= 0.1f;
            }
            // The dialogues run in order, since each branch waits for the previous dialogue's
            // finished flag.
            if (!Think2.finished) {
                Think2.gameObject.SetActive(true);
            }
            else if (!Whyyy.finished) {
                Mane5Sprite.gameObject.SetActive(true);
                Whyyy.gameObject.SetActive(true);
            }
            else if (!Think3.finished) {
                Mane5Sprite.gameObject.SetActive(false);
                Think3.gameObject.SetActive(true);
                HappyTwy.gameObject.SetActive(false);
                SpawnNewTwy(PanicTwy);
            }
            else if (count < OtherSprites.Length) {
                Mane5Sprite.gameObject.SetActive(true);
                Mane5Sprite.sprite = OtherSprites[count];
                count++;
                Whyyy.i = 0;
                Whyyy.starting = false;
                Whyyy.finished = false;
            }
            else {
                PanicTwy.SetActive(false);
                Menu.SetActive(false);
                Text.SetActive(false);
                // timer was left near 0.8 by the first phase, so the opening delay in
                // InitiateOpposit is shorter on this path.
                InitiateOpposit(NewSong2);
            }
        }
    }
    void Start() {
        // Positions are captured before any Lerp moves these objects, because the Lerps use them
        // as start points.
        before1 = Luna.transform.position;
        before2 = BigMagic.transform.position;
        ThingsBefore = new Vector2[Things.Count];
        for (int i = 0; i < Things.Count; i++) {
            ThingsBefore[i] = Things[i].transform.position;
        }
    }
    /// <summary>
    /// Both branch checks run every frame, so whichever thinking has finished keeps its cutscene
    /// advancing.
    /// </summary>
    void Update() {
        if (!Exiting.quiting) {
            if (trying) {
                Ask.SetActive(true);
                Twy.maygo = false;
            }
        }
        if (ThinkingIfOpposit.finished) {
            InitiateOpposit(NewSong1);
        }
        if (ThinkinIfRight.finished) {
            InitiateRight();
        }
    }
}
