/*
 * Counts down timer seconds (20 by default) and then loads scene 0.
 */
using UnityEngine;

public class TheLastScript : MonoBehaviour {
    public float timer = 20;

    void Update() {
        if (timer > 0) {
            timer -= Time.deltaTime;
        }
        else UnityEngine.SceneManagement.SceneManager.LoadScene(0);
	}
}
