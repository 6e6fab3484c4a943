/*
 * Once Trigger has finished, hides the current hero objects and plays Animation beside the hero
 * for timer seconds. It then shows NewTwilight at the same spot and facing and shows Think. If
 * OldKomment never finished, it is replaced by NewKomment. Finally this object deactivates itself.
 */
using UnityEngine;

public class TwilightUnwearFreeWithoutSMS : MonoBehaviour
    {
	public FindingThingScript Trigger;
	public FindingThingScript OldKomment;
	public FindingThingScript NewKomment;
	public GameObject Think;
	public GameObject Animation;
	
	public GameObject[] Twilight;
	public GameObject[] NewTwilight;
	public float timer;
	
	void Start ()
	{
		Animation.SetActive(false);
	}
	
	void Update ()
	{
		if(Trigger.finished)
		{
			foreach(GameObject twilight in Twilight)
			{twilight.SetActive(false);}
			
			if(timer>0)
			{
				timer-=Time.deltaTime;
				// Animation is placed 1.5 units to the right when the hero is flipped and 1.5
				// units to the left otherwise; its own flipX is only ever set to true here.
				if(Twilight[0].GetComponent<SpriteRenderer>().flipX==true)
				{
					Animation.GetComponent<SpriteRenderer>().flipX=true;
					Animation.transform.position=new Vector2(Twilight[0].transform.position.x+1.5f,Twilight[0].transform.position.y);
				}
				else
				{
					Animation.transform.position=new Vector2(Twilight[0].transform.position.x-1.5f,Twilight[0].transform.position.y);
				}
				Animation.SetActive(true);
			}
			else
			{
				Animation.SetActive(false);
				NewTwilight[0].GetComponent<SpriteRenderer>().flipX = Twilight[0].GetComponent<SpriteRenderer>().flipX;
				NewTwilight[0].transform.position=Twilight[0].transform.position;
				foreach(GameObject twilight in NewTwilight)
				{twilight.SetActive(true);}
				Think.SetActive(true);
				
				if(OldKomment.finished==false)
				{
				OldKomment.gameObject.SetActive(false);
				NewKomment.gameObject.SetActive(true);
				}
				gameObject.SetActive(false);
			}
		}
	}
}
