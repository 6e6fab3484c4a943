/*
 * Scrolls a wide room opposite to the hero's walking direction while the hero is inside this
 * trigger and past world x 0, keeping the room's local x between minX and maxX.
 */
using UnityEngine;

public class TranslatingBigRoomScript : MonoBehaviour
    {
	public GameObject Room;
	public GameObject Alex;

	public float speed=10; public int minX; public int maxX;
	float baseSpeed;

	bool Enter;

	void OnTriggerEnter2D(){Enter=true;}
	void OnTriggerExit2D(){Enter=false;}

	void Start ()
	{
		baseSpeed=speed;
	}
	
	void Update ()
	{
		if(Alex.GetComponent<TwilightAnimation>().Horizontal<0)
		{
			if(Alex.transform.position.x<0 && Enter==true)
			{
				if(Room.transform.localPosition.x<maxX)
				{
					Room.transform.Translate(Vector2.right*Time.deltaTime*speed);
				}
			}
		}
		if(Alex.GetComponent<TwilightAnimation>().Horizontal>0)
		{
			if(Alex.transform.position.x>0 && Enter==true)
			{
				if(Room.transform.localPosition.x>minX)
				{
					Room.transform.Translate(Vector2.left*Time.deltaTime*speed);
				}
			}
		}

		// Scales the scroll speed by the same running/2+0.5 factor the walk animation uses. For
		// example, running 2 gives 1.5 times the base speed.
		if(Alex.GetComponent<TwilightAnimation>())
		{if(Alex.GetComponent<TwilightAnimation>().running!=0)
		{speed=baseSpeed*(Alex.GetComponent<TwilightAnimation>().running/2+0.5f);}}
    }
}
