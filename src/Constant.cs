/*
 * Shared static state for the current run: chosen level, mission and character, enemy counts, and
 * level outcome flags.
 */
using UnityEngine;

public class Constant : MonoBehaviour
{
    public static int selectedLevel = 1;
    public static int selectedMission = 1;
    public static int selectedCharacter = 0;
    public static int totalEnemies = 0;
    public static int enemiesKilled = 0;
    public static bool isEscapeLevel = false;
    public static bool levelComplete = true;
}
