using UnityEngine;

//rotating lightning object on start screen
public class ThunderRotation : MonoBehaviour {

	//declaring the reference to player
	GameObject player;
	//Distination pont
	Vector3 thunder_position;
	//Distination angle
	Quaternion thunder_rotation;
	
	//Flag
	bool change;
	
	//Lightning position and rotation
	Transform lightning_transform;
	
	//thunder properities
	private bool isThunderActive;
	private bool isInvoking;
	
	//Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player");
		//Calls changeRotation method every 3sec
		InvokeRepeating("changeRotation",3,3);
		//sets the position of the object to its current position
		thunder_position = transform.position;
		//sets the rotation of the object to its current rotation
		thunder_rotation = transform.rotation;
		//finds the lightning transform with the tag LightningPos
		lightning_transform = GameObject.FindWithTag("LightningPos").transform;
	}
	
	// Update is called once per frame
	void Update () {
		//if flag is off
		if(!change) 
		{
			//sets the object position to the stored position
			transform.position = thunder_position;
			//sets the object rotation to the stored rotation
			transform.rotation = thunder_rotation;
		}
		else
		{
			// Takes the LightningPos pose once per change; Update then holds it every frame, so
			// the object jumps every 3 s, first after 3 s.
			thunder_position = lightning_transform.position;
			thunder_rotation = lightning_transform.rotation;
			change = false;//sets the flag off
		}		
	}
	void changeRotation(){
		//sets the flag on
		change=true;		
	}	

	public void setIsThunderActive(bool dec)
	{
		isThunderActive = dec;
		if(isThunderActive)
		{
			// Zero delay plays the sound at once, then every 4 s.
			InvokeRepeating("playThunderSound", 0, 4);
			isInvoking = true;
		}
		else
		{
			// Only the sound stops; the 3 s pose changes go on.
			CancelInvoke("playThunderSound");
			isInvoking = false;
		}
	}
	
	//action to play the sound
	void playThunderSound()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.THUNDERSOUND);
	}
}
