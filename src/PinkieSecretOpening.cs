/*
 * Opens a hidden stair once LastThink has finished. After that, entering the trigger shows the
 * IceCream prompt. Clicking while inside locks the joystick and sets starting, and Update then
 * freezes Twilight while StairAnim plays for timer seconds. Afterwards Twilight may move again,
 * Stair stays visible and this object deactivates.
 */
using UnityEngine;

public class PinkieSecretOpening : MonoBehaviour
{
    public MovingControllerAndroid Joystic;
    public TwilightAnimation Twilight;
    public GameObject IceCream;
    public GameObject StairAnim;
    public GameObject Stair;
    public ThinkingScript LastThink;
    bool close;
    bool starting;
    public float timer = 1f;

    /// <summary>
    /// Before LastThink finishes, entering does nothing, so the player must leave and re-enter for
    /// the prompt to appear.
    /// </summary>
    private void OnTriggerEnter2D()
    {
        if (LastThink.finished)
        {
            close = true;
            IceCream.SetActive(true);
        }
    }

    void OnTriggerExit2D()
    {
        close = false;
        IceCream.SetActive(false);
    }

    private void OnMouseDown()
    {
        if (close)
        {
            Joystic.MayGo = false;
            starting = true;
            IceCream.SetActive(false);
        }
    }
    /// <summary>
    /// Releasing always unlocks the joystick, even when the click was ignored.
    /// </summary>
    private void OnMouseUp()
    {
        Joystic.MayGo = true;
    }

    // Start is called before the first frame update
    void Start()
    {
        IceCream.SetActive(false);
        StairAnim.SetActive(false);
        Stair.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (LastThink.finished && starting)
        {
            if (timer > 0)
            {
                Twilight.maygo = false;
                StairAnim.SetActive(true);
                timer -= Time.deltaTime;
            }
            else
            {
                Twilight.maygo = true;
                StairAnim.SetActive(false);
                Stair.SetActive(true);
                gameObject.SetActive(false);
            }
        }
    }
}
