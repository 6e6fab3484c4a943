/*
 * Feeds the flashlight animators with fonarOn and up/down flags. F toggles the on flag while a
 * listed room is active. The tilt of the matching fonarscript Light sets up or down, with the sign
 * read the other way when the sprite is flipped.
 */
using UnityEngine;

public class twilightfonaranim : MonoBehaviour
    {
	public GameObject[] room;
	public Animator[] anim;
	bool fonaron;
	
	bool _up;
	bool _down;
	
	fonarscript FS; 

	void Start()
	{
		FS=GetComponent<fonarscript>();
	}

	void Update ()
	{
		for(int i=0;i<anim.Length;i++)
		{
			if(anim[i].isActiveAndEnabled)
			{
			anim[i].SetBool("up",_up);
			anim[i].SetBool("down",_down);
			anim[i].SetBool("fonarOn",fonaron);
			}
		}
		for(int i=0;i<room.Length;i++)
		{
			if(Input.GetKeyDown(KeyCode.F)&&room[i].activeSelf==true)
			{
				fonaron=!fonaron;
			}
			if(room[i].activeSelf==true)
			{
					// A z of exactly 0 leaves the previous up and down flags unchanged.
					if(GetComponent<fonarscript>().SR[i].flipX==false)
					{
						if(FS.Light[i].transform.rotation.z>0)
						{_up=true; _down=false;}
						if(FS.Light[i].transform.rotation.z<0)
						{_up=false; _down=true;}
					}
					else
					{
						if(FS.Light[i].transform.rotation.z<0)
						{_up=true; _down=false;}
						if(FS.Light[i].transform.rotation.z>0)
						{_up=false; _down=true;}
					}
			}
		}
    }
}
