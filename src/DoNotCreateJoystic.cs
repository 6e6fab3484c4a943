/*
 * Blocks joystick movement while this collider is pressed with fewer than two touches, and allows
 * it again on release.
 */
using UnityEngine;

public class DoNotCreateJoystic : MonoBehaviour
{
    public MovingControllerAndroid Joystic;
    private void OnMouseDown()
    {
        if (Input.touchCount < 2)
        {
            Joystic.MayGo = false;
        }
        else
        {
            Joystic.MayGo = true;
        }
    }
    private void OnMouseUp()
    {
        Joystic.MayGo = true;
    }
}
