/*
 * Types out a thought one text chunk at a time once the hero enters its trigger, playing a click
 * for each chunk while the hero is held still and a menu is shown. Space or a left click jumps
 * ahead to the next pause point, or to the end when none is left. A second press, after that
 * jump is done, goes back to timed typing. When every chunk has been shown, it clears the text,
 * lets the hero move again and deactivates its own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThinkingScript : MonoBehaviour
    {
	
		[HideInInspector]
		public int i;
		private float timer;
		public Text placetext;
		
		private AudioSource audi;
		public AudioClip pik;
		
		public ExitGame Exiting;
		
		public bool starting=false;
		public bool finished=false;
		bool skipping=false;
		
		public string[] text;
		/// <summary>
		/// Chunk counts at which typing waits 2.8 s instead of 0.2 s. For example, pause {3} holds
		/// after the third chunk appears, unless that chunk was the last one.
		/// </summary>
		public int[] pause;
		public int[] clear;
		int j;
		int paused;
		
		public GameObject Menu;
		public TwilightAnimation MayGo;
		
		void Start ()
		{
			audi=GetComponent<AudioSource>();
			Menu.SetActive(false);
			placetext.enabled=false;
			placetext.text=string.Empty;
			// A stored "pik" of 0 mutes the clicks; otherwise a stored SoundVolume sets their volume.
			if(PlayerPrefs.HasKey("pik")&&PlayerPrefs.GetInt("pik")==0)
			{audi.volume=0;}
			else
			{
				if(PlayerPrefs.HasKey("SoundVolume"))
				{audi.volume=PlayerPrefs.GetFloat("SoundVolume");}
				else
				{audi.volume=1f;}
			}
		}
		void OnTriggerEnter2D ()
		{starting=true;}
		
		
		void Update ()
		{if(Exiting.quiting==false)
		{
			if (starting==true)
			{
			
				placetext.enabled=true;
				Menu.SetActive(true);
				MayGo.maygo=false;
			
				if(skipping==false)
				{
					if (timer>0)
					{timer-=Time.deltaTime;}
					else
					{
						timer=0.2f;
						if(i<text.Length)
						{
							placetext.text+=text[i];
							
							audi.PlayOneShot(pik);
					
							i++;
						}
						for(j=0;j<pause.Length;j++)
						{
							if(i==pause[j]&&i!=text.Length)
							{timer=2.8f;}
						}
						
						for(j=0;j<clear.Length;j++)
						{if(i==clear[j]){placetext.text=string.Empty;}}
					}
					
				}
				else
				{
					if(timer>0)
					{
						// In skip mode, finds the first pause index beyond the current chunk, or the
						// end when none is left, and sets timer to 0, which the second press checks
						// before timed typing resumes.
						for(j=0;j<pause.Length;j++)
						{
							if(i<pause[j])
							{
								paused=pause[j];
								timer=0;
								break;
							}
						}
						if(timer>0)
						{paused=text.Length;timer=0;}
					}
					if(i<paused)
					{
						
						placetext.text+=text[i];
						i++;
					}
					for(j=0;j<clear.Length;j++)
						{if(i==clear[j]){placetext.text=string.Empty;}}
				}
				if(Input.GetKeyDown(KeyCode.Space)||Input.GetMouseButtonDown(0))
				{if(!skipping)
				{
					skipping=true;
					timer=1;
					// One chunk before the end, a press counts as finishing, so the check below
					// ends the thought.
					if(i==text.Length-1)
					{i=text.Length;}
				}}
				if(Input.GetKeyDown(KeyCode.Space)||Input.GetMouseButtonDown(0))
				{if(timer==0&&skipping)
				{
					skipping=false;
				}}
				if (i==text.Length)
				{
					finished=true;
					placetext.text=string.Empty;
					MayGo.maygo=true;
					Menu.SetActive(false);
					placetext.enabled=false;
					gameObject.SetActive(false);
				}
			}
			
		}else{Menu.SetActive(false);placetext.enabled=false;}
		}
    }
