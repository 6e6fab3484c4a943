/*
 * Waits until PBS reports that the last book has been viewed. It then activates TS's object, hides
 * OtherObject and deactivates itself, so the switch happens once.
 */
using UnityEngine;

public class PinkieAfterReading : MonoBehaviour
{
    public PinkieBooksScript PBS;
    public ThinkingScript TS;
    public GameObject OtherObject;
    public FindingThingScript TriggerToBooks;
    // Update is called once per frame
    void Update()
    {
        if (PBS.lastBooklooked)
        {
            TS.gameObject.SetActive(true);
            OtherObject.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
