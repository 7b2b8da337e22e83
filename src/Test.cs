using UnityEngine;

public class Test : MonoBehaviour
{
		private float lerpStartingTime;
		private float timeToReduceSpeed=6f;
		private bool isLerp;
		private bool check=false;
		// Use this for initialization
		void Start ()
		{
		
		}
	
		
		/// <summary>
		/// lerpStartingTime is taken on the first frame only.
		/// </summary>
		void Update ()
		{
				if(check==false)
				{
						check=true;
						lerpStartingTime=Time.time;
				}
		}
		
		void FixedUpdate ()
		{
				if(isLerp)
				{
						lerpCalulcate ();
				}
		}
		
		/// <summary>
		/// With timeToReduceSpeed 6, 3 seconds in gives Lerp(1, 0, 0.5) = 0.5. Once lerping reaches
		/// 1 the result is set to 1.
		/// </summary>
		float lerpCalulcate()
		{
				float timePassed = Time.time - lerpStartingTime;          // Calculate how much time has passed since lerping started
				float lerping = timePassed / timeToReduceSpeed;          // Calculate how much of lerping is complete
				float lerpValue = Mathf.Lerp (1, 0, lerping);       // Lerp between the current amount and our 
				
				if (lerping >= 1) {
						lerpValue=1;
				}
				
				// desired amount over timeToReduceSpeed
				return lerpValue;
		}
}
