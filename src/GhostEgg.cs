/*
 * Places a faint sprite at a random point inside the min and max bounds and keeps it invisible for
 * a random delay. It then shows the sprite at 0.4 alpha for 0.3 seconds before deactivating. Every
 * frame it flips the sprite to face Player.
 */
using UnityEngine;

public class GhostEgg : MonoBehaviour
{
    public float minX;
    public float maxX;
    public float minY;
    public float maxY;
    public Transform Player;
    SpriteRenderer SR;

    public float timer1;
    float timer2 = 0.3f;

    // Start is called before the first frame update
    void Start()
    {
        SR = GetComponent<SpriteRenderer>();

        // Integer arguments select the int overload, so the delay is a whole number of seconds
        // from 3 to 99.
        timer1 = Random.Range(3, 100);
        transform.position = new Vector2(Random.Range(minX, maxX), Random.Range(minY, maxY));
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 target = Player.position;
        if (target.x > transform.position.x)
        {
            SR.flipX = false;
        }
        else
        {
            SR.flipX = true;
        }

        if (timer1 > 0)
        {
            timer1 -= Time.deltaTime;
            SR.material.color = new Color(0.2f, 0.2f, 0.2f, 0f);
        }
        else
        {
            SR.material.color = new Color(0.2f, 0.2f, 0.2f, 0.4f);
            if (timer2 > 0)
            {
                timer2 -= Time.deltaTime;
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
