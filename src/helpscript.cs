/*
 * Once TS is deactivated, shows help for two seconds, then deactivates both help and this object.
 */
using UnityEngine;

public class helpscript : MonoBehaviour
    {
	public GameObject TS;
	public GameObject help;
	
	float timer=2;
	
	void Start ()
	{
		help.SetActive(false);
	}
	
	void Update ()
	{
		if(TS.activeSelf==false)
		{
			if(timer>0)
			{
				help.SetActive(true);
				timer-=Time.deltaTime;
			}
			else
			{
				help.SetActive(false);
				gameObject.SetActive(false);
			}
		}
    }
}
