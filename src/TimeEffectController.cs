/*
 * Slows global time to 0.3 and sets the attack sound state, or restores time to 1.
 */
using UnityEngine;

public class TimeEffectController : MonoBehaviour 
{

		public void setSlowMotion()
		{
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.PLAYERATTACKSOUND);

									Time.timeScale = 0.3f;
					
				
				
		}
		public void resetSlowMotion()
		{
				Time.timeScale = 1f;
				
				
		}
}
