/*
 * Groups one level's scene references and settings as inspector fields: characters, enemies,
 * camera points, timing, reward and text.
 */
using UnityEngine;

public class LevelDetails : MonoBehaviour
{
    public Transform player;
    public GangstersData[] gangsters;
    public EnemyData[] enemies;
    public float timer;
    public int reward;
    public Transform finish;
    public Transform[] cameraPositions;
    public bool isEscapelevel;
    public string[] mainString;
}
