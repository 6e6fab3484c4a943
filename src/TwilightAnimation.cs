/*
 * Moves the hero from Horizontal and Vertical values written by other scripts, sets the walk
 * animator flags, flips the sprite to face the direction of travel and loops footstep clips. While
 * maygo is false, the input is zeroed and the body sleeps, which is how the thought and door
 * scripts freeze the hero.
 */
using UnityEngine;

public class TwilightAnimation : MonoBehaviour
    {
	Animator anim;
	AudioSource audios;
	
	int i;
	float timer=0.3f;
	
	public AudioClip[] Steps;

	public bool maygo;
	bool _walk;
	bool _walkback;
	bool _walkforward;
	bool turn;

	[HideInInspector]
	public SpriteRenderer SR;
	public float Horizontal;
	public float Vertical;
	public float MaxSpeed=10f;
	public float running=1;
	
	void Start ()
	{
		anim=GetComponent<Animator>();
		audios=GetComponent<AudioSource>();
		SR=GetComponent<SpriteRenderer>();
		turn=false;
		
		if(PlayerPrefs.HasKey("SoundVolume"))
		{audios.volume=PlayerPrefs.GetFloat("SoundVolume");}
	}

	void FixedUpdate()
	{
	anim.SetBool("walk",_walk);
	anim.SetBool("walkback",_walkback);
	anim.SetBool("walkforward",_walkforward);

		if(maygo==true)
		{

			
			// The flip is applied one physics step after the direction change is detected below.
			if(turn==true)
			{
				SR.flipX=!SR.flipX;
				turn=false;
			}
			if(Horizontal!=0)
			{
				if(Vertical==0)
				{_walk=true;}

				if(SR.flipX==false&&Horizontal<0)
				{turn=true;}
				if(SR.flipX==true&&Horizontal>0)
				{turn=true;}
				
				// Horizontal speed is Horizontal*MaxSpeed*running, while vertical speed ignores
				// running. Animation speed is running/2+0.5, so running 1 plays at normal speed.
				transform.GetComponent<Rigidbody2D>().velocity = new Vector2(Horizontal * MaxSpeed * running, GetComponent<Rigidbody2D>().velocity.y);
				anim.speed=running/2+0.5f;
				if(timer>0)
				{
					timer-=Time.deltaTime;
				}
				else
				{
					audios.PlayOneShot(Steps[i]);
					if(i<Steps.Length-1)
					{i++;}
					else{i=0;}
					
					// Steps come every 0.5 s when walking purely sideways and every 0.3 s
					// otherwise. The clip index wraps back to 0 after the last clip.
					if(Vertical==0)
					{timer=0.5f;}else{timer=0.3f;}
				}
			}
			else
			{
				_walk=false;
			}
			
			if(Vertical!=0)
			{
				transform.GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, Vertical * MaxSpeed);
				
				if(Vertical<0)
				{_walkforward=true; _walk=true;}
				if(Vertical>0)
				{_walkback=true; _walk=true;}

				if(Horizontal==0)
				{
					if(timer>0)
					{
						timer-=Time.deltaTime;
					}
					else
					{
						audios.PlayOneShot(Steps[i]);
						if(i<Steps.Length-1)
						{i++;}
						else{i=0;}
						timer=0.3f;
					}
				}
			}
			
			else
			{_walkforward=false; _walkback=false;}
			
			// With no input, putting the body to sleep stops it at once instead of letting it
			// drift.
			if(Vertical==0&&Horizontal==0)
			{transform.GetComponent<Rigidbody2D>().Sleep();}
		}
		else
		{
			Horizontal=0;Vertical=0;
			_walk=false; _walkback=false; _walkforward=false;
			transform.GetComponent<Rigidbody2D>().Sleep();
		}
    }
}
