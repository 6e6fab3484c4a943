/*
 * Escape opens a quit prompt that freezes Twy. Return then loads scene 0, while a second Escape
 * after a short delay, or the Opposit button, closes it. SetExit loads scene 0 directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ExitGame : MonoBehaviour
{
    public TwilightAnimation Twy;
    public GameObject Ask3;
    private float timer2 = 0.1f;
    public bool quiting;
    private bool processing = false;
    void Start()
    {
        Ask3.SetActive(false);
    }
    public void Opposit()
    {
        timer2 = 0.1f;
        quiting = false;
        Twy.maygo = true;
    }
    public void SetExit()
    {
        SceneManager.LoadScene(0);
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            quiting = true;
        }
        if (quiting)
        {
            Ask3.SetActive(true);
            Twy.maygo = false;
            if (Input.GetKeyDown(KeyCode.Return))
            {
                SceneManager.LoadScene(0);
            }
            // Without this 0.1 s wait, the Escape press that opened the prompt would be seen again
            // below in the same frame and close it at once.
            if (timer2 > 0)
            {
                timer2 -= Time.deltaTime;
            }
            else
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    timer2 = 0.1f;
                    Twy.maygo = true;
                    quiting = false;
                }
            }
        }
        if (!quiting)
        {
            Ask3.SetActive(false);
        }
    }
}
