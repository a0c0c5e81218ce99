/*
 * Runs the main menu. Panels move forward from menu, to player selection, to mission, to level
 * selection. OnBackBtnPressed takes a panel name and steps back one screen. Coin totals are shown
 * from PlayerPrefs once at start and from GameData every frame. Exit, banner and rewarded-ad calls
 * go through the WLSDKManager singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menumanager : MonoBehaviour
{
    public GameObject menuBG, loadingPanel, exitScreen, MissionPanel, LevelSelectionScreen, PlayerSelectionScreen;
    public GameObject playBtn;
    public AudioSource BGMusic, ButtonClickSound;
    public Text Wallet;
    public GameObject Mission1, Mission2, Mission3, Mission4, unlockbuttonlevels, rewardbutton;
    public Text CoinTxt;
    void Start()
    {
        // Reads the stored "Coins" value, or 0 if none is saved yet.
        CoinTxt.text = PlayerPrefs.GetInt("Coins", 0).ToString();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Time.timeScale = 1;
        // Writes "P1" as 1 on every menu start.
        PlayerPrefs.SetInt("P1", 1);
    }

    void Update()
    {
        // Updating every frame keeps the wallet text in step with coins earned, for example from a
        // rewarded ad.
        Wallet.text = GameData.GetRewardCoin().ToString();
        
    }

    public void OnPlayBtnPressed()
    {
        ButtonClickSound.Play();
        menuBG.SetActive(false);
        PlayerSelectionScreen.SetActive(true);
        WLSDKManager.Instance.ShowHelperBannerView();
        
    }

    public void OnBackBtnPressed(string panel)
    {
        ButtonClickSound.Play();
        // Only the three listed panel names do anything; any other string just plays the click
        // sound.
        if (panel == "PlayerSelection")
        {
            PlayerSelectionScreen.SetActive(false);
            menuBG.SetActive(true);
        }
        else if(panel == "MissionSelection")
        {
            MissionPanel.SetActive(false);
            PlayerSelectionScreen.SetActive(true);
        }
        else if(panel == "LevelSelection")
        {
            LevelSelectionScreen.SetActive(false);
            MissionPanel.SetActive(true);
        }

    }

    public void OnExitPressed()
    {
        ButtonClickSound.Play();
        exitScreen.SetActive(true);
        WLSDKManager.Instance.ShowNativeInterstitial();
        WLSDKManager.Instance.HideHelperBannerView();
    }
    public void OnExitYes()
    {
        Application.Quit();
    }
    public void OnExitNo()
    {
        ButtonClickSound.Play();
        exitScreen.SetActive(false);
        WLSDKManager.Instance.ShowHelperBannerView();

    }
    public void unityrewardedcoins()
    {
        // The reward type is set before the ad is shown, so the SDK knows what to grant when the
        // ad finishes.
        WLSDKManager.Instance.AdRewardType = 3;
        WLSDKManager.Instance.ShowHelperRewardAd();
        
    }

    public void OnMissionPressed(int value)
    {
        Constant.selectedMission = value;
     
        LevelSelectionScreen.SetActive(true);
        WLSDKManager.Instance.ShowHelperBannerView();
        MissionPanel.SetActive(false);
       

       // Exactly one of the four mission groups is shown; a value outside 1 to 4 leaves all four
       // as they were.
       if(value == 1)
        {
            Mission1.SetActive(true);

            Mission2.SetActive(false);
            Mission3.SetActive(false);
            Mission4.SetActive(false);
        }
       else if(value == 2)
       {
            Mission2.SetActive(true);

            Mission1.SetActive(false);
            Mission3.SetActive(false);
            Mission4.SetActive(false);
       }
       else if(value == 3)
       {
            Mission3.SetActive(true);

            Mission1.SetActive(false);
            Mission2.SetActive(false); 
            Mission4.SetActive(false);
       }
       else if(value == 4)
       {
            Mission4.SetActive(true);

            Mission1.SetActive(false);
            Mission2.SetActive(false);
            Mission3.SetActive(false);
       }
    }
}
