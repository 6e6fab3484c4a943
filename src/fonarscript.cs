/*
 * Runs the flashlight. CallFonarik toggles it on or off. Update shows the button only while a
 * listed room is active, aims each Light by mouse or touch drag inside a rotation band, mirrors it
 * to the hero's facing, and swaps the Light and Dark objects by the on/off state. Aiming needs
 * check, which is set by clicking the collider with a mouse or by a touch whose world x lies
 * between minX and maxX. Inside the band, holding keyup or keydown (the console menu's FonarKeyUp
 * and FonarKeyDown, ] and [ by default) turns the beam up or down at speed degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class fonarscript : MonoBehaviour
    {
	public SpriteRenderer[] SR;
	public Image Button;
	public Sprite Off, On;
	
	public AudioClip click;
	AudioSource audios;
	
	public float speed;
	public float minX;
	public float maxX;
	
	public GameObject[] Light;
	public GameObject[] Dark;
	
	public GameObject[] Rooms;
	
	bool onoff;
	bool check;
	
	KeyCode keyup;
	KeyCode keydown;

	BoxCollider2D _collider;

	public void CallFonarik()
	{
		// Flips the state once for each active room, so a single active room gives one toggle with
		// one click.
		for(int i=0;i<Rooms.Length;i++)
		{
			if(Rooms[i].activeSelf)
			{
				onoff=!onoff;
				audios.PlayOneShot(click);
				if(onoff){_collider.enabled=true;}
			}
		}
	}
	
	void OnMouseDown()
	{
		if(Input.touchCount==0)
		{
			check=true;
		}
	}
	void OnMouseUp()
	{
		if(Input.touchCount==0)
		{
			check=false;
		}
	}

	bool RoomActive
	{
		get{
			foreach(GameObject Room in Rooms)
			{
				if(Room.activeSelf)
				{
					return true;
				}
			}
			return false;
		}
	}
	
	void Start()
	{
		
		_collider=GetComponent<BoxCollider2D>();
		audios=GetComponent<AudioSource>();
		if(PlayerPrefs.HasKey("FonarKeyUp")){keyup=(KeyCode)PlayerPrefs.GetInt("FonarKeyUp");}
		if(PlayerPrefs.HasKey("FonarKeyDown")){keydown=(KeyCode)PlayerPrefs.GetInt("FonarKeyDown");}
		if(keyup==0){keyup=KeyCode.RightBracket;}
		if(keydown==0){keydown=KeyCode.LeftBracket;}
		
		if(PlayerPrefs.HasKey("SoundVolume"))
		{audios.volume=PlayerPrefs.GetFloat("SoundVolume");}
	}
	
	void Update ()
	{
		if(Input.touchCount>0)
		{
			Vector2 tap;
			// With two touches, the second touch is the one that aims.
			if(Input.touchCount==2)
			{tap=Camera.main.ScreenToWorldPoint(Input.touches[1].position);}
			else
			{tap=Camera.main.ScreenToWorldPoint(Input.touches[0].position);}
			
			if(tap.x>minX && tap.x<maxX)
			{check = true;}
			else
			{check = false;}
		}
		float turn=0;
		if(Input.GetKey(keyup)){turn+=speed*Time.deltaTime;}
		if(Input.GetKey(keydown)){turn-=speed*Time.deltaTime;}
		for(int i=0;i<Light.Length;i++)
		{
			if(RoomActive)
			{
				Button.gameObject.SetActive(true);
				if(onoff)
				{_collider.enabled=true;}
			}
			else
			{
				Button.gameObject.SetActive(false);
				_collider.enabled=false;
			}
			
			
			
			if(Input.GetKeyDown(KeyCode.E)&&Light[i].activeSelf==true)
			{Dark[i].SetActive(true);_collider.enabled=true;}

			if(SR[i].flipX==true)
			{
				// rotation.z is a quaternion component, not degrees. Inside (-0.5, 0.4) the light
				// follows input. Outside that band, it is nudged 1 degree per frame back toward
				// it.
				if (Light[i].transform.rotation.z > -0.5 && Light[i].transform.rotation.z < 0.4)
				{
					Light[i].transform.Rotate(Vector3.back, turn, Space.Self);
					if(check==true)
					{
						if(Input.touchCount==0)
						{Light[i].transform.Rotate(Vector3.back, Input.GetAxis("Mouse Y"), Space.Self);}
						else if(Input.touchCount==1)
						{Light[i].transform.Rotate(Vector3.back, Input.touches[0].deltaPosition.y/2, Space.Self);}
						else if(Input.touchCount==2)
						{Light[i].transform.Rotate(Vector3.back, Input.touches[1].deltaPosition.y/2, Space.Self);}
					}
				}
				else if (Light[i].transform.rotation.z < -0.5) {Light[i].transform.Rotate(Vector3.forward, 1, Space.Self);}
				else {Light[i].transform.Rotate(Vector3.forward, -1, Space.Self);}
				// Pins the light every frame to a fixed offset on the side matching the hero's
				// flip, with its own sprite flipped the other way.
				Light[i].transform.localPosition=new Vector3(-0.104f,0.4f,-2);
				Light[i].GetComponent<SpriteRenderer>().flipX=false;
			}
			else
			{
				if (Light[i].transform.rotation.z > -0.5 && Light[i].transform.rotation.z < 0.4)
				{
					Light[i].transform.Rotate(Vector3.forward, turn, Space.Self);
					if(check==true) {
					if(Input.touchCount==0)
						{Light[i].transform.Rotate(Vector3.forward, Input.GetAxis("Mouse Y"), Space.Self);}
						else if(Input.touchCount==1)
						{Light[i].transform.Rotate(Vector3.forward, Input.touches[0].deltaPosition.y/2, Space.Self);}
						else if(Input.touchCount==2)
						{Light[i].transform.Rotate(Vector3.forward, Input.touches[1].deltaPosition.y/2, Space.Self);}
						}
				}
				else if (Light[i].transform.rotation.z < -0.5) {Light[i].transform.Rotate(Vector3.forward, 1, Space.Self);}
				else {Light[i].transform.Rotate(Vector3.forward, -1, Space.Self);}
				Light[i].transform.localPosition=new Vector3(0.095f,0.4f,-2);
				Light[i].GetComponent<SpriteRenderer>().flipX=true;
			}
		}
		
		// Sets the Light and Dark objects from onoff every frame, after the E key handling above.
		// While the light is off, the collider is also kept disabled.
		if(onoff==true)
		{
			for(int i=0;i<Light.Length&&i<Dark.Length;i++)
			{
			Dark[i].SetActive(false);
			Light[i].SetActive(true);
			Button.sprite=On;
			}
		}
		else
		{
			_collider.enabled=false;
			for(int i=0;i<Light.Length&&i<Dark.Length;i++)
			{
			Dark[i].SetActive(true);
			Light[i].SetActive(false);
			Button.sprite=Off;
			}
		}
		
		
		
		
    }
}
