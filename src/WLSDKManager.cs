using UnityEngine;

/// <summary>
/// The game's ad manager: one instance, made in the first scene and kept across scenes. It calls the
/// Android ad SDK and, when the SDK reports a rewarded video watched, gives the reward that
/// AdRewardType names.
/// </summary>
public class WLSDKManager : MonoBehaviour
{
    public static WLSDKManager Instance = null;

    /// <summary>1 blood, 2 time, 3 coins, 4 relive, 5 the character card on show.</summary>
    public int AdRewardType;

    public const int RewardCoins = 100;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            // The SDK sends its callbacks to the object of this name.
            CallSDK(Constants.JAVA_CLASS, Constants.JAVA_FUNCTION_INIT_SDK, gameObject.name);
        }
        else if (Instance != this)
            Destroy(gameObject);
    }

    void CallSDK(string className, string methodName, params object[] args)
    {
        new AndroidJavaClass(className).CallStatic(methodName, args);
    }

    public void ShowHelperBanner()
    {
        CallSDK(Constants.JAVA_CLASS, Constants.JAVA_FUNCTION_SHOW_BANNER, Constants.BANNER_AD_POSTION);
    }

    public void ShowHelperBannerView()
    {
        CallSDK(Constants.JAVA_CLASS_HELPER, Constants.JAVA_HELPER_SHOW_BANNER);
    }

    public void HideHelperBannerView()
    {
        CallSDK(Constants.JAVA_CLASS_HELPER, Constants.JAVA_HELPER_HIDE_BANNER);
    }

    public void ShowNativeInterstitial()
    {
        CallSDK(Constants.JAVA_CLASS, Constants.JAVA_FUNCTION_SHOW_INTERSTITIAL, Constants.INTERT_SOUND_AD_POSTION);
    }

    public void ShowHelperRewardAd()
    {
        CallSDK(Constants.JAVA_CLASS, Constants.JAVA_FUNCTION_SHOW_REWARD, Constants.REWARD_LEVEL_AD_POSTION);
    }

    public void ShowHelperFullReward()
    {
        CallSDK(Constants.JAVA_CLASS, Constants.JAVA_FUNCTION_SHOW_FULLREWARD, Constants.FULLAD_PAUSE_AD_POSTION);
    }

    /// <summary>
    /// Named by Constants.JAVA_CALLBAK_FUNCTION_ON_AD_REWARD; the SDK calls it when a rewarded
    /// video has been watched to the end.
    /// </summary>
    void onRewardedAdVideoComplete(string message)
    {
        switch (AdRewardType)
        {
            case 1:
                gamemanager.instance.AddRewardBlood();
                break;
            case 2:
                gamemanager.instance.AddRewardTimer();
                break;
            case 3:
                GameData.SetRewardCoin(GameData.GetRewardCoin() + RewardCoins);
                break;
            case 4:
                GameObject.FindGameObjectWithTag("Player").GetComponent<HealthController>().ReliveMethod();
                break;
            case 5:
                // PlayerSelection shows one card at a time.
                FindObjectOfType<CharacterSelection>().UnLockCharacterCallBack();
                break;
        }
    }
}
