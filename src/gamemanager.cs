/*
 * The level controller. Awake publishes it through the static instance field and decides whether
 * to show the guide. Each frame it reads punch input, refreshes the kill counter, drains the
 * special-attack cooldown overlay and runs the countdown. At 20 seconds left it offers more time
 * once; at zero it drains the shared HealthController.Blood every frame. HealthController forwards
 * Blood changes to UpdateHealthBar, which offers health once below 20 and calls PlayerDead at
 * zero. The button handlers run the car lift and throw together with CarLift through timed
 * coroutines, and switch screens while setting Time.timeScale, with 0 meaning the game is frozen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class gamemanager : MonoBehaviour
{
    public float totalTime = 100;
    /// <summary>
    /// Seconds left, shown as remTime / totalTime on timeBar.
    /// </summary>
    public float remTime = 100;
    public float totalHealth_player = 100;

    CarLift carLift;

    public GameObject pauseScreen;
    public GameObject levelFailedScreen;
    public GameObject levelCompleteScreen;

    public AudioSource completeSound;
    public AudioSource failedSound;
    public AudioSource rewardSound;
    public AudioSource hitSound;
    public AudioSource clockTickingSound;
    public AudioSource heartBeatSound;
    public AudioSource buttonClickedSound;

    public AudioSource gameplaySound;
    public GameObject addTimerPanel;
    public GameObject AddBloodPanel;
    public GameObject gameplayUI;
    public GameObject controlFreakUI;
    public GameObject GameGuide;
    public GameObject reliveBtn;

    Animator anim;

    [HideInInspector]
    public GameObject Player;


    public Image PlayerHealthBar;
    public Image timeBar;

    public Text addBloodText;
    public Text addtimeText;
    public Text No_of_enemies;

    public int reward;
    public int levelReward;
    /// <summary>
    /// The fill drained per second from loadingCover, worked out in Start so that a full cover
    /// empties in cdTime seconds.
    /// </summary>
    float deleteTime;
    float cdTime = 3;

    public Image loadingCover;

    /// <summary>
    /// Each Awake overwrites it, so the last gamemanager to wake is the one returned.
    /// </summary>
    public static gamemanager instance;




    public int showBoxPanelTime = 90;
    public GameObject boxPanel;
    public GameObject boxParent;

    /// <summary>
    /// One-shot flags for this scene load: the add-time offer and the relive button each appear
    /// only once.
    /// </summary>
    bool isShowAddTime;
    bool isRelived;
    bool isPaused;



    void Awake()
    {
        instance = this;

        // GetInt returns 0 when the key is missing, so the guide shows on the first run and
        // CloseGuide stores 1 after 6 scaled seconds.
        if (PlayerPrefs.GetInt("Guide") == 1)
            GameGuide.SetActive(false);
        else
            Invoke("CloseGuide", 6);
    }
    // Use this for initialization
    public bool isSpecialAttack;
    public GameObject  LiftBtn, ThrowBtn, kickBtn, punchBtn;
    public bool carIsLifted;
    void Start()
    {
        Time.timeScale = 1;
        Debug.Log(gameObject.name);

        // The index Constant.selectedCharacter picks the player from LevelSpawner, and every input
        // trigger below targets this Animator.
        Player = FindObjectOfType<LevelSpawner>().Player[Constant.selectedCharacter];
        anim = Player.GetComponent<Animator>();

        rewardText.text = reward.ToString();

        carLift = FindObjectOfType<CarLift>();
        isLevelEnd = false;
        // With the cover's fill at 1, this gives 1/3 per second, so the overlay empties in 3 s.
        deleteTime = loadingCover.fillAmount / cdTime;
    }
    // Update is called once per frame

    void Update()
    {
        

        if (Input.GetButtonDown("Punch"))
        {
            anim.SetTrigger("punch");
        }

        No_of_enemies.text = Constant.enemiesKilled + "/" + Constant.totalEnemies;

        if (isSpecialAttack)
        {
            loadingCover.fillAmount -= deleteTime * Time.deltaTime;

            // Image.fillAmount is clamped to 0..1, so subtracting past zero lands exactly on 0 and
            // this equality test works.
            if (loadingCover.fillAmount == 0)
            {
                isSpecialAttack = false;
                loadingCover.gameObject.SetActive(false);
            }
        }

        TimerMethod();

    }

    private void TimerMethod()
    {
        // Time.deltaTime is scaled, so the countdown stops while a panel holds timeScale at 0.
        remTime -= Time.deltaTime;
        UpdateTimerBar(remTime);

        if (remTime < 10 && remTime > 0)
        {
            if (!isLevelEnd && !clockTickingSound.isPlaying)
                clockTickingSound.Play();
        }
        else if (remTime <= 0)
        {
            remTime = 0;
            // Runs every frame while time is up. Blood drops to zero or below, which leads through
            // UpdateHealthBar to PlayerDead, and PlayerDead's isDead guard keeps the death from
            // repeating.
            HealthController.Blood -= 100;
        }
        else
        {
            clockTickingSound.Stop();
        }

        // With totalTime 100, this is the 20% mark. It freezes time until AddRewardTimer or
        // UnAddTimeBtn restores it.
        if (remTime <= 20 && isShowAddTime == false)
        {
            addTimerPanel.SetActive(true);

            WLSDKManager.Instance.ShowNativeInterstitial();
            WLSDKManager.Instance.HideHelperBannerView();

            Time.timeScale = 0;
            addtimeText.text = "\t您的时间值已剩下不足20%，\n是否需要增加时间？";
            isShowAddTime = true;
        }
    }

    public void CloseGuide()
    {
        GameGuide.SetActive(false);
        PlayerPrefs.SetInt("Guide", 1);
    }

    public void OnPunchPress()
    {
        // Attacks start only while layer 0 of the player is in the "Grounded" state.
        // Random.Range(0, 2) returns 0 or 1, so each side is chosen half the time.
        if (Player.GetComponent<HealthController>().IsAniName("Grounded"))
        {
            if (Random.Range(0, 2) == 0)
                anim.SetTrigger("punchL");
            else
                anim.SetTrigger("punchR");
        }
    }

    public void OnKickPressed()
    {
        if (Player.GetComponent<HealthController>().IsAniName("Grounded"))
        {
            if (Random.Range(0, 2) == 0)
                anim.SetTrigger("kickL");
            else
                anim.SetTrigger("kickR");
        }
    }

    public void OnSpecialAttackPressed()
    {
        // Blocked until Update drains the cover and clears isSpecialAttack.
        if (!isSpecialAttack)
        {
            anim.SetTrigger("SpecialAttack");
            isSpecialAttack = true;
            loadingCover.fillAmount = 1;
            loadingCover.gameObject.SetActive(true);
        }
    }

    public void OnLiftingPressed()
    {
        anim.SetBool("isLifting", true);
        LiftBtn.SetActive(false);
        carIsLifted = true;
        // The root collider is turned off at once so the car does not collide while LiftingWait
        // moves it onto the player 1 s later.
        carLift.carToBeLifted.GetComponent<BoxCollider>().enabled = false;
        StartCoroutine(LiftingWait());
        kickBtn.SetActive(false);
        punchBtn.SetActive(false);
    }

    IEnumerator LiftingWait()
    {
        yield return new WaitForSeconds(1);
        // Expects the car's second child to carry a BoxCollider.
        carLift.carToBeLifted.transform.GetChild(1).GetComponent<BoxCollider>().enabled = false;
        carLift.carToBeLifted.GetComponent<Rigidbody>().isKinematic = true;
        // Parenting the car under liftCarParent with a kinematic Rigidbody makes it follow the
        // player's hands without physics.
        carLift.carToBeLifted.transform.SetParent(carLift.liftCarParent.transform);
        carLift.carToBeLifted.transform.position = carLift.carTransform.position;
        carLift.carToBeLifted.transform.rotation = carLift.carTransform.rotation;
        ThrowBtn.SetActive(true);
    }

    public void OnThrowPressed()
    {
        anim.SetTrigger("Throw");
        anim.SetBool("isLifting", false);
        ThrowBtn.SetActive(false);
        kickBtn.SetActive(true);
        punchBtn.SetActive(true);
        StartCoroutine(carThrowWait());

    }

    IEnumerator carThrowWait()
    {
        // Waits 0.3 s so the release matches the throw animation. After that, the carTransform
        // collider stays on for 0.3 s, and the thrown car's enemyKiller collider is switched off
        // 1.5 s later, 2.1 s after the press.
        yield return new WaitForSeconds(.3f);
        carLift.carToBeLifted.transform.GetChild(1).GetComponent<BoxCollider>().enabled = true;
        carLift.carToBeLifted.GetComponent<Rigidbody>().isKinematic = false;
        carLift.carToBeLifted.transform.parent = null;
        carLift.carTransform.GetComponent<BoxCollider>().enabled = true;
        carLift.carToBeLifted.GetComponent<ThrowingCarModule>().thisCarIsThrown = true;
        carIsLifted = false;
        yield return new WaitForSeconds(.3f);
        carLift.carTransform.GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(1.5f);
        carLift.carToBeLifted.GetComponent<ThrowingCarModule>().enemyKiller.GetComponent<BoxCollider>().enabled = false;

    }

    public void LevelComplete()
    {

        completeSound.Play();
        gameplaySound.Stop();
        clockTickingSound.Stop();
        heartBeatSound.Stop();
        DisplayGameplayUI(false);
        levelCompleteScreen.SetActive(true);

        WLSDKManager.Instance.ShowNativeInterstitial();
        WLSDKManager.Instance.HideHelperBannerView();


        levelFailedScreen.SetActive(false);
        if (Constant.selectedLevel == GameData.GetCurrentLevel())//修改关卡
        {
            GameData.SetCurrentLevel(GameData.GetCurrentLevel() + 1);
        }

        // Checked after the increment above. For example, finishing level 4 makes the current
        // level 5, and 5 % 5 == 0 advances the mission when the selected mission matches.
        if (GameData.GetCurrentLevel() % 5 == 0 && Constant.selectedMission == GameData.GetCurrentMission())
        {
            GameData.SetCurrentMission(GameData.GetCurrentMission() + 1);
        }

        Time.timeScale = 0;
    }

    public void LevelFailed()
    {
        // The first failure leaves the relive button visible. The second hides it because
        // isRelived was set the first time.
        if (isRelived)
        {
            reliveBtn.SetActive(false);
        }
        isRelived = true;

        failedSound.Play();
        gameplaySound.Stop();
        clockTickingSound.Stop();
        heartBeatSound.Stop();
        DisplayGameplayUI(false);
        levelFailedScreen.SetActive(true);

        WLSDKManager.Instance.ShowNativeInterstitial();
        WLSDKManager.Instance.HideHelperBannerView();
    }

    public void ReliveUI()
    {
        gameplaySound.Play();
        clockTickingSound.Play();
        heartBeatSound.Play();
        gameplayUI.SetActive(true);
        controlFreakUI.SetActive(true);
        levelFailedScreen.SetActive(false);
    }
    public bool isLevelEnd;
    /// <summary>
    /// Not called from this file; isLevelEnd makes later calls do nothing.
    /// </summary>
    public void TimesUp()
    {
        if (!isLevelEnd)
        {
            gameplaySound.Stop();
            clockTickingSound.Stop();
            heartBeatSound.Stop();
            failedSound.Play();
            DisplayGameplayUI(false);
            levelFailedScreen.SetActive(true);

            WLSDKManager.Instance.ShowNativeInterstitial();
            WLSDKManager.Instance.HideHelperBannerView();

            isLevelEnd = true;
        }
    }

    public void Paused()
    {
        pauseScreen.SetActive(true);
        buttonClickedSound.Play();
        // Near zero rather than exactly zero, so scaled time almost stops without freezing.
        Time.timeScale = 0.0001f;
        DisplayGameplayUI(false);
        isPaused = true;

        WLSDKManager.Instance.ShowHelperFullReward();
        WLSDKManager.Instance.ShowNativeInterstitial();
        WLSDKManager.Instance.HideHelperBannerView();
    }

    public void OnRatepressed()
    {

    }

    public void OnRestartPressed()
    {
        // LoadScene finishes on the next frame, so the lines after it still run.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        buttonClickedSound.Play();
        Time.timeScale = 1;

        WLSDKManager.Instance.ShowHelperFullReward();
        WLSDKManager.Instance.ShowHelperBannerView();
    }

    public void OnMenuPressed()
    {
        buttonClickedSound.Play();

        // Time is reset only when leaving from the pause screen.
        if (pauseScreen.activeSelf)
        {
            Time.timeScale = 1;
        }

        SceneManager.LoadScene("MenuScene");

        WLSDKManager.Instance.ShowNativeInterstitial();
        WLSDKManager.Instance.HideHelperBannerView();
    }

    public void OnResumePressed()
    {
        buttonClickedSound.Play();
        Time.timeScale = 1;
        pauseScreen.SetActive(false);

        WLSDKManager.Instance.ShowHelperBannerView();

        DisplayGameplayUI(true);
        isPaused = false;
    }

    public void OnNextPressed()
    {
        buttonClickedSound.Play();


        // Capped at 20, so Next on level 20 reloads level 20.
        if (Constant.selectedLevel < 20)
        {
            Constant.selectedLevel++;
        }

        SceneManager.LoadSceneAsync("GamePlay");
        Time.timeScale = 1;

        WLSDKManager.Instance.ShowHelperFullReward();
        WLSDKManager.Instance.ShowHelperBannerView();

    }

    public void DisplayGameplayUI(bool value)
    {
        if (value)
        {
            controlFreakUI.SetActive(true);
            gameplayUI.SetActive(true);

        }
        else
        {
            controlFreakUI.SetActive(false);
            gameplayUI.SetActive(false);

        }
    }


    public void UpdateHealthBar(float blood)
    {
        // Capped at 100 to match totalHealth_player. For example, 15 gives a fill of 0.15, starts
        // the heartbeat and offers health once.
        if (blood >= 100)
        {
            blood = 100;
        }

        PlayerHealthBar.fillAmount = blood / totalHealth_player;
        // Plays on every refresh, whether Blood went up or down.
        hitSound.Play();
        if (blood < 20 && blood > 0)
        {
            heartBeatSound.Play();
            if (isShowAddBlood == false)
            {
                addBloodText.text = "\t您的生命值已剩下20%，\n是否需要增加生命值？";
                AddBloodPanel.SetActive(true);

                WLSDKManager.Instance.ShowNativeInterstitial();
                WLSDKManager.Instance.HideHelperBannerView();

                Time.timeScale = 0;
                isShowAddBlood = true;
            }
        }
        else
        {
            heartBeatSound.Stop();
        }

        if (blood <= 0)
        {
            // Looks the player up by tag and relies on PlayerDead's own checks to ignore repeat
            // calls.
            GameObject.FindGameObjectWithTag("Player").GetComponent<HealthController>().PlayerDead();
        }
    }

    public void UpdateTimerBar(float time)
    {
        timeBar.fillAmount = time / totalTime;
    }

    bool isShowAddBlood;

    public void AddHealth()
    {
        AddBloodPanel.SetActive(true);
        addBloodText.text = "是否立即获取生命值？";
        Time.timeScale = 0;

        WLSDKManager.Instance.ShowNativeInterstitial();
        WLSDKManager.Instance.HideHelperBannerView();
    }

    public void AddTimer()
    {
        addTimerPanel.SetActive(true);
        addtimeText.text = "是否立即获取时间？";
        Time.timeScale = 0;

        WLSDKManager.Instance.ShowNativeInterstitial();
        WLSDKManager.Instance.HideHelperBannerView();
    }

    public void UpdateScore()
    {
        rewardSound.Play();
        rewardText.text = reward.ToString();
    }

    public Text rewardText;

    public void AddRewardTimer()
    {
        // For example, 15 becomes 65, and 70 would become 120, which is capped to 100.
        remTime += 50;
        if (remTime >= 100)
            remTime = 100;
        addTimerPanel.SetActive(false);

        WLSDKManager.Instance.ShowHelperBannerView();

        Time.timeScale = 1;
    }

    //增加生命值
    public void AddRewardBlood()
    {
        // The setter caps the sum at 100, so this always restores full health.
        HealthController.Blood += 100;
        AddBloodPanel.SetActive(false);

        WLSDKManager.Instance.ShowHelperBannerView();

        Time.timeScale = 1;
    }
    public void ReliveBtn()
    {
        // The numbers 4, 2 and 1 tell relive, add-time and add-health requests apart for
        // WLSDKManager, which handles the result.
        WLSDKManager.Instance.AdRewardType = 4;
        WLSDKManager.Instance.ShowHelperRewardAd();
        WLSDKManager.Instance.ShowHelperBannerView();
    }

    public void AddTimeBtn()
    {
        WLSDKManager.Instance.AdRewardType = 2;
        WLSDKManager.Instance.ShowHelperRewardAd();
        WLSDKManager.Instance.ShowHelperBannerView();
    }
    public void UnAddTimeBtn()
    {
        addTimerPanel.SetActive(false);
        WLSDKManager.Instance.ShowHelperBannerView();
        Time.timeScale = 1;
    }

    public void AddBloodBtn()
    {
        WLSDKManager.Instance.AdRewardType = 1;
        WLSDKManager.Instance.ShowHelperRewardAd();
        WLSDKManager.Instance.ShowHelperBannerView();
    }

    public void UnAddBloodBtn()
    {
        AddBloodPanel.SetActive(false);
        WLSDKManager.Instance.ShowHelperBannerView();
        Time.timeScale = 1;
    }

    /// <summary>
    /// Hits every enemy within 1 unit sideways and up to 2 units in front of the player for 10
    /// damage. Forcing isHit true first lets this bypass the one-second damage gate.
    /// </summary>
    public static void Attack()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        for (int i = 0; i < enemies.Length; i++)
        {
            if (enemies[i].GetComponent<HealthController>().IsAttacked(GameObject.FindGameObjectWithTag("Player").transform, enemies[i].transform, 1.0f, 2.0f))
            {
                enemies[i].GetComponent<HealthController>().isHit = true;
                enemies[i].GetComponent<HealthController>().HealthDeduct(10);
            }
        }
    }
}
