/*
 * Drives one character card on the selection screen. On enable it restores a saved unlock from
 * PlayerPrefs, keyed by "P" plus the object name, then shows Buy or Select according to the card
 * index. Buying only requests a rewarded ad with reward type 5, while UnLockCharacterCallBack
 * records the unlock, and Select stores the index and switches to mission selection.
 */
using UnityEngine;

public class CharacterSelection : MonoBehaviour
{
    public GameObject BuyBtn;
    public GameObject PriceText;
    public GameObject Locked;
    public GameObject Select;
    public GameObject PlayerSelectionScreen;
    public GameObject MissionSelectionScreen;
    public int PlayerIndex;
    public int price;

    /// <summary>
    /// Static so an unlock is seen by every card and kept across scene loads within a run; index 0
    /// shows Select without any flag.
    /// </summary>
    public static bool isUnLockCharacter2 = false;
    public static bool isUnLockCharacter3 = false;

    int cash;
    void Start()
    {
        cash = GameData.GetRewardCoin();
    }

    private void OnEnable()
    {
        // An unlock saved in an earlier run sets the static flag again.
        if (PlayerPrefs.GetInt("P" + gameObject.name) == 1)
            UnLockCharacterCallBack();
        if (PlayerIndex == 0)
        {
            BuyBtn.SetActive(false);
            Select.SetActive(true);
        }
        else if (PlayerIndex == 1)
        {
            if (isUnLockCharacter2)
            {
                BuyBtn.SetActive(false);
                Select.SetActive(true);
            }
            else
            {
                BuyBtn.SetActive(true);
                Select.SetActive(false);
            }
        }
        else
        {
            if (isUnLockCharacter3)
            {
                BuyBtn.SetActive(false);
                Select.SetActive(true);
            }
            else
            {
                BuyBtn.SetActive(true);
                Select.SetActive(false);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }


    public void BuyBtnPressed()
    {
        WLSDKManager.Instance.AdRewardType = 5;
        WLSDKManager.Instance.ShowHelperRewardAd();
    }
    public void UnLockCharacterCallBack()
    {
        // Saved first so the next OnEnable of this card restores the unlock after a restart;
        // indices other than 1 or 2 only set the pref.
        PlayerPrefs.SetInt("P" + gameObject.name, 1);
        BuyBtn.SetActive(false);
        Select.SetActive(true);
        PriceText.SetActive(false);

        if (PlayerIndex == 1)
        {
            isUnLockCharacter2 = true;
        }
        else if (PlayerIndex == 2)
        {
            isUnLockCharacter3 = true;
        }
        PlayerPrefs.Save();
    }

    public void SelectPressed()
    {
        Constant.selectedCharacter = PlayerIndex;
        MissionSelectionScreen.SetActive(true);
        PlayerSelectionScreen.SetActive(false);
    }
}
