/*
 * Once both the Trigger1 thought and the Trigger2 dialogue are finished, activates
 * ReturnableObject and deactivates itself.
 */
using UnityEngine;

public class PinkieCheckTwoTriggers : MonoBehaviour
{
    public ThinkingScript Trigger1;
    public FindingThingScript Trigger2;
    public GameObject ReturnableObject;

    private void Update()
    {
        if (Trigger1.finished && Trigger2.finished)
        {
            ReturnableObject.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
