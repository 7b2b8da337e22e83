/*
 * Drives a hostile animal NPC each physics step from its distance to the player. Within 60 units
 * it wakes its animator and regenerates health, then attacks, chases or wanders, depending on the
 * 8 and 3 unit ranges and the stealth and menu flags. Wandering cycles through Invoke timers
 * between casualWalk, stopToIdle and idleToWalk. Damage enters through getHit, which reduces
 * health through HealthManager and, once the child slider drops below 0.02, calls death and builds
 * respawn data from the recorded pose. Rewards, quest progress, the eat panel and removal go
 * through components on the object tagged "Manager", while the trigger callbacks show and hide the
 * eat panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Type2NPCAnimalController : MonoBehaviour
{
    private HealthManager healthManager;
    private PlayerController playerController;
    private PreyBO toSpawnObject;
    private Animator animalAnim;
    private Rigidbody animalRigidBody;
    private GameObject player;
    private GameObject animalObject;
    private Transform animalTransform;
    /// <summary>
    /// Pose used as the respawn point after a kill. It starts at the spawn pose and is refreshed in
    /// FixedUpdate.
    /// </summary>
    private Vector3 recordedPosition;
    private Quaternion recordedRotation;
    private RaycastHit hit;
    private Slider healthBar;
    private CanvasGroup eatButtonPanel;
    private Vector3 moveDirection;
    private Vector3 forward;
    private Quaternion rot;
    private Vector3 rotationY;
    /// <summary>
    /// Counts down on each strike that lands; when it is already zero, the next strike resets it
    /// and also calls the player's getHit.
    /// </summary>
    private int attackCount;
    private float visibleRange;
    private float detectionRange;
    private float attackRange;
    private float destroyRange;  
    private AttributeBO animalAttribute;
    private float casualWalkSpeed;
    private float walkTurnSpeed;
    private float runTurnSpeed;
    private float attackTurnSpeed;
    private float chaseSpeed;
    private float recordedTransformTime;
    private float lastRecordedSpeed;
    private float animalBaseAttack;
    private bool isStop;
    private bool noInvoke;
    private bool isDead;
    private bool isEaten;
    private bool isAttack;
    private bool expDelivered;
    /// <summary>
    /// Suffix stripped from prefab instance names so that "Fox(Clone)" compares equal to "Fox".
    /// </summary>
    private string removeString;
    private string killedPrey;
    private int index;
    /// <summary>
    /// Cleared whenever the player leaves the visible range, so the greeting sound plays again each
    /// time the player comes back into view.
    /// </summary>
    private bool hasPlayedSound;

    void Start()
    {
        // Spawns face world forward, regardless of the rotation given at instantiation.
        transform.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
        healthManager = GameObject.FindWithTag("Manager").GetComponent<HealthManager>();
        animalObject = transform.gameObject;
        animalTransform = transform;
        removeString = "(Clone)";
        animalAnim = GetComponent<Animator>();
        animalRigidBody = GetComponent<Rigidbody>();
        player = GameObject.FindWithTag("Player");
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        healthBar = GetComponentInChildren<Slider>();
        eatButtonPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<CanvasGroup>();

        recordedPosition = animalTransform.position;
        recordedRotation = animalTransform.rotation;

        animalAnim.SetBool("IsIdle", true);
        rotationY.Set(0.0f, 1.0f, 0.0f);

        visibleRange = 60.0f;
        detectionRange = 8.0f;
        attackRange = 3.0f;
        destroyRange = 23.0f;

        // The walk and run speeds come from per-animal attributes that AttributeManager resolves
        // for this object.
        animalAttribute = GameObject.FindWithTag("Manager").GetComponent<AttributeManager>().setAtrributes(animalObject);
        casualWalkSpeed = animalAttribute.walkSpeed;
        chaseSpeed = animalAttribute.runSpeed;
        // Base damage per strike depends on a global flag: 4 when this kind of animal is killable
        // and 30 otherwise.
        if (Constants.isType2Killable)
        {
            animalBaseAttack = 4.0f;
        }
        else
        {
            animalBaseAttack = 30f;
        }

        walkTurnSpeed = 0.15f;
        runTurnSpeed = 1.5f;
        attackTurnSpeed = 1.9f;
        recordedTransformTime = Time.time;
        noInvoke = false;
        isStop = false;
        isDead = false;
        isAttack = false;
        expDelivered = false;
        isEaten = false;
        // With a start value of 3, three landed strikes only count down, and the fourth triggers
        // the player's getHit.
        attackCount = 3;

        // The animator stays off until FixedUpdate finds the player within the visible range, so
        // animals far from the player do not animate.
        animalAnim.enabled = false;
    }

    void FixedUpdate()
    {
        if (!isDead)
        {
            if (Vector3.Distance(player.transform.position, animalTransform.position) < visibleRange)
            {
                if(healthBar.value < 1.0f)
                {
                    // Regeneration runs on every physics step while the animal is visible and not
                    // at full health.
                    healthManager.regenerateHealth(animalObject, 1);
                }
                
                if (!animalAnim.enabled)
                {
                    animalAnim.enabled = true;
                }

                // The recorded pose is a copy, refreshed at most once per 20 seconds, and only while
                // the player is within visible range.
                if (Time.time > recordedTransformTime + 20.0f)
                {
                    recordedPosition = animalTransform.position;
                    recordedRotation = animalTransform.rotation;
                    recordedTransformTime = Time.time;
                }
                // Recomputed every step, because lookAtPlayer and casualWalk both read this
                // vector.
                moveDirection = player.transform.position - animalTransform.position;

                if (!hasPlayedSound)
                {
                    playSound(animalObject.name);
                    hasPlayedSound = true;
                }
                
                if (!Variables.isStealth && Vector3.Distance(player.transform.position, animalTransform.position) < detectionRange)
                {
                    // The first detection is logged once and the flag is persisted, so later
                    // detections in any session skip the analytics event.
                    if(!UserPrefs.didDetect)
                    {
                        GAManager.Instance.LogDesignEvent("GamePlay::Detect" + this.gameObject.name);
                        UserPrefs.didDetect = true;
                        UserPrefs.Save();
                    }

                    if (Vector3.Distance(player.transform.position, animalTransform.position) < attackRange)
                    {
                        // While a menu is available the animal stands idle in attack range instead
                        // of striking.
                        if (!Constants.isMenuAvailable)
                        {
                            attackPlayer();
                        }
                        else
                        {
                            if (!animalAnim.GetBool("IsIdle"))
                            {
                                idleAnimation();
                            }
                        }
                    }
                    else
                    {
                        // Chasing only happens between the attack range and the detection range,
                        // that is, at a distance from 3 up to 8 units.
                        chasePlayer();
                    }
                }
                else
                {
                    // isStop is true during the idle pause that stopToIdle schedules, so the
                    // animal stays in place until idleToWalk clears it.
                    if (!isStop)
                    {
                        casualWalk();
                    }
                }
            }
            else
            {
                if(!animalAnim.GetBool("IsIdle"))
                {
                    // The animator is disabled only after the idle flags are set, so it resumes
                    // from idle when re-enabled.
                    idleAnimation();
                    animalAnim.enabled = false;
                }
                hasPlayedSound = false;
            }
        }
    }

    void ShowEatPanel()
    {
        eatButtonPanel.interactable = true;
        eatButtonPanel.blocksRaycasts = true;
        eatButtonPanel.alpha = 1.0f;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The interactable check skips scheduling when the panel is already showing. The panel
            // appears 15.5 s after the player enters the trigger, unless the player leaves before
            // then.
            if (isDead && !eatButtonPanel.interactable)
            {
                Invoke("ShowEatPanel", 15.5f);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Leaving the trigger hides the eat panel, and drops its pending show, but only for a
            // dead animal.
            if (isDead)
            {
                CancelInvoke("ShowEatPanel");
                eatButtonPanel.interactable = false;
                eatButtonPanel.blocksRaycasts = false;
                eatButtonPanel.alpha = 0.0f;
            }
        }
    }

    void attackPlayer()
    {
        // Attacking turns the animal toward the player faster than chasing does, but it does not
        // move it.
        lookAtPlayer(attackTurnSpeed);

        if (!animalAnim.GetBool("IsAttack") && !isAttack && !isAttack)
        {
            attackAnimation();
        }
    }

    void chasePlayer()
    {
        lookAtPlayer(runTurnSpeed);

        if (!animalAnim.GetBool("IsLocomotion"))
        {
            locomotionAnimation();
        }
        animalAnim.SetFloat("Speed", speedCalculation());
        // The step length scales with speedCalculation. At 4.65 units the factor is 0.4, so the
        // animal moves 0.4 × chaseSpeed × fixedDeltaTime per step.
        animalRigidBody.MovePosition(animalTransform.position + animalTransform.forward * speedCalculation() * chaseSpeed * Time.fixedDeltaTime);
        // Stores the last chase speed, which no method here reads.
        lastRecordedSpeed = chaseSpeed;
    }

    void casualWalk()
    {
        if (!animalAnim.GetBool("IsLocomotion"))
        {
            locomotionAnimation();
        }
        // Speed 0 presumably selects the walk end of the locomotion blend, whereas chasePlayer
        // sets a positive value.
        animalAnim.SetFloat("Speed", 0.0f);
        forward = transform.TransformDirection(Vector3.forward);

        // Looks up to 20 units ahead. Obstacles with these tags make the animal yaw away at 40
        // degrees per second until the ray clears.
        if (Physics.Raycast(animalTransform.position, forward, out hit, 20.0f))
        {
            if (hit.transform != animalTransform)
            {
                if (hit.collider.CompareTag("Tree") || hit.collider.CompareTag("Rock") || hit.collider.CompareTag("TreeTrunk") || hit.collider.CompareTag("Boundary"))
                {
                    transform.Rotate(0, Time.deltaTime * 40.0f, 0);
                }
            }
        }

        moveDirection = new Vector3(moveDirection.x, 0, moveDirection.z);
        animalRigidBody.MovePosition(animalTransform.position + animalTransform.forward * casualWalkSpeed * Time.fixedDeltaTime);
        // Adds a constant 0.15 degree yaw every step, so the wandering path curves gently even
        // without obstacles.
        animalRigidBody.MoveRotation(animalTransform.rotation * Quaternion.Euler(rotationY.normalized * walkTurnSpeed));

        // noInvoke keeps only one stopToIdle pending. Without it, a new timer would be queued
        // every physics step while walking.
        if (!noInvoke)
        {
            Invoke("stopToIdle", 4.0f);
            noInvoke = true;
        }
    }

    void idleAnimation()
    {
        animalAnim.SetBool("IsLocomotion", false);
        animalAnim.SetBool("IsAttack", false);
        animalAnim.SetBool("IsIdle", true);
    }

    void locomotionAnimation()
    {
        animalAnim.SetBool("IsIdle", false);
        animalAnim.SetBool("IsAttack", false);
        animalAnim.SetBool("IsLocomotion", true);
    }

    void attackAnimation()
    {
        animalAnim.SetBool("IsLocomotion", false);
        animalAnim.SetBool("IsIdle", false);
        animalAnim.SetBool("IsAttack", true);
    }

    void deathAnimation()
    {
        animalAnim.SetBool("IsLocomotion", false);
        animalAnim.SetBool("IsIdle", false);
        animalAnim.SetBool("IsAttack", false);
        animalAnim.SetBool("IsDeath", true);
    }

    /// <summary>
    /// The isDead guard makes a kill pay its 50 coins, quest update and grab only once, even if
    /// getHit keeps calling after health is gone.
    /// </summary>
    public void death()
    {
        if (!isDead)
        {
            if(!UserPrefs.didKill)
            {
                GAManager.Instance.LogDesignEvent("GamePlay::Kill" + this.gameObject.name);
                UserPrefs.didKill = true;
                UserPrefs.Save();
            }

            EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
            eventHandler.SetExtraScore("+" + (50).ToString() + "$");
            UserPrefs.totalCoins = UserPrefs.totalCoins + 50;
            isDead = true;
            deathAnimation();
            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().hideHealthBar(animalTransform);
            QuestManager questManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<QuestManager>();
            questManager.updateQuest(GameObject.FindGameObjectWithTag("Referrer").GetComponent<QuestsCode>().getAnimalCode(animalObject.name));
            player.gameObject.GetComponent<PlayerController>().GrabAnimal(gameObject);
            // After 2.5 s the eat bar appears, but only if the player is then within 5 units.
            Invoke("showEatBar", 2.5f);
            // Removal is delayed through HealthManager. If the body is eaten first, dissolveBody
            // starts killEnemy.
            StartCoroutine(healthManager.delayedKillEnemy(gameObject));
        }
    }

    void showEatBar()
    {
        if (Vector3.Distance(player.transform.position, transform.position) < 5.0f)
        {
            eatButtonPanel.alpha = 1.0f;
            eatButtonPanel.interactable = true;
            eatButtonPanel.blocksRaycasts = true;
        }
    }

    public bool getDeathStatus()
    {
        return isDead;
    }

    /// <summary>
    /// Eating grants 26 hunger and then dissolveBody's coin, experience and respawn rewards.
    /// isEaten, which dissolveBody sets, stops a second call from repeating them.
    /// </summary>
    public void bodyBeingEaten()
    {
        if (!isEaten)
        {
            StartCoroutine(healthManager.delayedKillEnemy(gameObject));
            GameObject.FindWithTag("Manager").GetComponent<EventHandler>().hungerGain(26f);
            dissolveBody();
        }
    }

    void dissolveBody()
    {
        if (!isEaten)
        {
            EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
            eventHandler.SetExtraScore("+" + (10).ToString() + "$");
            UserPrefs.totalCoins = UserPrefs.totalCoins + 10;
            GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(3);
            eventHandler.SetExtraXP("+" + (3).ToString() + "XP");
            isEaten = true;
            // Hands the respawn data built in getHit to SpawnManager before the body is removed.
            GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().saveAnimalTransform(toSpawnObject);
            StartCoroutine(healthManager.killEnemy(animalObject));
        }
    }

    void stopToIdle()
    {
        isStop = true;
        noInvoke = false;
        idleAnimation();
        // Random.Range with integer bounds returns 0 to 3, so the idle pause lasts 5, 6, 7 or 8
        // seconds before walking resumes.
        Invoke("idleToWalk", 5.0f + Random.Range(0, 4));
    }

    void idleToWalk()
    {
        locomotionAnimation();
        animalAnim.SetFloat("Speed", 0.0f);
        isStop = false;
    }

    void lookAtPlayer(float rotateSpeed)
    {
        // Only the yaw of the direction to the player is kept, so the animal never tilts toward a
        // player above or below it.
        rot = Quaternion.LookRotation(moveDirection);
        rot = Quaternion.Euler(0, rot.eulerAngles.y, 0);
        // Slerp moves a fraction of the remaining angle each step. At a 0.02 s fixed step with the
        // attack speed of 1.9, that fraction is 0.038, which gives an eased turn rather than a
        // snap.
        animalTransform.rotation = Quaternion.Slerp(animalTransform.rotation, rot, Time.deltaTime * rotateSpeed);
    }

    public void deliverAttackType2()
    {
        // Damage lands only while the player is alive and within 5 units, which is slightly beyond
        // the 3 unit attack range.
        if (!playerController.getDeathStatus())
        {
            if (Vector3.Distance(player.transform.position, animalTransform.position) < 5.0f)
            {
                // Damage is the base attack plus 1.5 per experience level plus 5 per quest
                // iteration. For example, 4 base at level 2 with 1 iteration gives 4 + 3 + 5 = 12.
                GameObject.FindWithTag("Manager").GetComponent<EventHandler>().healthDecrease(animalBaseAttack + (1.5f * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel")) + (UserPrefs.questIterations * 5));
                // Records when the player was last hit in a shared variable.
                Variables.hitTime = Time.time;
                if (attackCount > 0)
                {
                    attackCount -= 1;
                }
                else
                {
                    attackCount = 3;
                    player.GetComponent<PlayerController>().getHit();
                }
            }
        }
    }

    public void getHit(int attackFrom, int supportChildID)
    {
        // Attack sources 0 and 1 are both forwarded to HealthManager. Any other value reduces
        // nothing, but the death check below still runs.
        if (attackFrom == 0)
        {
            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject, attackFrom, supportChildID);
        }
        else if (attackFrom == 1)
        {
            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject, attackFrom, supportChildID);
        }

        // A slider value below 0.02 counts as dead, so a tiny remainder of health does not keep
        // the animal alive.
        if (GetComponentInChildren<Slider>().value < 0.02f)
        {
            death();
            //prey conditions
            index = animalObject.name.IndexOf(removeString);
            killedPrey = (index < 0) ? animalObject.name : animalObject.name.Remove(index, removeString.Length);
            if (killedPrey.Equals("Fox"))
            {
                // expDelivered makes the experience for this kill count once across repeated hits.
                if (!expDelivered)
                {
                    expDelivered = true;
                    toSpawnObject = new PreyBO();
                    // The animalID values select this prey kind for SpawnManager when the body is
                    // later dissolved.
                    toSpawnObject.animalID = 5;
                    GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(14);
                    EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
                    eventHandler.SetExtraXP("+" + (14) + "XP");
                }
            }
            else if (killedPrey.Equals("Buffalo"))
            {
                if (!expDelivered)
                {
                    expDelivered = true;
                    toSpawnObject = new PreyBO();
                    toSpawnObject.animalID = 4;
                    GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(22);
                    EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
                    eventHandler.SetExtraXP("+" + (22) + "XP");
                }
            }
            else if (killedPrey.Equals("Wolf"))
            {
                if (!expDelivered)
                {
                    expDelivered = true;
                    toSpawnObject = new PreyBO();
                    toSpawnObject.animalID = 9;
                    GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(24);
                    EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
                    eventHandler.SetExtraXP("+" + (24) + "XP");
                }

            }
            // The respawn point comes from the recorded pose, which is refreshed every 20
            // seconds while the player is in view.
            toSpawnObject.animalPosition = recordedPosition;
            toSpawnObject.animalRotation = recordedRotation;
        }
    }

    float speedCalculation()
    {
        float returnSpeed;

        if(Vector3.Distance(player.transform.position, animalTransform.position) / 9.3f < 1.0f)
        {
            // Speed falls linearly with distance. At 3 units the ratio is 0.323, which gives
            // 0.577, and at 8 units the ratio is 0.86, which gives 0.04.
            returnSpeed = 0.9f - Vector3.Distance(player.transform.position, animalTransform.position) / 9.3f;
            if(returnSpeed < 0.1f)
            {
                // Results under 0.1 are raised to 0.2, so the 8 unit case above moves at 0.2,
                // faster than the 0.1 used at 9.3 units or more.
                returnSpeed = 0.2f;
                return returnSpeed;
            }
            else
            {
                return returnSpeed;
            }
        }
        else
        {
            returnSpeed = 0.1f;
            return returnSpeed;
        }
    }

    void playSound(string gameObjectName)
    {
        string removeClone = "(Clone)";
        int index = gameObjectName.IndexOf(removeClone);
        string stripPrey = (index < 0) ? gameObjectName : gameObjectName.Remove(index, removeClone.Length);
        // Names other than these three play no sound.
        switch (stripPrey)
        {
            case "Wolf":
                SoundManager.Instance.PlayPreySound(4);
                break;
            case "Fox":
                SoundManager.Instance.PlayPreySound(5);
                break;
            case "Buffalo":
                SoundManager.Instance.PlayPreySound(3);
                break;
        }
    }

    void instantiateVenomEffect()
    {
        if(gameObject.name == "Anaconda")
        {
            // Only an object named exactly "Anaconda" spawns the VenomEffect resource at its
            // SpitPos child, and that effect is destroyed after 0.6 s.
            GameObject venomHoleObject = (GameObject)Instantiate(Resources.Load("VenomEffect"), transform.FindChild("SpitPos").position, transform.FindChild("SpitPos").rotation);
            Destroy(venomHoleObject, 0.6f);
        }
    }
}
