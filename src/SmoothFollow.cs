/*
 * Spawns the player prefab in Awake and makes the camera follow its child named EmptyBody. Start
 * applies the preset view selected by UserPrefs.currentCameraControl, which rotates the target and
 * sets CameraRotation.x. In gameplay and tutorial states, Update first eases height toward
 * CameraRotation.y. At the end of Update it sets height, localHeight and distance, either to a
 * fixed wide view for rotation and end states or to the Constants values. LateUpdate places the
 * camera distance units behind the target along its damped rotation and aims at it.
 */
using UnityEngine;
using System;

public class SmoothFollow : MonoBehaviour {
	
	public Transform target;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	/// <summary>
	/// Static, so every instance and other classes share the follow distance that LateUpdate reads
	/// each frame.
	/// </summary>
	public static float distance;
	public static float height;
	public static float localHeight;
	private float myHeight;
	private float myDistance;
	private int lerpSpeed = 8;
	private bool setting;
	private bool stopLookAt;
	private Transform deer;
	/// <summary>
	/// Divisor for the lower height bound. With localHeight 8.3 the floor is 0.83, and a
	/// CameraRotation.y at or below it is reset to 8.3/9, about 0.92.
	/// </summary>
	public static int minFactor = 10;
	private bool checkJoyStick = false;
	private EasyMobileJoystick mobileJoyStick;
	
	private void Awake(){
		// Awake runs before Start, so target is already set when SetCameraAngle rotates it.
		string playerName = "Player/TRex";
		InitiatePlayer (playerName);
	}

	// Use this for initialization
	private void Start () {
		// Seeds the local and shared height and distance, then publishes them to Constants, which
		// Update reads back.
		myHeight = 8.3f;
		myDistance = 9.3f;
		height = myHeight;
		localHeight = height;
		stopLookAt = false;
		// Forcing 0 makes SetCameraAngle pick whichever preset matches 0.
		UserPrefs.currentCameraControl = 0;
		SetCameraAngle ();
		Constants.cameraDistance = myDistance;
		Constants.cameraHeight = myHeight;
	}


	
	private void Update () {
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.GAMEPLAY) {
			// Keeps the eased target above the floor. For example, localHeight 8.3 gives a floor
			// of 0.83, and CameraRotation.y is pushed to about 0.92.
			if (CameraRotation.y <= localHeight / minFactor) {
				CameraRotation.y = (localHeight / (minFactor - 1));
			}
			// At 60 fps each frame closes about 8/60, roughly 13%, of the gap.
			height = Mathf.Lerp (height, CameraRotation.y, Time.deltaTime * lerpSpeed);
			
			if (height < localHeight / minFactor) {
				height = localHeight / minFactor;
			}
			if (height > localHeight) {
				height = localHeight;
			}
			// Only gameplay refreshes the cached values from Constants; the tutorial branch below
			// eases and clamps without refreshing.
			myDistance = Constants.cameraDistance;
			myHeight = Constants.cameraHeight;
		} else if(SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.TUTORIAL){
			if (CameraRotation.y <= localHeight / minFactor) {
				CameraRotation.y = (localHeight / (minFactor - 1));
			}
			height = Mathf.Lerp (height, CameraRotation.y, Time.deltaTime * lerpSpeed);
			if (height < localHeight / minFactor) {
				height = localHeight / minFactor;
			}
			if (height > localHeight) {
				height = localHeight;
			}
		}
		// checkJoyStick is never cleared here, so the enable step runs once per instance, while
		// factor 1 looks up and disables the joystick every frame.
		if (UserPrefs.accelerometerFactor == 2 && !checkJoyStick) {
						checkJoyStick = true;
			mobileJoyStick = GameObject.FindWithTag ("Joystick").GetComponent<EasyMobileJoystick> ();
			mobileJoyStick.enableJoyStick = true;
				} else if (UserPrefs.accelerometerFactor == 1) {
			mobileJoyStick = GameObject.FindWithTag ("Joystick").GetComponent<EasyMobileJoystick> ();
			mobileJoyStick.enableJoyStick = false;		
				}

		// Runs after the branches above, so the height it assigns replaces the eased value within
		// the same frame. Rotation and end states get height 6.6 and distance 30, and all other
		// states copy Constants.
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.CAMERAROTATION ||
		    SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.LEVELCOMPLETE ||
		    SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.RATEUS ||
		    SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.CRASHED ||
		    SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.TIMEOVER) {

			height = 6.6f;
			localHeight = height;
			distance = 30f;
				} else {
						height = Constants.cameraHeight;
						localHeight = height;
						distance = Constants.cameraDistance;
				}
	
}
	
	void LateUpdate () {
		// Unity's overloaded bool also treats a destroyed target as false.
		if (!target) {
			return;
		}
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		float wantAngle = target.eulerAngles.x;
		float currentAngle = transform.eulerAngles.x;
		
		float wantAngleZ = target.eulerAngles.z;
		float currentAngleZ = transform.eulerAngles.z;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);
		
		// Pitch and roll are damped as well as yaw, so the camera tilts and rolls with the target.
		currentAngle = Mathf.LerpAngle (currentAngle, wantAngle, rotationDamping*Time.deltaTime);
		
		currentAngleZ = Mathf.LerpAngle (currentAngleZ, wantAngleZ, rotationDamping*Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (currentAngle, currentRotationAngle, currentAngleZ);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// With distance 30 and an identity rotation, the camera lands 30 units along negative z
		// from the target.
		transform.position -= currentRotation * Vector3.forward * distance;
		// Always look at the target
		
		transform.LookAt (target);	
	}

	private void SetCameraFOVForIphone(){
	
		} 
	
	public void OnGUI()
	{
	}

	public void SetCameraAngle()
	{

		// Each preset rotates the target's local yaw and sets CameraRotation.x to an angle plus
		// rotationFactor. An unmatched value is replaced by 1, and no view is applied until the
		// next call.
		if(UserPrefs.currentCameraControl == (int)CameraSetting.CAM_INITIAL)
			SetInitialCameraView();
		else if(UserPrefs.currentCameraControl == (int)CameraSetting.CAM_MAIN)
			SetMainCameraView();
		else if(UserPrefs.currentCameraControl == (int)CameraSetting.CAM_BOTTOM_LEFT)
			SetBottomLeftCameraView();
		else if(UserPrefs.currentCameraControl == (int)CameraSetting.CAM_TOP_LEFT)
			SetTopLeftCameraView();
		else if(UserPrefs.currentCameraControl == (int)CameraSetting.CAM_TOP)
			SetTopCameraView();
		else if(UserPrefs.currentCameraControl == (int)CameraSetting.CAM_TOP_RIGHT)
			SetTopRightCameraView();
		else if(UserPrefs.currentCameraControl == (int)CameraSetting.CAM_BOTTOM_RIGHT)
			SetBottomRightCameraView();
		else if(UserPrefs.currentCameraControl == (int)CameraSetting.CAM_TOP_FRONT)
			SetTopFrontCameraView();
		else if(UserPrefs.currentCameraControl == (int)CameraSetting.CAM_BOTTOM)
			SetBottomCameraView();
		else{
			UserPrefs.currentCameraControl = 1;
		}	
	}

	private void SetTopCameraView(){
		
		SetDefaultsPosition ();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,270,0));
		CameraRotation.x = 270 + CameraRotation.rotationFactor;
	}
	
	private void SetBottomCameraView(){
		
		SetDefaultsPosition ();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,90,0));
		CameraRotation.x = 90 + CameraRotation.rotationFactor;
	}

	private void SetTopLeftCameraView(){
		
		SetDefaultsPosition ();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,226,0));
		CameraRotation.x = 227 + CameraRotation.rotationFactor;
	}
	
	private void SetTopRightCameraView(){
		
		SetDefaultsPosition ();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,317,0));
		CameraRotation.x = 330 + CameraRotation.rotationFactor;
	}
	
	private void SetBottomLeftCameraView(){
		
		SetDefaultsPosition ();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,137,0));
		CameraRotation.x = 136 + CameraRotation.rotationFactor;
	}

	private void SetBottomRightCameraView(){
		
		SetDefaultsPosition ();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,42,0));
		CameraRotation.x = 47 + CameraRotation.rotationFactor;
	}
	
	private void SetTopFrontCameraView(){
		
		SetDefaultsPosition ();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
		CameraRotation.x = 180 +  CameraRotation.rotationFactor;
	}
	
	private void SetMainCameraView(){
		
		SetDefaultsPosition ();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		CameraRotation.x = 0 + CameraRotation.rotationFactor;
	}

	private void SetInitialCameraView(){
		
		SetDefaultsPosition ();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
		// Same target yaw as SetTopFrontCameraView, but CameraRotation.x starts from 0 rather than
		// 180.
		CameraRotation.x = 0 + CameraRotation.rotationFactor;
	}
	
	private void SetDefaultsPosition(){
	}

	/// <summary>
	/// Parameterless overload that always loads the Player/Tiger prefab; Awake calls the named
	/// overload instead.
	/// </summary>
	private void InitiatePlayer(){
		
		UnityEngine.Object playerPrefab = Resources.Load("Player/Tiger");
		
		Instantiate (playerPrefab);
		
		target = GameObject.Find ("EmptyBody").transform; 
	}
	
	/// <summary>
	/// Loads a Resources prefab by path, spawns it and targets the first object named EmptyBody. If
	/// none exists, Find returns null and the .transform access throws.
	/// </summary>
	private void InitiatePlayer(string playerName){
		
		UnityEngine.Object playerPrefab = Resources.Load (playerName);
		
		Instantiate (playerPrefab);
		
		target = GameObject.Find ("EmptyBody").transform; 
	}

	private void setCurrentVehicles(){
		
		// Maps the current episode to a vehicle index of 1, 2 or 3. Any other episode leaves
		// currentVehicle unchanged.
		if (UserPrefs.currentEpisode == (int)Episode.IceAge) {
			
			UserPrefs.currentVehicle = 1;	
			
		} else if (UserPrefs.currentEpisode == (int)Episode.Dinosaurs) {
			
			UserPrefs.currentVehicle = 2;	
			
		} else if (UserPrefs.currentEpisode == (int)Episode.Apocalypic) {
			
			
			UserPrefs.currentVehicle = 3;	
			
			
		}
		
	}

	private void setCameraDistanceHeight(){
		
		// All three listed vehicles use distance 13, with height -1 for the first and 0 for the
		// other two. Unlisted vehicles keep their current values.
		if (UserPrefs.currentVehicle == (int)Vehicles.iceAge_endgame) {
			
			
			distance = 13f;
			height = -1f;
		}
		else if(UserPrefs.currentVehicle == (int)Vehicles.mammoth){
			
			distance = 13f;
			height = 0;
			
		}else if(UserPrefs.currentVehicle == (int)Vehicles.mamoth_final){
			
			distance = 13f;
			height = 0;
			
		}
		
	}


	public void SetEscapeCamera(GameObject obj){

		stopLookAt = true;
		deer= obj.transform;
	
	}

	public void SetLionCamera(){
	
		// Update rewrites distance every frame from the game state, so this value lasts only until
		// the next Update.
		distance = 160;
	}
		
}
