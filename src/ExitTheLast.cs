/*
 * Shows the Ask prompt while a collider with a Rigidbody2D is inside this trigger. Clicking while
 * Ask is up sets trying, and each Update then keeps the Ask2 question up and freezes Twy. Opposit
 * cancels that question. ExitRoom starts the exit sequence: TwilightWearing shows for timer1
 * seconds, then TwilightOpening for timer seconds, and then tryexit is set and the scene with
 * build index 8 loads. Update does nothing while Exiting.quiting is true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitTheLast : MonoBehaviour
{
    public MovingControllerAndroid Joystic;
    public GameObject Ask;
    public TwilightAnimation Twy;
    public ExitGame Exiting;
    public GameObject TwilightWearing;
    public GameObject TwilightOpening;
    public GameObject Twilight;
    public GameObject Ask2;

    public bool tryexit;
    bool trying;
    bool processing;

    // Time of a process animation
    public float timer1 = 2f;
    public float timer = 2f;

    /// <summary>
    /// Only a click made while Ask is showing counts. The joystick stays locked until OnMouseUp
    /// releases it.
    /// </summary>
    private void OnMouseDown()
    {
        if (Ask.activeSelf)
        {
            Joystic.MayGo = false;
            trying = true;
        }
    }

    private void OnMouseUp()
    {
        Joystic.MayGo = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Rigidbody2D>())
        {
            Ask.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.GetComponent<Rigidbody2D>())
        {
            Ask.SetActive(false);
        }
    }

    // Start is called before the first frame update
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

    // Update is called once per frame
    void Update()
    {
        if (!Exiting.quiting)
        {
            if (trying)
            {
                Ask2.SetActive(true);
                Twy.maygo = false;
            }
            // This check runs after the trying check in the same frame, so clearing trying and
            // hiding Ask2 here overrides the reshow above. Example with both timers at 2: about
            // two seconds of TwilightWearing, then two of TwilightOpening, then the scene load.
            if (processing)
            {
                trying = false;
                Ask2.SetActive(false);
                Twilight.SetActive(false);
                if (timer1 > 0)
                {
                    TwilightWearing.SetActive(true);
                    timer1 -= Time.deltaTime;
                }
                else
                {
                    TwilightWearing.SetActive(false);
                    if (timer > 0)
                    {
                        TwilightOpening.SetActive(true);
                        timer -= Time.deltaTime;
                    }
                    else
                    {
                        processing = false;
                        timer = 2f;
                        tryexit = true;
                        SceneManager.LoadScene(8);
                    }
                }
            }
        }
    }
}
