/*
 * Shows one of several menu prefabs loaded from Resources, two seconds after a request. The menu
 * is chosen by a pending number that callers set through Menu_Num before they call
 * instantiateUnlockMenu. The number is reset to -1 after each display, so a second request with no
 * new number shows nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstantiatePendingMenu : MonoBehaviour
{
		private bool unlock_menu;
		private int menu_Num;
		
		public bool Unlock_menu {
				get {
						return unlock_menu;
				}
				set {
						unlock_menu = value;
				}
		}
		
		public int Menu_Num {
				get {
						return menu_Num;
				}
				set {
						menu_Num = value;
				}
		}
		
		void Start(){ 
				unlock_menu = false;
				// -1 matches no branch in instantiateMenu, meaning no menu is pending. A Menu_Num
				// set before Start runs is overwritten here.
				menu_Num = -1;
		}
	
		void Update()
		{
		
		}
		
		public void instantiateUnlockMenu()
		{
				unlock_menu=false;
				// Invoke counts scaled time, so the delay stretches under a lowered time scale.
				// Menu_Num is read when the delay ends, not at this call.
				Invoke("instantiateMenu",2);
		}
		
		void instantiateMenu()
		{	
				if(menu_Num == 0)
				{
						//Instantiate Attack Power Menu
						GameObject	AttackBuff = (GameObject)Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
						// The label is looked up by tag right after the prefab is created. This
						// needs the loaded menu to carry a Text under that tag.
						GameObject.FindWithTag("lbl_LevelAnimalUnlock").GetComponent<Text>().text = "Attack Power activated.\n Attack damage enhanced.";
				}
				else if(menu_Num == 1)
				{
						//Instantiate Stealth Power Menu
						GameObject	Stealth = (GameObject)Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
						GameObject.FindWithTag("lbl_LevelAnimalUnlock").GetComponent<Text>().text = "Stealth Power +1.\n Use stealth to silently kill preys.";
				}
				else if(menu_Num == 2)
				{
						GameObject	lion = (GameObject)Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
						
				}
				else if(menu_Num == 3)
				{
						GameObject	completeMenu = (GameObject)Instantiate(Resources.Load("uGUIMenus/LevelComplete"));
						
				}
				else
				if(menu_Num == 4)
				{
						//Instantiate Congratulations Menu
						GameObject	ani = (GameObject)Instantiate(Resources.Load("uGUIMenus/CongratulationsMenu"));
						// Only this menu removes itself, five seconds after it appears.
						Destroy(ani,5.0f);
				}
				
				// Clearing the number here means each request shows at most one menu.
				menu_Num = -1;
				
		}
		
}
