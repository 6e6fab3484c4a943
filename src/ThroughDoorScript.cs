/*
 * Lets the hero go through a door. A prompt shows while a body with a Rigidbody2D is in the
 * trigger. Clicking the door hides the hero and shows the opening object for timer seconds, then
 * swaps LastRoom for NewRoom and brings back the hero and the joystick.
 */
using UnityEngine;

public class ThroughDoorScript : MonoBehaviour
    {
	public float timer = 4;
	public bool processing;
	
	private float _timer;
	
	public MovingControllerAndroid Joystic;
	public GameObject Ask;
	public GameObject AlexOpening;
	public GameObject Alex;
	
	public GameObject LastRoom;
	public GameObject NewRoom;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.GetComponent<Rigidbody2D>())
		{Ask.SetActive(true);}
	}
	void OnTriggerExit2D(Collider2D other)
	{
		if(other.GetComponent<Rigidbody2D>())
		{Ask.SetActive(false);}
	}
	
	void OnMouseDown()
	{
		if(Ask.activeSelf==true)
		{
			Joystic.MayGo=false;
			processing=true;
		}
	}
	void OnMouseUp()
	{Joystic.MayGo=true;}
	
	void Start ()
	{
		AlexOpening.SetActive(false);
		Ask.SetActive(false);
		_timer=timer;
	}
	
	void Update ()
	{
		// Hides the prompt once Alex is more than 5 units away, even if no trigger exit has fired.
		if(Vector3.Distance(Alex.transform.position,transform.position)>5)
		{Ask.SetActive(false);}
		
		if(processing==true)
		{
			Alex.SetActive(false);
			if(timer>0)
			{
				AlexOpening.SetActive(true);
				timer-=Time.deltaTime;
			}
			else
			{
				Joystic.MayGo=true;
				AlexOpening.SetActive(false);
				LastRoom.SetActive(false);
				NewRoom.SetActive(true);
				processing=false;
				// Resets the countdown from the value saved in Start, so the door can be used
				// again.
				timer=_timer;
				Alex.SetActive(true);
			}
		}
    }
}
