/*
 * Health and death handling shared by the player and the enemies, chosen by isPlayer. Each
 * instance loses its own enemyBlood in HealthDeduct, while the static Blood is a separate player
 * value that gamemanager reads and changes. Any write to Blood sets isUpdate, and the next Update
 * of any instance pushes the value to hud.UpdateHealthBar once. When an enemy dies, Gap runs
 * Complete after 3 s to count the kill and possibly end the level. When the player dies, PlayerGap
 * hides the UI and shows the failure screen after 3 s, and ReliveMethod undoes what PlayerDead
 * switched off.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

#pragma warning disable 0642//防止警告::::强制解除多余语句
public class HealthController : MonoBehaviour
{
    public float enemyBlood = 100.0f;
    /// <summary>
    /// A damage gate: HealthDeduct clears it and DisableIsHit restores it 1 s later.
    /// gamemanager.Attack forces it true before dealing damage.
    /// </summary>
    public bool isHit=true;
    public GameObject playerMouth;
    /// <summary>
    /// The denominator for the enemy health bar. Start copies it from Blood, which is 100, not from
    /// enemyBlood.
    /// </summary>
    float total_power;
    public GameObject healthBar;
    public int reward;
    public bool isPlayer;
    public bool isDead;
    public GameObject powerUpEffect;
    public GameObject bloodStain;
    public gamemanager hud;
    public AudioSource deathSound;
    public AudioSource powerUpSound;

    /// <summary>
    /// Static, so one value is shared by every HealthController in the scene.
    /// </summary>
    private static float blood = 100;
    private static bool isUpdate = false;

    public static float Blood
    {
        set
        {
            blood = value;
            // Capped only from above, so a value below zero is stored as it is. For example, 60 +
            // 100 is stored as 100.
            if (blood >= 100)
                blood = 100;
            // Set on every assignment, even when the value does not change, so each write triggers
            // one health bar refresh.
            isUpdate = true;
        }
        get
        {
            return blood;
        }
    }
    Animator anim;
    // Use this for initialization
    void Start()
    {
        // Every instance's Start resets the shared value, enemies included.
        Blood = 100;
        anim = GetComponent<Animator>();
        hud = FindObjectOfType<gamemanager>();
        total_power = Blood;
    }

    // Update is called once per frame
    void Update()
    {
        if (isUpdate)
        {
            hud.UpdateHealthBar(Blood);
            isUpdate = false;
        }
    }

    IEnumerator BloodGap()
    {
        yield return new WaitForSeconds(0.5f);
        bloodStain.SetActive(false);
    }

    IEnumerator PlayerGap()
    {
        hud.gameplayUI.SetActive(false);
        hud.controlFreakUI.SetActive(false);
        hud.isLevelEnd = true;
        yield return new WaitForSeconds(3);
        // WaitForSeconds counts scaled time, so this wait does not advance while Time.timeScale is
        // 0. Time is frozen only after LevelFailed has run.
        hud.LevelFailed();
        Time.timeScale = 0;
    }

    IEnumerator Gap()
    {
        yield return new WaitForSeconds(3);
        Complete();
    }

    public void Complete()
    {
        Constant.enemiesKilled++;
        // An exact match is required, and on escape levels this path never completes the level.
        if (Constant.enemiesKilled == (Constant.totalEnemies) && !Constant.isEscapeLevel)
        {
            Constant.levelComplete = true;
            hud.isLevelEnd = true;
            hud.reward += hud.levelReward;
            hud.LevelComplete();
        }

    }

    public void PlayerDead()
    {
        // The isDead check makes repeated calls from UpdateHealthBar do nothing after the first
        // death.
        if (Blood <= 0 && !isDead)
        {
            isDead = true;
            anim.SetBool("isDead", true);
            deathSound.Play();
            Constant.levelComplete = true;
            // Each object still tagged "Enemy" is expected to carry a NavMeshAgent, an EnemyAI and
            // a HealthController. Dead enemies were untagged in HealthDeduct and are skipped.
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
            for (int i = 0; i < enemies.Length; i++)
            {
                enemies[i].GetComponent<NavMeshAgent>().enabled = false;
                enemies[i].GetComponent<EnemyAI>().enabled = false;
                enemies[i].GetComponent<HealthController>().enabled = false;
                Destroy(enemies[i].GetComponent<Rigidbody>());
            }
            StartCoroutine(PlayerGap());
        }
    }

    public void HealthDeduct(float damage)
    {
        if (isHit)
        {
            enemyBlood -= damage;

            // Clamped so the health bar never goes negative.
            if (enemyBlood < 0)
            {
                enemyBlood = 0;
            }

            if (!isPlayer)
            {
                GetComponent<EnemyAI>().bloodsplatter();
                Image healthBarImg = healthBar.GetComponent<Image>();
                if (healthBarImg != null)
                {
                    // For example, with total_power 100 and enemyBlood 60 after a 40 damage hit,
                    // the fill is 0.6.
                    healthBarImg.fillAmount = enemyBlood / total_power;
                }
                else
                {
                    // When the health bar has no Image, it is shown by scaling its x axis by the
                    // same fraction.
                    healthBar.transform.localScale = new Vector3(enemyBlood / total_power, 1.0098f, 1.0098f);
                }
            }
            else
            {
                Instantiate(bloodStain, playerMouth.transform.position, playerMouth.transform.rotation);
            }

            isHit = false;
            anim.SetBool("isGettingHit", true);
            // Gives one second of invulnerability, restored by name through Invoke.
            Invoke("DisableIsHit", 1f);

            if (enemyBlood <= 0 && !isDead)
            {
                isDead = true;
                // Removing the tag keeps the corpse out of every later
                // FindGameObjectsWithTag("Enemy") search.
                gameObject.tag = "Untagged";
                anim.SetBool("isDead", true);

                if (GetComponent<bl_MiniMapItem>())
                    GetComponent<bl_MiniMapItem>().DestroyItem(true);

                if (GetComponent<EnemyAI>())
                {
                    // Coins are awarded only to objects that have an EnemyAI, which are the
                    // enemies.
                    GameData.SetRewardCoin(GameData.GetRewardCoin() + reward);
                    hud.rewardText.text = GameData.GetRewardCoin().ToString();
                    GetComponent<EnemyAI>().enabled = false;

                }
                if (GetComponent<NavMeshAgent>())
                    GetComponent<NavMeshAgent>().Stop();
                if (GetComponent<Rigidbody>())
                    Destroy(GetComponent<Rigidbody>());
                if (GetComponent<Collider>())
                    GetComponent<Collider>().enabled = false;
                deathSound.Play();

                // The else branch also runs for a player when levelComplete is already true, so
                // that player gets the enemy handling.
                if (isPlayer && !Constant.levelComplete)
                {
                    Constant.levelComplete = true;
                    StartCoroutine(PlayerGap());
                }
                else
                {
                    // Adds to the level's hud.reward, separately from the saved coins credited
                    // above.
                    hud.reward += reward;
                    healthBar.SetActive(false);
                    StartCoroutine(Gap());
                }
            }
        }
    }

    public void DisableIsHit()
    {
        anim.SetBool("isGettingHit", false);
        isHit = true;
    }

    public bool IsAttacked(Transform player, Transform target, float left, float front)
    {
        // The two dot products give the target's offset along the player's right and forward axes
        // in world units, because transform axes have unit length. For example, with left 1 and
        // front 2, a target 0.5 to the side and 1.5 ahead returns true, while one 2.5 ahead
        // returns false.
        Vector3 dir = target.position - player.position;

        if (Mathf.Abs(Vector3.Dot(dir, player.right)) <= left)
        {
            float dot = Vector3.Dot(dir, player.forward);

            // The dot > 0 test rejects anything behind the player or level with the player.
            if (dot > 0 && dot <= front)
            {
                return true;
            }
        }
        return false;
    }



    public bool AniPlayOver(string aniName)
    {
        // A normalizedTime of 1 or more means the state on layer 0 has played through at least
        // once, and a looping state passes after its first loop.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName(aniName) && anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
        {
            return true;
        }
        return false;
    }
    public bool IsAniName(string aniName)
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName(aniName))
        {
            return true;
        }
        return false;
    }

    public void ReliveMethod()
    {
        // Restores Time.timeScale first, because PlayerGap froze it. Each enemy gets a new
        // Rigidbody with default settings, since PlayerDead destroyed the old one. Setting Blood
        // last marks isUpdate, so the health bar refreshes to full.
        if (isDead)
        {
            Time.timeScale = 1;
            isDead = false;
            anim.SetBool("isDead", false);
            Constant.levelComplete = false;
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
            for (int i = 0; i < enemies.Length; i++)
            {
                enemies[i].GetComponent<NavMeshAgent>().enabled = true;
                enemies[i].GetComponent<EnemyAI>().enabled = true;
                enemies[i].GetComponent<HealthController>().enabled = true;
                enemies[i].AddComponent<Rigidbody>();
            }

            hud.isLevelEnd = false;
            hud.ReliveUI();
            hud.remTime = 100;
            Blood = 100;
        }
    }
}
