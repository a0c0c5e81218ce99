/*
 * Drives one enemy that chases and attacks the player. In each frame, the enemy first checks
 * whether the player is within followThreshold, and once it is, isAlert latches. From then on the
 * enemy steers through its NavMeshAgent, turns toward the player and sets the Animator bools for
 * running, idle or attacking. Within attackThreshold, and while the shared HealthController.Blood
 * is above zero, it starts a random attack and then blocks further attacks for one second through
 * an Invoke of DisableisAttack. The public limb-collider switches and bloodsplatter are not called
 * in this file.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAI : MonoBehaviour
{
    public float fwdSpeed = 5f;
    /// <summary>
    /// This is a cooldown gate, not the animation state. True means an attack may start; Update
    /// clears it and DisableisAttack sets it back after 1 s.
    /// </summary>
    public bool isAttacking=true;
    public GameObject L_Arm;
    public GameObject R_Arm;
    public GameObject Leg;
    /// <summary>
    /// Found once in Start by the "Player" tag. Update dereferences it every frame without a check.
    /// </summary>
    Transform Player;
    Animator anim;
    NavMeshAgent navComponent;
    public float followThreshold;
    /// <summary>
    /// Compared against the horizontal distance only, because Update zeroes the y of the direction
    /// before checking it.
    /// </summary>
    public float attackThreshold;
    public GameObject bloodSplashEffect;
    /// <summary>
    /// Nothing in this class clears it, so once alerted the enemy keeps chasing even after the
    /// player leaves followThreshold.
    /// </summary>
    public bool isAlert = false;
    public Transform mouth;
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        navComponent = GetComponent<NavMeshAgent>();
        Player = GameObject.FindGameObjectWithTag("Player").transform;

    }

    // Update is called once per frame
    void Update()
    {


        Vector3 directionToTarget = Player.transform.position - transform.position;
        var angle = Vector3.Angle(directionToTarget, transform.forward);


        // The isAlert term keeps this branch running every frame after the first time the player
        // comes within range.
        if (Vector3.Distance(Player.transform.position, transform.position) < followThreshold||isAlert)
        {
            isAlert = true;

            // Zeroing y makes LookRotation produce a yaw-only turn and makes the attackThreshold
            // test a flat distance.
            directionToTarget.y = 0;
            // A fixed t of 0.01 covers 1% of the remaining angle per frame, so the turn speed
            // depends on frame rate.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(directionToTarget), (0.01f));

            navComponent.SetDestination(Player.transform.position);

            anim.SetBool("isIdle", false);

            if (directionToTarget.magnitude > attackThreshold)
            {
                anim.SetBool("isRunning", true);
                anim.SetBool("isIdle", false);
                anim.SetBool("isAttacking", false);

            }
            else if (HealthController.Blood > 0)
            {
                // While the cooldown runs, every frame within range falls through to the idle
                // branch below.
                if (isAttacking == true)
                {
                    isAttacking = false;
                    // Invoke looks the method up by its string name, so renaming DisableisAttack
                    // silently stops the cooldown from ending.
                    Invoke("DisableisAttack", 1f);
                    // Snaps the full rotation, pitch included, to face the player at the moment
                    // the attack starts.
                    gameObject.transform.LookAt(Player.transform.position);
                    Attack();

                    anim.SetBool("isRunning", false);
                }
                else
                {
                    anim.SetBool("isAttacking", false);
                    anim.SetBool("isIdle", true);
                }
            }
            else
            {
                // The player's shared Blood is zero or less, so the enemy stands idle next to the
                // player.
                anim.SetBool("isAttacking", false);
                anim.SetBool("isIdle", true);
            }
        }
    }
    public void bloodsplatter()
    {
        Instantiate(bloodSplashEffect, mouth.transform.position, Quaternion.identity);
    }

    private void DisableisAttack()
    {
        isAttacking = true;
    }

    private void Attack()
    {
        // The int overload excludes the upper bound, so this yields 0, 1 or 2, each about one time
        // in three.
        int rand = Random.Range(0, 3);
        if (rand == 0)
        {
            // This bool stays set until a later frame clears it, either in the running branch or
            // in the cooldown branch.
            anim.SetBool("isAttacking", true);
        }
        else if (rand == 1)
        {
            anim.SetTrigger("leftPunch");
        }
        else if (rand == 2)
        {
            anim.SetTrigger("rightPunch");
        }
    }

    public void L_Arm_collider_enable()
    {
        L_Arm.GetComponent<Collider>().enabled = true;
    }

    public void L_Arm_collider_disable()
    {
        L_Arm.GetComponent<Collider>().enabled = false;
    }

    public void R_Arm_collider_enable()
    {
        R_Arm.GetComponent<Collider>().enabled = true;
    }

    public void R_Arm_collider_disable()
    {
        R_Arm.GetComponent<Collider>().enabled = false;
    }

    public void Leg_collider_enable()
    {
        Leg.GetComponent<Collider>().enabled = true;
    }

    public void Leg_collider_disable()
    {
        Leg.GetComponent<Collider>().enabled = false;
    }

    /// <summary>
    /// Turns off all three limb colliders together, so no hit volume is left active from an
    /// interrupted attack.
    /// </summary>
    public void All_colliders_disable()
    {
        L_Arm.GetComponent<Collider>().enabled = false;
        R_Arm.GetComponent<Collider>().enabled = false;
        Leg.GetComponent<Collider>().enabled = false;
    }
}
