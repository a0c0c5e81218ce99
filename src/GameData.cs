/*
 * Stores mission, level and coin totals in PlayerPrefs so they persist between sessions, returning
 * defaults when a key is unset.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    public const string currentLevel = "currentLevel";
    public const string currentMission = "currentMission";
    public const string TotalReward = "TotalReward";

    public static int GetCurrentMission()
    {
        return PlayerPrefs.GetInt(GameData.currentMission, 1);
    }
    public static void SetCurrentMission(int value)
    {
        // Values above 4 are dropped and the stored mission stays unchanged, while zero or
        // negative values are still written.
        if (value <= 4)
            PlayerPrefs.SetInt(GameData.currentMission, value);
    }

    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt(GameData.currentLevel, 1);
    }

    public static void SetCurrentLevel(int value)
    {
        // The same cap applies at 20, so SetCurrentLevel(21) keeps the previous level.
        if(value <= 20)
            PlayerPrefs.SetInt(GameData.currentLevel, value);
    }

    public static int GetRewardCoin()
    {
        // A player with no saved total starts with 100.
        return PlayerPrefs.GetInt(GameData.TotalReward, 100);
    }
    public static void SetRewardCoin(int value)
    {
        PlayerPrefs.SetInt(GameData.TotalReward, value);
    }
}
