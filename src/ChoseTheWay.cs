/*
 * Runs once Trigger has finished. Unless all five saved flags are set or Testing is on, it hands
 * over to Way1. Otherwise it waits for Way2 to finish, then floats each Object entry in turn from
 * above Twilight to its matching Destination, showing the magic effects and freezing Twilight
 * meanwhile. Each object that arrives is added to _ressurection.Things, and after the last one
 * _ressurection is enabled and this object disables itself.
 */
using UnityEngine;

public class ChoseTheWay : MonoBehaviour
{
    public bool Testing;
    public ThinkingScript Trigger;
    public ThinkingScript Way1;
    public ThinkingScript Way2;
    public TwilightAnimation Twilight;
    public Transform[] Destination;
    public Transform[] Object;
    public Transform Magic;
    public GameObject Magic1;
    public GameObject Magic2;
    public Ressurection _ressurection;
    private float timer = 0f;
    private string Info = string.Empty;
    private int i = 0;
    private GameObject HornMagic;
    /// <summary>
    /// True only when all five PlayerPrefs keys read 1; a key that was never set reads as 0, so it
    /// counts as not collected.
    /// </summary>
    bool CheckThings
    {
        get
        {
            if (PlayerPrefs.GetInt("Rainbow") == 1 && PlayerPrefs.GetInt("Rarity") == 1 && PlayerPrefs.GetInt("Fluttershy") == 1 && PlayerPrefs.GetInt("Pinkie") == 1 && PlayerPrefs.GetInt("Applejack") == 1)
            {
                return true;
            }
            return false;
        }
    }
    void Update()
    {
        // Picks the horn effect from Twilight's facing, re-evaluated every frame so it follows
        // turns.
        if (Twilight.SR.flipX == true)
        {
            HornMagic = Magic1;
        }
        else
        {
            HornMagic = Magic2;
        }
        if (Trigger.finished)
        {
            if (!CheckThings && Testing == false)
            {
                Way1.gameObject.SetActive(true);
                gameObject.SetActive(false);
            }
            else
            {
                if (!Way2.finished)
                {
                    Way2.gameObject.SetActive(true);
                }
                else
                {
                    Vector2 start = new Vector2(Twilight.transform.position.x, Twilight.transform.position.y + 2f);
                    // timer is the Lerp factor, clamped by Lerp to 0..1. At 0.01 per frame an
                    // object takes about 100 frames to arrive; with Testing it reaches 1 after a
                    // single frame. The start point is recomputed each frame, so the path follows
                    // Twilight.
                    Object[i].position = Vector2.Lerp(start, Destination[i].position, timer);
                    if (timer < 1)
                    {
                        Twilight.maygo = false;
                        if (Testing)
                        {
                            timer++;
                        }
                        else
                        {
                            timer += 0.01f;
                        }
                        Object[i].gameObject.SetActive(true);
                        Magic.gameObject.SetActive(true);
                        HornMagic.SetActive(true);
                        Magic.position = Object[i].position;
                    }
                    else
                    {
                        Twilight.maygo = true;
                        Magic.gameObject.SetActive(false);
                        HornMagic.SetActive(false);
                        _ressurection.Things.Add(Object[i]);
                        // Object and Destination share index i, so Destination needs at least as
                        // many entries as Object.
                        if (i < Object.Length - 1)
                        {
                            i++;
                            timer = 0;
                        }
                        else
                        {
                            _ressurection.gameObject.SetActive(true);
                            gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }
}
