/*
 * The exit from the main room. Any 2D collider in the trigger shows Ask, and a click while it is
 * up plays a sound, blocks the joystick and starts a countdown of timer seconds. During the
 * countdown the opening animation replaces Twilight, and then scene level is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitMainRoomScript : MonoBehaviour
{
    public MovingControllerAndroid Joystic;
    private AudioSource audios;
    public AudioClip Scrip;
    public int level;
    public GameObject Ask;
    public GameObject Twilight;
    public GameObject TwilightAnim;
    public float timer;
    bool starting = false;
    void OnTriggerEnter2D(Collider2D other)
    {
        Ask.SetActive(true);
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        Ask.SetActive(false);
    }
    private void OnMouseDown()
    {
        if (Ask.activeSelf)
        {
            Joystic.MayGo = false;
            starting = true;
            audios.PlayOneShot(Scrip);
        }
    }
    private void OnMouseUp()
    {
        Joystic.MayGo = true;
    }
    void Start()
    {
        // audios must be fetched here before OnMouseDown plays through it; a saved SoundVolume
        // fraction overrides its volume.
        audios = GetComponent<AudioSource>();
        TwilightAnim.SetActive(false);
        Ask.SetActive(false);
        if (PlayerPrefs.HasKey("SoundVolume"))
        {
            audios.volume = PlayerPrefs.GetFloat("SoundVolume");
        }
    }
    void Update()
    {
        // The countdown length comes from the serialized timer, and the scene keeps reloading each
        // frame after it runs out until the switch happens.
        if (starting)
        {
            if (timer > 0)
            {
                Twilight.SetActive(false);
                TwilightAnim.SetActive(true);
                timer -= Time.deltaTime;
            }
            else
            {
                SceneManager.LoadScene(level);
            }
        }
    }
}
