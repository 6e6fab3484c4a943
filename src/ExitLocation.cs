/*
 * A door out of the location. A Rigidbody2D entering the trigger shows Ask, and a click while Ask
 * is up opens the Ask2 confirmation and freezes Twy. ExitRoom starts a 2-second opening animation,
 * after which LevelsSave is set to number, tryexit is raised and NextScene loads unless fluttershy
 * is set. Opposit cancels, and everything pauses while the ExitGame quit prompt is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ExitLocation : MonoBehaviour
{
    public MovingControllerAndroid Joystic;
    public GameObject Ask;
    public int number;
    public TwilightAnimation Twy;
    public ExitGame Exiting;
    public GameObject TwilightOpening;
    public GameObject Twilight;
    public GameObject Ask2;
    public int NextScene;
    public float timer = 2;
    public bool fluttershy;
    public bool tryexit;
    private bool trying;
    private bool processing;
    private string OldInfo;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Rigidbody2D>())
        {
            Ask.SetActive(true);
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.GetComponent<Rigidbody2D>())
        {
            Ask.SetActive(false);
        }
    }
    void Start()
    {
        TwilightOpening.SetActive(false);
        Ask.SetActive(false);
        Ask2.SetActive(false);
    }
    public void Opposit()
    {
        Twy.maygo = true;
        trying = false;
        Ask2.SetActive(false);
    }
    public void ExitRoom()
    {
        processing = true;
        Ask2.SetActive(false);
    }
    private void OnMouseDown()
    {
        if (Ask.activeSelf)
        {
            // Ask must be showing, so only clicks made while a body is inside the trigger count.
            Joystic.MayGo = false;
            trying = true;
        }
    }
    private void OnMouseUp()
    {
        Joystic.MayGo = true;
    }
    void Update()
    {
        // Checked first, so an open quit prompt also pauses the opening countdown.
        if (!Exiting.quiting)
        {
            if (trying)
            {
                Ask2.SetActive(true);
                Twy.maygo = false;
            }
            if (processing)
            {
                trying = false;
                Ask2.SetActive(false);
                Twilight.SetActive(false);
                // Keeps the opening animation in place of Twilight for two seconds.
                if (timer > 0)
                {
                    TwilightOpening.SetActive(true);
                    timer -= Time.deltaTime;
                }
                else
                {
                    processing = false;
                    // Reset to 2 so a later exit gets the full animation again.
                    timer = 2;
                    // Writing LevelsSave makes the key exist, which is what makes the Android menu
                    // show Continue.
                    PlayerPrefs.SetInt("LevelsSave", number);
                    tryexit = true;
                    // With fluttershy set, no scene is loaded; tryexit alone reports that the exit
                    // finished.
                    if (!fluttershy)
                        SceneManager.LoadScene(NextScene);
                }
            }
        }
    }
}
