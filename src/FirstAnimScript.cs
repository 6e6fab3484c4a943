/*
 * Fades a black screen out, then plays an intro animation before handing over to the Twilight
 * object. timer counts down first: the screen stays fully black while timer is above 1, and during
 * the last second the remaining seconds are used as alpha. _timer, a copy of timer's starting
 * value, then sets how long twilightAnim shows. Example with timer 3: two seconds of black and one
 * of fading, then three seconds of animation, after which Twilight appears and this object
 * deactivates.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstAnimScript : MonoBehaviour
{
    public GameObject twilightAnim;
    public GameObject Twilight;
    public GameObject TwilightWaiting;
    public RawImage blackscreen;

    public float timer;
    float _timer;

    // Start is called before the first frame update
    void Start()
    {
        twilightAnim.SetActive(false);
        Twilight.SetActive(false);
        TwilightWaiting.SetActive(true);
        _timer = timer;
    }

    // Update is called once per frame
    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            if (timer > 1)
            {
                blackscreen.color = new Color(0, 0, 0, 1);
            }
            else
            {
                blackscreen.color = new Color(0, 0, 0, timer);
            }
        }
        else
        {
            if (_timer > 0)
            {
                TwilightWaiting.SetActive(false);
                twilightAnim.SetActive(true);
                _timer -= Time.deltaTime;
            }
            else
            {
                twilightAnim.SetActive(false);
                Twilight.SetActive(true);
                gameObject.SetActive(false);
            }
        }
    }
}
