using UnityEngine;

public class JoysticMayGo : MonoBehaviour
{
    public MovingControllerAndroid Joystic;
    ThinkingScript Thinking;

    // Start is called before the first frame update
    void Start()
    {
        Thinking = GetComponent<ThinkingScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Thinking.finished)
        {
            Joystic.MayGo = true;
            enabled = false;
        }
    }
}
