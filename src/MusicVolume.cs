/*
 * Applies the saved MusicVolume preference, or 1 when none is stored, to this object's AudioSource
 * at start, and stores the same value in the public volume field.
 */
using UnityEngine;

public class MusicVolume : MonoBehaviour
{
    public float volume;

    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("MusicVolume"))
        {
            GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
            volume = PlayerPrefs.GetFloat("MusicVolume");
        }
        else
        {
            volume = 1f;
            GetComponent<AudioSource>().volume = 1f;
        }
    }
}
