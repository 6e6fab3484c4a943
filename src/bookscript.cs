/*
 * Checks one Thing per frame, cycling through the array. When one is starting, it activates
 * UsedTrigger if OldTrigger had already started; otherwise it marks OldTrigger finished, hides it
 * and activates Newtrigger. Either way it then deactivates itself.
 */
using UnityEngine;

public class bookscript : MonoBehaviour
    {
	public GameObject Newtrigger;
	public GameObject OldTrigger;
	public GameObject UsedTrigger;
	
	public FindingThingScript[] Thing;
	int i;
	
	void Update ()
	{
		if(Thing[i].starting==true)
		{
			if(OldTrigger.GetComponent<FindingThingScript>().starting)
			{
				UsedTrigger.SetActive(true);
				gameObject.SetActive(false);
			}
			else
			{
				OldTrigger.GetComponent<FindingThingScript>().finished=true;
				OldTrigger.SetActive(false);
			
				Newtrigger.SetActive(true);
				gameObject.SetActive(false);
			}
		}
		if(i<Thing.Length-1)
		{i++;}else{i=0;}
    }
}
