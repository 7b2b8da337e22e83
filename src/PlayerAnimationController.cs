/*
 * Drives the player's Animator from gameplay code: Awake caches the Animator on the same
 * GameObject, and the public methods write its parameters. Two float parameters, Speed and
 * DirectionY, are set either directly or after passing a value through UtilityFunctions.scale with
 * an old and a new range. Ten state methods each write the same ten bool flags, setting one true
 * and the rest false, so the Animator sees a single active state flag; none of them touches
 * IsDeath. deathAnimation runs only while PlayerController reports no death, and it also changes
 * the sound state, shows an ad, logs an analytics event and schedules a game reset.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour
{
    // Member Variables
    // Private 
    private Animator playerAnim;



    // Member Functions
    // MonoBehaviour
    private void Awake()
    {
        // If no Animator is on this GameObject, every later SetFloat or SetBool call in this class
        // fails, as do calls made before Awake has run.
        playerAnim = GetComponent<Animator>();
    }



    // Member Variable access and modifaction
    public Animator animAccess
    {
        // Exposes the cached Animator; assigning through the setter replaces the instance every
        // method below writes to.
        get
        {
            return playerAnim;
        }

        set
        {
            playerAnim = value;
        }
    }



    // All functions below are used when transition states in Animator !


    public void adjustLocomotionSpeed(float OldMin,float OldMax,float NewMin,float NewMax,float OldValue)
    {
        // Whatever UtilityFunctions.scale returns for OldValue, given the old and new ranges, is
        // written to Speed as is, with no clamping here.
        playerAnim.SetFloat("Speed", UtilityFunctions.scale(OldMin, OldMax, NewMin, NewMax, OldValue));
    }

    /// <summary>
    /// Writes val straight to Speed, with no scaling.
    /// </summary>
    public void adjustLocomotionSpeed(float val)
    {
        playerAnim.SetFloat("Speed", val);
    }

    /// <summary>
    /// Same scaling as the Speed overload, but the result goes to DirectionY.
    /// </summary>
    public void adjustLocomotionDirection(float OldMin,float OldMax,float NewMin,float NewMax,float OldValue)
    {
        playerAnim.SetFloat("DirectionY", UtilityFunctions.scale(OldMin, OldMax, NewMin, NewMax, OldValue));
    }

    public void adjustLocomotionDirection(float val)
    {
        playerAnim.SetFloat("DirectionY", val);
    }

    /// <summary>
    /// Every state method writes all ten flags with only its own set true, so calling one fully
    /// replaces the flags left by the previous one; the order of the SetBool calls inside a method
    /// does not matter, since the Animator reads the parameters on its next update.
    /// </summary>
    public void idleAnimation()
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsButtingHead", false);
        playerAnim.SetBool("IsAttack1",false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsHit", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsIdle", true);
        playerAnim.SetBool("IsSleep", false);
        playerAnim.SetBool("IsStealthIdle", false);
        playerAnim.SetBool("IsStealthLocomotion", false);
    }

    public void locomotionAnimation()
    {
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsButtingHead", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsHit", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsLocomotion", true);
        playerAnim.SetBool("IsSleep", false);
        playerAnim.SetBool("IsStealthIdle", false);
        playerAnim.SetBool("IsStealthLocomotion", false);
    }

    /// <summary>
    /// IsStealthIdle and IsStealthLocomotion are flags separate from IsIdle and IsLocomotion, so
    /// moving between stealth and normal states needs one of these methods, not only a change to
    /// Speed.
    /// </summary>
    public void stealthIdleAnimation()
    {
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsButtingHead", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsHit", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsSleep", false);
        playerAnim.SetBool("IsStealthIdle", true);
        playerAnim.SetBool("IsStealthLocomotion", false);

    }

    public void stealthLocomotionAnimation()
    {
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsButtingHead", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsHit", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsSleep", false);
        playerAnim.SetBool("IsStealthIdle", false);
        playerAnim.SetBool("IsStealthLocomotion", true);
    }

    /// <summary>
    /// This raises IsAttack2, while chargedAttackAnimation raises IsAttack1; the Animator's
    /// transitions must use these exact parameter names.
    /// </summary>
    public void attackAnimation()
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsButtingHead", false);
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsHit", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsSleep", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", true);
        playerAnim.SetBool("IsStealthIdle", false);
        playerAnim.SetBool("IsStealthLocomotion", false);
    }

    public void chargedAttackAnimation()
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsButtingHead", false);
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsHit", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsSleep", false);
        playerAnim.SetBool("IsAttack1", true);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsStealthIdle", false);
        playerAnim.SetBool("IsStealthLocomotion", false);
    }
    public void hitAnimation()
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsButtingHead", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsHit", true);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsSleep", false);
        playerAnim.SetBool("IsStealthIdle", false);
        playerAnim.SetBool("IsStealthLocomotion", false);
    }

    public void eatAnimation()
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsButtingHead", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsHit", false);
        playerAnim.SetBool("IsEat", true);
        playerAnim.SetBool("IsSleep", false);
        playerAnim.SetBool("IsStealthIdle", false);
        playerAnim.SetBool("IsStealthLocomotion", false);
    }

    public void sleepAnimation()
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsButtingHead", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsHit", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsSleep", true);
        playerAnim.SetBool("IsStealthIdle", false);
        playerAnim.SetBool("IsStealthLocomotion", false);
    }

    public void ButtingHeadAnimation()
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsButtingHead", true);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsHit", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsSleep", false);
        playerAnim.SetBool("IsStealthIdle", false);
        playerAnim.SetBool("IsStealthLocomotion", false);
    }

    /// <summary>
    /// The PlayerController death status guards the whole body, so later calls do nothing until
    /// setDeathStatus(false) is called; without the guard each call would repeat the sound change,
    /// the ad, the analytics event and the scheduled reset. The reset uses Invoke by name, so
    /// PlayerController's ResetGame is called after 4 seconds, and renaming that method breaks the
    /// reset without a compile error.
    /// </summary>
    public void deathAnimation()
    {
        // check to see if player is alread in death animation
        if (!GetComponent<PlayerController>().getDeathStatus())
        {
            // set the Sound state
            if (SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.PLAYERDEATHSOUND)
            {
                // The state is changed only when it differs, so an already active death sound
                // state is not entered again.
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERDEATHSOUND);
            }

            // set death to true
            GetComponent<PlayerController>().setDeathStatus(true);

            // Clears the same ten flags as the state methods before setting IsDeath.
            playerAnim.SetBool("IsLocomotion", false);
            playerAnim.SetBool("IsAttack1", false);
            playerAnim.SetBool("IsAttack2", false);
            playerAnim.SetBool("IsIdle", false);
            playerAnim.SetBool("IsHit", false);
            playerAnim.SetBool("IsEat", false);
            playerAnim.SetBool("IsButtingHead", false);
            playerAnim.SetBool("IsSleep", false);
            playerAnim.SetBool("IsStealthIdle", false);
            playerAnim.SetBool("IsStealthLocomotion", false);
            // This is the only write to IsDeath in the class, and no method here sets it back to
            // false.
            playerAnim.SetBool("IsDeath", true);

            // init an ad
            SingeltonBase<AdsManager>.Instance.DisplayAd();

            //Record the current state in your Game Analytics 
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Fox::Death");

            //wait for death animation to finish then reset the game
            GetComponent<PlayerController>().Invoke("ResetGame", 4);
           
        }
    }
}
