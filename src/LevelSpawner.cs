/*
 * Builds a level from a LevelDetails asset. Awake first clears the shared Constant flags and
 * counters. Spawning then loads the asset for the selected level and places the chosen player. It
 * spawns enemies and gangsters at the stored poses and passes the reward, timer and instruction
 * text to the HUD and instructions objects.
 */
using UnityEngine;

public class LevelSpawner : MonoBehaviour
{
    public GameObject[] Player;
    public GameObject Enemy, Gangster;
    private LevelDetails levelDef;
    private gamemanager hud; 
    public GameObject finish;
    public int selectedLevel;
    public instructions ins;
    public GameObject Liftables;
    
    private void Awake()
    {
        // The HUD must be found before Spawning runs, because Spawning writes the reward and timer
        // into it.
        hud = FindObjectOfType<gamemanager>();
        Constant.levelComplete = false;
        Constant.isEscapeLevel = false;
        // The finish marker stays hidden unless the loaded level defines one.
        finish.SetActive(false);
        Constant.enemiesKilled = 0;
        Constant.totalEnemies = 0;


        Spawning();
    }
    void Spawning()
    {
        // The path is built from the selected level number, so level 3 loads "LevelDetails/lvl3"
        // from a Resources folder.
        levelDef = Resources.Load("LevelDetails/lvl" + Constant.selectedLevel, typeof(LevelDetails)) as LevelDetails;

        // Constant.selectedCharacter is used directly as an index into Player, so it must lie
        // within the array.
        Player[Constant.selectedCharacter].SetActive(true);
        Player[Constant.selectedCharacter].transform.position = levelDef.player.position;
        Player[Constant.selectedCharacter].transform.rotation = levelDef.player.rotation;
        // The kill target counts both kinds of foe, so 4 enemies and 2 gangsters give a total of
        // 6.
        Constant.totalEnemies = levelDef.enemies.Length + levelDef.gangsters.Length;
        hud.levelReward = levelDef.reward;
        hud.totalTime = levelDef.timer;
        Constant.isEscapeLevel = levelDef.isEscapelevel;
        //Spawn Enemies
        foreach (EnemyData data in levelDef.enemies)
        {
            GameObject go = Instantiate(Enemy);
            go.transform.position = data.transform.position;
            go.transform.rotation = data.transform.rotation;
        }

        foreach (GangstersData gdata in levelDef.gangsters)
        {
            GameObject go = Instantiate(Gangster);
            go.transform.position = gdata.transform.position;
            go.transform.rotation = gdata.transform.rotation;
        }

        // Only levels with a finish object move the marker to its position and reveal it.
        if (levelDef.finish != null)
        {

            finish.transform.position = levelDef.finish.transform.position;
            finish.SetActive(true);


        }

        ins.mainString = levelDef.mainString;

       

    }
}
