/*
 * Each frame, this sets which of two story objects is active from their flags. While SIF is
 * unfinished and not noseted, OtherObject stays hidden; once SIF is finished, OtherObject is shown
 * and this object turns itself off. Once SIF is noseted, OtherObject's finished flag decides
 * whether SIF returns or, one time only, gives way to OtherObject.
 */
using UnityEngine;

public class ActiveWhenNotActive : MonoBehaviour
{
    [SerializeField] private FindingThingScript OtherObject;
    [SerializeField] private StoryImportantThing SIF;
    /// <summary>
    /// Makes the swap that hides SIF and shows OtherObject run on the first noseted frame only.
    /// </summary>
    private bool once = false;
    void Update()
    {
        if (SIF.finished == false)
        {
            if (SIF.noseted == false)
            {
                OtherObject.gameObject.SetActive(false);
            }
        }
        else
        {
            OtherObject.gameObject.SetActive(true);
            gameObject.SetActive(false);
        }
        if (SIF.noseted == true)
        {
            if (OtherObject.finished)
            {
                SIF.gameObject.SetActive(true);
                gameObject.SetActive(false);
            }
            else
            {
                if (!once)
                {
                    SIF.gameObject.SetActive(false);
                    OtherObject.gameObject.SetActive(true);
                    once = true;
                }
            }
        }
    }
}
