/*
 * Fills the unlock panel's description from the shared Variables flag and ID when the panel
 * starts. Its button handler removes the panel by tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelAnimalUnlockScript : MonoBehaviour
{
		public GameObject lbl_Desc;
		// Use this for initialization
		void Start()
		{
				if(Variables.animalUnlock)
				{
						string str = "You have unlocked ";
						// IDs 0 to 3 name an animal; any other ID leaves only the opening words.
						if(Variables.unlockedAnimal == 0)
								str += "Saber-tooth";
						else
						if(Variables.unlockedAnimal == 1)
								str += "Rhino";
						else
						if(Variables.unlockedAnimal == 2)
								str += "Lion";
						else
						if(Variables.unlockedAnimal == 3)
								str += "Elephant";
				
						lbl_Desc.GetComponent<Text>().text = str;
						// Clearing the flag stops a later panel from showing the message again.
						Variables.animalUnlock = false;
				}
		}
		

		public void BtnOnClick()
		{
				Destroy(GameObject.FindWithTag("LevelAnimalUnlock"));
		}
}
