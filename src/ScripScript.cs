/*
 * Plays clips from scrips in a repeating sequence, one per interval, while something is inside the
 * trigger and Anim's AudioSource is playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScripScript : MonoBehaviour {
    AudioSource AS;
    public TwilightAnimation Anim;
    public AudioClip[] scrips;
    public float timer;
    float _timer;
    bool here;
    int i;

    void Start() {
        AS = GetComponent<AudioSource>();
        // The interval set in the Inspector is kept here so the countdown can restart after each
        // clip.
        _timer = timer;
        AS.volume = PlayerPrefs.HasKey("SoundVolume") ? PlayerPrefs.GetFloat("SoundVolume") : 1;
    }
    void OnTriggerEnter2D(Collider2D collision) {
        here = true;
    }
    void OnTriggerExit2D(Collider2D collision) {
        here = false;
    }
    void Update() {
        if (here && Anim.GetComponent<AudioSource>().isPlaying) {
            if (timer > 0) {
                timer -= Time.deltaTime;
            }
            else {
                // Clips play in array order; i wraps to 0 after the last one.
                AS.PlayOneShot(scrips[i]);
                if (i < scrips.Length - 1) {
                    i++;
                }
                else {
                    i = 0;
                }
                timer = _timer;
            }
        }
    }
}
