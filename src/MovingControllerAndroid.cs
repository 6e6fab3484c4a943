/*
 * Turns a press on the screen into a floating joystick that steers one TwilightAnimation. Each
 * frame it picks the first character in Twilight that is active and has maygo set. Pressing places
 * controlPanel at the press point, and dragging moves controlPipka toward the pointer. The knob's
 * local offset becomes Horizontal, Vertical and running on that character. Releasing or clearing
 * MayGo hides the panel and zeroes the axes, and the panel also hides when no character can be
 * steered. Mouse input is read only when there are no touches; otherwise only the first touch
 * counts.
 */
using UnityEngine;

public class MovingControllerAndroid : MonoBehaviour
{
    public TwilightAnimation[] Twilight;
    public GameObject controlPanel;
    public Transform controlPipka;
    public float minX;
    public float minY;
    public float maxX;
    public float maxY;

    private Vector2 OriginalPosition;

    public bool MayGo = true;
    private float timer = .1f;

    /// <summary>
    /// Returns null when no listed character is both active and allowed to move, which Update
    /// treats as nothing to steer.
    /// </summary>
    private TwilightAnimation TwilightGoing
    {
        get
        {
            foreach (TwilightAnimation twilight in Twilight)
            {
                if (twilight.isActiveAndEnabled && twilight.maygo)
                {
                    return twilight;
                }
            }
            return null;
        }
    }

    private void InitiateJoystic(Vector2 position)
    {
        controlPanel.SetActive(true);
        controlPanel.transform.position = position;

        OriginalPosition = position;
        controlPipka.transform.position = OriginalPosition;
    }

    /// <summary>
    /// The axes come from the knob's local offset as read before this frame's move, with a dead
    /// zone of 0.2 on each axis. Example: an x offset of 1.0 gives Horizontal 1 and running 1, 2.0
    /// gives running 2, and 0.1 gives Horizontal 0.
    /// </summary>
    private void MoveJoystic(Vector2 position, TwilightAnimation twaika)
    {
        controlPanel.transform.localPosition = new Vector3(controlPanel.transform.localPosition.x, controlPanel.transform.localPosition.y, 0);
        Vector2 PipkaPosition = controlPipka.transform.localPosition;
        // MoveTowards with a step of 2.7 keeps the knob at most 2.7 world units from the press
        // point.
        controlPipka.transform.position = Vector2.MoveTowards(OriginalPosition, position, 2.7f);
        if (PipkaPosition.x < -0.2f)
        {
            twaika.Horizontal = -1;
        }
        else if (PipkaPosition.x > 0.2f)
        {
            twaika.Horizontal = 1;
        }
        else
        {
            twaika.Horizontal = 0;
        }

        if (PipkaPosition.y > 0.2f)
        {
            twaika.Vertical = 1;
        }
        else if (PipkaPosition.y < -0.2f)
        {
            twaika.Vertical = -1;
        }
        else
        {
            twaika.Vertical = 0;
        }

        if (PipkaPosition.x > 1.8 || PipkaPosition.x < -1.8)
        {
            twaika.running = 2f;
        }
        else
        {
            twaika.running = 1f;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        OriginalPosition = controlPipka.localPosition;
        controlPanel.SetActive(false);
    }
    
    void Update()
    {
        TwilightAnimation twilight = TwilightGoing;
        if (twilight != null)
        {
            if (MayGo)
            {
                if (Input.touchCount == 0)
                {
                    Vector2 worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    if (Input.GetMouseButtonDown(0))
                    {
                        InitiateJoystic(worldPosition);
                    }
                    // GetMouseButton is also true on the press frame, so the knob follows at once.
                    // A touch moves the knob only in the Moved phase, and a stationary finger
                    // leaves the axes unchanged.
                    if (Input.GetMouseButton(0))
                    {
                        MoveJoystic(worldPosition, twilight);
                    }
                    if (Input.GetMouseButtonUp(0))
                    {
                        controlPanel.SetActive(false);
                        twilight.Horizontal = 0f;
                        twilight.Vertical = 0f;
                    }
                }
                else
                {
                    Touch touch = Input.touches[0];
                    Vector2 worldPosition = Camera.main.ScreenToWorldPoint(touch.position);
                    if (touch.phase == TouchPhase.Began)
                    {
                        InitiateJoystic(worldPosition);
                    }
                    if (touch.phase == TouchPhase.Moved)
                    {
                        MoveJoystic(worldPosition, twilight);
                    }
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        controlPanel.SetActive(false);
                        twilight.Horizontal = 0f;
                        twilight.Vertical = 0f;
                    }
                }
            }
            else
            {
                controlPanel.SetActive(false);
                twilight.Horizontal = 0f;
                twilight.Vertical = 0f;
            }
        }
        else
        {
            controlPanel.SetActive(false);
        }
    }
}
