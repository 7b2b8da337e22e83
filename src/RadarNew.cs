/*
 * Draws a minimap in the immediate-mode GUI: a background texture with one icon for each tagged
 * object near the player. Objects are found by tag only during a two-second window opened by
 * setSearchFlag; the rest of the time the arrays from the last scan are redrawn. During a scan the
 * "(Clone)" suffix is stripped from object names, so each animal's name can be compared with a
 * fixed list to choose its icon. drawBlip turns each world position into a screen offset relative
 * to the player's heading.
 */
using UnityEngine;

public class RadarNew : MonoBehaviour {

	public Texture blipPlayer;
	public Texture blipFOV;
	public Texture blipLion;
	public Texture blipLioness;
	public Texture blipBear;
	public Texture blipBuffalo;
	public Texture blipZebra;
	public Texture blipElephant;
	public Texture blipRhino;
	public Texture blipFox;
	public Texture blipCat;
	public Texture blipSnake;
	public Texture blipDeer;
	public Texture blipWolf;
	public Texture blipHare;
	public Texture blipRat;
	public Texture blipStag;
	public Texture blipSheep;
	public Texture blipGoat;
	public Texture blipCompsognathus;
	public Texture blipDiplodocus;
	public Texture blipParasaurolophus;
	public Texture blipStegosaurus;
	public Texture blipVelociraptor;
	public Texture blipSabertooth;
	public Texture blipSleepingArea;
	public Texture blipMate;
	public Texture blipHome;
	public Texture blipWater;
	public Texture blipCarrion;

	public Texture radarBG;
	public Transform centerObject;
	public float radarZoom;

	/// <summary>
	/// The suffix removed from the names of instantiated objects so they match the plain names
	/// tested below.
	/// </summary>
	string removeString;
	int index;

	/// <summary>
	/// Divisors applied to the screen size in Start and resume to place the radar, and in Start to
	/// size its blips.
	/// </summary>
	float radarXAdjustRatio;
	float radarYAdjustRatio;
	float radarX;
	float radarY;
	float radarUpdatedX;
	float radarUpdatedY;

	/// <summary>
	/// Reference background height; offsets are scaled by the drawn height divided by this, so the
	/// map keeps its proportions at any resolution.
	/// </summary>
	int originalBGLength;
	int originalBGHeight;
	float radarBGSize;
	float radarBlipPos;
	float radarBlipSize;
	float radarUpdatedBlipSize;

	float playerBlipPos;
	float playerBlipSize;
	float playerUpdatedBlipSize;

	float playerFOVBlipPosX;
	float playerFOVBlipPosY;
	float playerFOVBlipSize;


	/// <summary>
	/// Objects whose world distance from the player is above this get no icon.
	/// </summary>
	public float radarMaxDistance;
	private GameObject[] type1Animals;
	private GameObject[] type2Animals;
	private GameObject[] type3Animals;
	private GameObject[] sleepingPlaces;
	private GameObject mate;
	private GameObject[] waterPlanes;
	private GameObject[] carrions;
	private GameObject home;
	string tagFilter1 = "Type1Animal";
	string tagFilter2 = "Type2Animal";
	string tagFilter3 = "Type3Animal";
	string tagFilter4 = "Eatable";
	string tagFilter5 = "SleepingPlace";
	string tagFilter6 = "Mate";
	string tagFilter7 = "DeadAnimal";
	/// <summary>
	/// True for two seconds after setSearchFlag. While it is set, each GUI pass rescans tags and
	/// renames objects.
	/// </summary>
	bool searchFlag;


	// Use this for initialization
	void Start () {
		centerObject = GameObject.FindWithTag("Player").transform;
		removeString = "(Clone)";
		radarXAdjustRatio = .95f;
		radarYAdjustRatio = 5.6f;
		radarBGSize = 3;
		radarBlipSize = 35;
		playerBlipSize = 10;
		originalBGLength = 180;
		originalBGHeight = 183;
		playerBlipPos = 2.3f;
		radarBlipPos = 2.2f;

		playerFOVBlipPosX = 3f;
		playerFOVBlipPosY = 35f;
		playerFOVBlipSize = 20f;


		// With a 1000 × 600 screen: radarX = 1000 − 1000/0.95 ≈ −52.6 and radarY = 600/5.6 ≈
		// 107.1. The background is then 333.3 × 200, drawn partly off the left edge.
		radarX = Screen.width - Screen.width/radarXAdjustRatio;
		radarY = Screen.height/radarYAdjustRatio;

		radarUpdatedX = Screen.width/radarBGSize;
		radarUpdatedY = Screen.height/radarBGSize;
		// At 1000 pixels wide, creature icons are 1000/35 ≈ 28.6 pixels and the player icon is
		// 1000/(35 − 10) = 40 pixels.
		radarUpdatedBlipSize = Screen.width/radarBlipSize;
		playerUpdatedBlipSize = Screen.width/(radarBlipSize - playerBlipSize);
		setSearchFlag();

	}	

	/// <summary>
	/// The background is drawn first so the blips land on top of it. The player and FOV icons sit
	/// at zero distance, so they get no offset from the centre.
	/// </summary>
	void OnGUI() {
		GUI.DrawTexture(new Rect(radarX, radarY, (Screen.width/radarBGSize),(Screen.height/radarBGSize)), radarBG, ScaleMode.ScaleToFit);
		drawBlip(centerObject.gameObject, blipPlayer);
		drawBlip(centerObject.gameObject, blipFOV);
		DrawBlipsForType1(tagFilter1);
		DrawBlipsForType2(tagFilter2);
		DrawBlipsForType3(tagFilter3);
		DrawBlipSleepingArea(tagFilter5);
		DrawBlipMate(tagFilter6);
		DrawBlipWaterArea();
		DrawBlipsForCarrion(tagFilter7);
	}

	/// <summary>
	/// Opens a two-second rescan window. A second call while the window is open schedules another
	/// reset, but the earlier reset still clears the flag two seconds after the first call.
	/// </summary>
	public void setSearchFlag() { 
		searchFlag = true;
		Invoke("resetSearchFlag",2f); 
	}

	void resetSearchFlag()
	{
		searchFlag = false;
	}

	/// <summary>
	/// Each of these scan methods fills its array only during the search window. Before the first
	/// scan the array is empty, so the drawing loop must follow the scan inside the same method.
	/// </summary>
	void DrawBlipsForType1(string tagName) 
	{

		if(searchFlag) {

			type1Animals = GameObject.FindGameObjectsWithTag(tagName);

			for(int i = 0; i < type1Animals.Length; i++) {
				// Only the first "(Clone)" found is removed; a name without it is left as it is.
				index = type1Animals[i].name.IndexOf(removeString); 
				type1Animals[i].name = (index < 0)  ? type1Animals[i].name : type1Animals[i].name.Remove(index, removeString.Length);
			}	
			
		}

		// Runs every frame on the cached array, even between scans; animals destroyed since the
		// last scan are skipped, as the carrion are.
		for(int i = 0; i < type1Animals.Length; i++) {
			// A destroyed Unity object tests as false, so stale entries in the cached array are
			// skipped.
			if (!type1Animals[i])
				continue;

			if (type1Animals[i].name.Equals("Lion")) {
				drawBlip(type1Animals[i], blipLion);
			}
			
			else if (type1Animals[i].name.Equals("Bear")) {
				drawBlip(type1Animals[i], blipBear);
			}
			
			else if (type1Animals[i].name.Equals("Elephant")) {
				drawBlip(type1Animals[i], blipElephant);
			}
			
			else if (type1Animals[i].name.Equals("Rhino")) {
				drawBlip(type1Animals[i], blipRhino);
			}

			else if (type1Animals[i].name.Equals("Velociraptor")) {
				drawBlip(type1Animals[i], blipVelociraptor);
			}

			else if (type1Animals[i].name.Equals("Sabertooth")) {
				drawBlip(type1Animals[i], blipSabertooth);
			}

		}
	}

	void DrawBlipsForType2(string tagName) 
	{

		if(searchFlag) {
			type2Animals = GameObject.FindGameObjectsWithTag(tagName);

			for(int i = 0; i < type2Animals.Length; i++) {
				index = type2Animals[i].name.IndexOf(removeString); 
				type2Animals[i].name = (index < 0)  ? type2Animals[i].name : type2Animals[i].name.Remove(index, removeString.Length);
			}	

		}

		for(int i = 0; i < type2Animals.Length; i++) {
			if (!type2Animals[i])
				continue;

			// Only the listed names get an icon; any other object with this tag is found but not
			// drawn.
			if (type2Animals[i].name.Equals("Fox")) {
				drawBlip(type2Animals[i], blipFox);
			}
			
			else if (type2Animals[i].name.Equals("Wolf")) {
				drawBlip(type2Animals[i], blipWolf);
			}
			
			else if (type2Animals[i].name.Equals("Buffalo")) {
				drawBlip(type2Animals[i], blipBuffalo);
			}
		}
	}

	void DrawBlipsForType3(string tagName) 
	{

		if(searchFlag) {
			type3Animals = GameObject.FindGameObjectsWithTag(tagName);

			for(int i = 0; i < type3Animals.Length; i++) {
				index = type3Animals[i].name.IndexOf(removeString); 
				type3Animals[i].name = (index < 0)  ? type3Animals[i].name : type3Animals[i].name.Remove(index, removeString.Length);
			}	

		}


		for(int i = 0; i < type3Animals.Length; i++) {
			if (!type3Animals[i])
				continue;

			if (type3Animals[i].name.Equals("Stag")) {
				drawBlip(type3Animals[i], blipStag);
			}
			
			else if (type3Animals[i].name.Equals("Sheep")) {
				drawBlip(type3Animals[i], blipSheep);
			}
			
			else if (type3Animals[i].name.Equals("Zebra")) {
				drawBlip(type3Animals[i], blipZebra);
			}
			
			else if (type3Animals[i].name.Equals("Bear")) {
				// Bear and Buffalo also appear in other tag groups, so either tag gives them the
				// same icon.
				drawBlip(type3Animals[i], blipBear);
			}
			
			else if (type3Animals[i].name.Equals("Hare")) {
				drawBlip(type3Animals[i], blipHare);
			}
			
			else if (type3Animals[i].name.Equals("Deer")) {
				drawBlip(type3Animals[i], blipDeer);
			}

			else if (type3Animals[i].name.Equals("Goat")) {
				drawBlip(type3Animals[i], blipGoat);
			}

			else if (type3Animals[i].name.Equals("Buffalo")) {
				drawBlip(type3Animals[i], blipBuffalo);
			}
		}
	}

	/// <summary>
	/// Sleeping places are drawn at the creature-icon offset but with the player icon's size.
	/// </summary>
	void DrawBlipSleepingArea(string tagName) 
	{
		if(searchFlag)
			sleepingPlaces = GameObject.FindGameObjectsWithTag(tagName);
			
		for(int i = 0; i < sleepingPlaces.Length; i++) {
				drawBlip(sleepingPlaces[i], blipSleepingArea);
		}

	}

	/// <summary>
	/// If a scan finds no mate, the field becomes null and nothing is drawn until a later scan
	/// finds one. Between scans, the mate found last is drawn.
	/// </summary>
	void DrawBlipMate(string tagName) 
	{
		if (searchFlag) {
			mate = GameObject.FindWithTag (tagName);
			if (!mate)
				return;
		}
		if (mate != null) {
			drawBlip (mate, blipMate);
		}
	}

	/// <summary>
	/// The water tag is fixed here instead of being passed in like the others.
	/// </summary>
	void DrawBlipWaterArea() 
	{
		if(searchFlag)
			waterPlanes = GameObject.FindGameObjectsWithTag("WaterPlaneMesh");
		
		for(int i = 0; i < waterPlanes.Length; i++) {
			drawBlip(waterPlanes[i], blipWater);
		}
		
	}

	/// <summary>
	/// Carrion is renamed like the animals during a scan, and destroyed carrion is skipped when
	/// drawing.
	/// </summary>
	void DrawBlipsForCarrion(string tagName) 
	{
		
		if(searchFlag){
			carrions = GameObject.FindGameObjectsWithTag(tagName);
			for(int i = 0; i < carrions.Length; i++) {
				index = carrions[i].name.IndexOf(removeString); 
				carrions[i].name = (index < 0)  ? carrions[i].name : carrions[i].name.Remove(index, removeString.Length);
			}	
		}
		
		for(int i = 0; i < carrions.Length; i++) {
			if (carrions[i]){
				drawBlip(carrions[i], blipCarrion);	
			}
		}
	}

	void DrawBlipHome()
	{
		if(searchFlag)
			home = GameObject.FindWithTag("Home");
		drawBlip(home, blipHome);
	}


	/// <summary>
	/// Rotates the player-to-object vector into the player's heading, scales it into radar pixels
	/// and draws the icon with the size and offset chosen for its texture.
	/// </summary>
	void drawBlip(GameObject go, Texture aTexture) 
	{
		Vector3 centerPos = centerObject.position;
		Vector3 targetPos = go.transform.position;

		float distance = Vector3.Distance(centerPos, targetPos);
		float dx = centerPos.x - targetPos.x;
		float dz = centerPos.z - targetPos.z;

		float angle;
		// Worked case: with yaw 0 and the target straight ahead along +z, dx = 0 and dz = −d, so
		// Atan2 gives 180°. The angle is then 180 − 270 = −90°, which makes dotx = 0 and doty =
		// −d. The icon moves up, because GUI y grows downward.
		angle = (Mathf.Atan2(dx, dz) * Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y);

		float dotx = distance * Mathf.Cos(angle * Mathf.Deg2Rad);
		float doty = distance * Mathf.Sin(angle * Mathf.Deg2Rad);
		
		// Both offsets use the height ratio, so x and y scale equally. At 600 pixels high the
		// factor is radarZoom × 200/183.
		dotx *= radarZoom *  (radarUpdatedY / originalBGHeight);
		doty *= radarZoom *  (radarUpdatedY / originalBGHeight);

		
		// The range test uses the unscaled world distance, so radarZoom changes how far icons
		// spread but not which objects appear.
		if (distance <= radarMaxDistance) {

			// Textures are compared by reference to pick the size and centre offset. The player is
			// centred at 1/2.3 of the radar size and other icons at 1/2.2.
			if(aTexture.Equals(blipPlayer)) {
				GUI.DrawTexture(new Rect(radarX + (radarUpdatedX / playerBlipPos) + dotx, radarY + ((radarUpdatedY) / playerBlipPos) + doty, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
			}
			if(aTexture.Equals(blipSleepingArea)) {
				GUI.DrawTexture(new Rect(radarX + (radarUpdatedX / radarBlipPos) + dotx, radarY + ((radarUpdatedY) / radarBlipPos) + doty, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
			}

			if(!aTexture.Equals(blipPlayer) && !aTexture.Equals(blipSleepingArea) && !aTexture.Equals(blipFOV)) { 
				GUI.DrawTexture(new Rect(radarX + (radarUpdatedX / radarBlipPos) + dotx, radarY + ((radarUpdatedY) / radarBlipPos) + doty, radarUpdatedBlipSize, radarUpdatedBlipSize), aTexture);
			}

			// The FOV icon is Screen.width/(20 − 10) pixels, which is 100 at 1000 wide. It has its
			// own x divisor of 3 and y divisor of 35.
			if(aTexture.Equals(blipFOV)) { 
				GUI.DrawTexture(new Rect(radarX + (radarUpdatedX / playerFOVBlipPosX) + dotx, radarY + ((radarUpdatedY) / playerFOVBlipPosY) + doty, Screen.width/(playerFOVBlipSize - playerBlipSize), Screen.width/(playerFOVBlipSize - playerBlipSize)), aTexture);
			}

		}
	}

	/// <summary>
	/// Hides the radar by moving its origin far off screen. Blips follow the origin, so they move
	/// off screen too.
	/// </summary>
	public void pause()
	{
		radarX = -1220;
		radarY = -1220;
	}
	/// <summary>
	/// Recomputes the origin with the same formulas as Start. The sizes set in Start are kept.
	/// </summary>
	public void resume()
	{
		radarX = Screen.width - Screen.width/radarXAdjustRatio;
		radarY = Screen.height/radarYAdjustRatio;
	}

}
