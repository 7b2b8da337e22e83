using UnityEngine;

/// <summary>
/// Draws the on-screen radar with OnGUI: a background plus one blip per tagged object within
/// radarMaxDistance of the player, rotated with the player's heading.
/// </summary>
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

	string removeString;
	int index;

	float radarXAdjustRatio;
	float radarYAdjustRatio;
	float radarX;
	float radarY;
	float radarUpdatedX;
	float radarUpdatedY;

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


	public float radarMaxDistance;
	private GameObject[] gos1;
	private GameObject[] gos2;
	private GameObject[] gos3;
	private GameObject[] gos4;
	private GameObject gos5;
	private GameObject[] gos6;
	private GameObject[] gos7;
	private GameObject gos8;
	string tagFilter1 = "Type1Animal";
	string tagFilter2 = "Type2Animal";
	string tagFilter3 = "Type3Animal";
	string tagFilter4 = "Eatable";
	string tagFilter5 = "SleepingPlace";
	string tagFilter6 = "Mate";
	string tagFilter7 = "DeadAnimal";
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


		// Screen.width/0.95 is a bit more than the width, so radarX comes out slightly negative:
		// about -101 on a 1920-wide screen.
		radarX = Screen.width - Screen.width/radarXAdjustRatio;
		radarY = Screen.height/radarYAdjustRatio;

		// The radar area covers a third of the screen each way, e.g. 640 x 360 on 1920 x 1080.
		radarUpdatedX = Screen.width/radarBGSize;
		radarUpdatedY = Screen.height/radarBGSize;
		radarUpdatedBlipSize = Screen.width/radarBlipSize;
		// The player blip is larger than the others: width/25 against width/35.
		playerUpdatedBlipSize = Screen.width/(radarBlipSize - playerBlipSize);
		// Starts with a scan so the object arrays are filled before the first OnGUI pass reads
		// them.
		setSearchFlag();

	}	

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
	/// Object lists are re-queried only during the 2 seconds after this is called; other frames
	/// reuse the cached arrays, so objects spawned later appear only after the next call.
	/// </summary>
	public void setSearchFlag() { 
		searchFlag = true;
		Invoke("resetSearchFlag",2f); 
	}

	void resetSearchFlag()
	{
		searchFlag = false;
	}

	void DrawBlipsForType1(string tagName) 
	{

		if(searchFlag) {

			gos1 = GameObject.FindGameObjectsWithTag(tagName);

			for(int i = 0; i < gos1.Length; i++) {
				// Strips "(Clone)" from instantiated names so they match the plain names tested
				// below; the rename stays on the objects.
				index = gos1[i].name.IndexOf(removeString); 
				gos1[i].name = (index < 0)  ? gos1[i].name : gos1[i].name.Remove(index, removeString.Length);
			}	
			
		}

		// Runs every frame on the cached array, even between scans; animals destroyed since the
		// last scan are skipped, as the carrion are.
		for(int i = 0; i < gos1.Length; i++) {
			if (!gos1[i])
				continue;

			if (gos1[i].name.Equals("Lion")) {
				drawBlip(gos1[i], blipLion);
			}
			
			else if (gos1[i].name.Equals("Bear")) {
				drawBlip(gos1[i], blipBear);
			}
			
			else if (gos1[i].name.Equals("Elephant")) {
				drawBlip(gos1[i], blipElephant);
			}
			
			else if (gos1[i].name.Equals("Rhino")) {
				drawBlip(gos1[i], blipRhino);
			}

			else if (gos1[i].name.Equals("Velociraptor")) {
				drawBlip(gos1[i], blipVelociraptor);
			}

			else if (gos1[i].name.Equals("Sabertooth")) {
				drawBlip(gos1[i], blipSabertooth);
			}

		}
	}

	void DrawBlipsForType2(string tagName) 
	{

		if(searchFlag) {
			gos2 = GameObject.FindGameObjectsWithTag(tagName);

			for(int i = 0; i < gos2.Length; i++) {
				index = gos2[i].name.IndexOf(removeString); 
				gos2[i].name = (index < 0)  ? gos2[i].name : gos2[i].name.Remove(index, removeString.Length);
			}	

		}

		for(int i = 0; i < gos2.Length; i++) {
			if (!gos2[i])
				continue;

			if (gos2[i].name.Equals("Fox")) {
				drawBlip(gos2[i], blipFox);
			}
			
			else if (gos2[i].name.Equals("Wolf")) {
				drawBlip(gos2[i], blipWolf);
			}
			
			else if (gos2[i].name.Equals("Buffalo")) {
				drawBlip(gos2[i], blipBuffalo);
			}
		}
	}

	void DrawBlipsForType3(string tagName) 
	{

		if(searchFlag) {
			gos3 = GameObject.FindGameObjectsWithTag(tagName);

			for(int i = 0; i < gos3.Length; i++) {
				index = gos3[i].name.IndexOf(removeString); 
				gos3[i].name = (index < 0)  ? gos3[i].name : gos3[i].name.Remove(index, removeString.Length);
			}	

		}


		for(int i = 0; i < gos3.Length; i++) {
			if (!gos3[i])
				continue;

			if (gos3[i].name.Equals("Stag")) {
				drawBlip(gos3[i], blipStag);
			}
			
			else if (gos3[i].name.Equals("Sheep")) {
				drawBlip(gos3[i], blipSheep);
			}
			
			else if (gos3[i].name.Equals("Zebra")) {
				drawBlip(gos3[i], blipZebra);
			}
			
			else if (gos3[i].name.Equals("Bear")) {
				drawBlip(gos3[i], blipBear);
			}
			
			else if (gos3[i].name.Equals("Hare")) {
				drawBlip(gos3[i], blipHare);
			}
			
			else if (gos3[i].name.Equals("Deer")) {
				drawBlip(gos3[i], blipDeer);
			}

			else if (gos3[i].name.Equals("Goat")) {
				drawBlip(gos3[i], blipGoat);
			}

			else if (gos3[i].name.Equals("Buffalo")) {
				drawBlip(gos3[i], blipBuffalo);
			}
		}
	}

	void DrawBlipSleepingArea(string tagName) 
	{
		if(searchFlag)
			gos4 = GameObject.FindGameObjectsWithTag(tagName);
			
		for(int i = 0; i < gos4.Length; i++) {
				drawBlip(gos4[i], blipSleepingArea);
		}

	}

	void DrawBlipMate(string tagName) 
	{
		if (searchFlag) {
			gos5 = GameObject.FindWithTag (tagName);
			// With no Mate found it leaves the last found value unused this frame.
			if (!gos5)
				return;
		}
		if (gos5 != null) {
			drawBlip (gos5, blipMate);
		}
	}

	void DrawBlipWaterArea() 
	{
		if(searchFlag)
			gos6 = GameObject.FindGameObjectsWithTag("WaterPlaneMesh");
		
		for(int i = 0; i < gos6.Length; i++) {
			drawBlip(gos6[i], blipWater);
		}
		
	}

	void DrawBlipsForCarrion(string tagName) 
	{
		
		if(searchFlag){
			gos7 = GameObject.FindGameObjectsWithTag(tagName);
			for(int i = 0; i < gos7.Length; i++) {
				index = gos7[i].name.IndexOf(removeString); 
				gos7[i].name = (index < 0)  ? gos7[i].name : gos7[i].name.Remove(index, removeString.Length);
			}	
		}
		
		for(int i = 0; i < gos7.Length; i++) {
			// Unity's null check skips carrion destroyed since the last scan, which the cached
			// array still holds.
			if (gos7[i]){
				drawBlip(gos7[i], blipCarrion);	
			}
		}
	}

	void DrawBlipHome()
	{
		if(searchFlag)
			gos8 = GameObject.FindWithTag("Home");
		drawBlip(gos8, blipHome);
	}


	void drawBlip(GameObject go, Texture aTexture) 
	{
		Vector3 targetPos = centerObject.position;
		Vector3 targetPos2 = go.transform.position;

		float distance = Vector3.Distance(targetPos, targetPos2);
		float dx = targetPos.x - targetPos2.x;
		float dz = targetPos.z - targetPos2.z;

		float angle;
		// The -270 and the heading subtraction turn the world offset so the player's facing points
		// up on the radar.
		angle = (Mathf.Atan2(dx, dz) * Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y);

		float dotx = distance * Mathf.Cos(angle * Mathf.Deg2Rad);
		float doty = distance * Mathf.Sin(angle * Mathf.Deg2Rad);
		
		// Scales the world distance by zoom and by the radar's current height over its 183-pixel
		// source art, so blips keep their place when the screen size changes.
		dotx *= radarZoom *  (radarUpdatedY / originalBGHeight);
		doty *= radarZoom *  (radarUpdatedY / originalBGHeight);

		
		// Objects beyond radarMaxDistance get no blip at all rather than being clamped to the
		// edge.
		if (distance <= radarMaxDistance) {

			if(aTexture.Equals(blipPlayer)) {
				GUI.DrawTexture(new Rect(radarX + (radarUpdatedX / playerBlipPos) + dotx, radarY + ((radarUpdatedY) / playerBlipPos) + doty, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
			}
			if(aTexture.Equals(blipSleepingArea)) {
				GUI.DrawTexture(new Rect(radarX + (radarUpdatedX / radarBlipPos) + dotx, radarY + ((radarUpdatedY) / radarBlipPos) + doty, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
			}

			// Anything but the player, FOV and sleeping-area textures uses the standard blip size.
			if(!aTexture.Equals(blipPlayer) && !aTexture.Equals(blipSleepingArea) && !aTexture.Equals(blipFOV)) { 
				GUI.DrawTexture(new Rect(radarX + (radarUpdatedX / radarBlipPos) + dotx, radarY + ((radarUpdatedY) / radarBlipPos) + doty, radarUpdatedBlipSize, radarUpdatedBlipSize), aTexture);
			}

			if(aTexture.Equals(blipFOV)) { 
				GUI.DrawTexture(new Rect(radarX + (radarUpdatedX / playerFOVBlipPosX) + dotx, radarY + ((radarUpdatedY) / playerFOVBlipPosY) + doty, Screen.width/(playerFOVBlipSize - playerBlipSize), Screen.width/(playerFOVBlipSize - playerBlipSize)), aTexture);
			}

		}
	}

	public void pause()
	{
		// Moves the radar off-screen instead of disabling it, so OnGUI keeps drawing but nothing
		// is visible; resume recomputes the original position.
		radarX = -1220;
		radarY = -1220;
	}
	public void resume()
	{
		radarX = Screen.width - Screen.width/radarXAdjustRatio;
		radarY = Screen.height/radarYAdjustRatio;
	}

}
