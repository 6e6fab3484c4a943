/*
 * Once Trigger reports processing, this shows Object and hides OtherObject for a 13-second
 * countdown. It then shows OtherObject and disables itself, which ends its own Update.
 */
using UnityEngine;

public class ActiveWhenNotActive2 : MonoBehaviour
{
    public ThroughDoorScript Trigger;
    public GameObject Object;
    public GameObject OtherObject;
    private float timer = 13;
    private bool start = false;
    void Update()
    {
        if (Trigger.processing)
        {
            Object.SetActive(true);
            // Latched, so the countdown keeps running after Trigger stops processing.
            start = true;
        }
        if (start)
        {
            if (timer > 0)
            {
                OtherObject.SetActive(false);
                timer -= Time.deltaTime;
            }
            else
            {
                OtherObject.SetActive(true);
                gameObject.SetActive(false);
            }
        }
    }
}
