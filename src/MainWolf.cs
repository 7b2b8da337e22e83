/*
 * Holds public methods, most with empty bodies. A few forward sound requests to the GameManager
 * and SoundManager singletons.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainWolf : MonoBehaviour {
	
		public void deliverAttackType2(){}
		public void playHowl(){}
		public void enableCollider(){
		}
		public void disableCollider(){
		}
		public void chargeAttackEffect(){
		}
		public void setSlowMotion()
		{
		}
		public void resetSlowMotion()
		{
		}
		
		public void enableTrails(){
		}
		public void disableTrails(){
		}
		public void deliverAttack()
		{
				// This is an exact name match, so an instance whose name differs, for example by
				// the "(Clone)" suffix that Instantiate adds, plays no sound.
				if(gameObject.name.Equals("MainCheetah"))
				{
						SingeltonBase<SoundManager>.Instance.PlayPreySound(22);
				}
		}
		public void menuAnimationSound()
		{

			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);			
			

				SingeltonBase<SoundManager>.Instance.PlaySound();
		}
		public void SwollowEffect()
		{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);			
		}

	public void setFree()
	{
	}

		void RoarSound()
		{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PREYEATSOUND);			
		}
		
}
