/*
 * Checks single rules that the job tests rest on by calling game methods directly on an opened
 * scene. These are the unlocking done by LevelComplete, the hit area of IsAttacked, the damage
 * window and single payout of HealthDeduct, the prompts shown once per scene, and menu clicks that
 * must change nothing.
 */
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules that the jobs rest on, related cases grouped.</summary>
public class RuleTests
{
    [Fact]
    public void LevelComplete_UnlocksOnlyNewestLevelAndMissionAtEachFifth()
    {
        Open("Gameplay");
        gamemanager gm = gamemanager.instance;
        // Saved level is 3. Replaying level 2 changes nothing. Completing 3 saves 4, and
        // completing 4 saves 5 and raises the mission to 2. Going from 9 to 10 leaves the mission
        // at 2.
        PlayerPrefs.SetInt("currentLevel", 3);
        Constant.selectedLevel = 2;
        Constant.selectedMission = 1;
        gm.LevelComplete();
        Assert.Equal(3, GameData.GetCurrentLevel());
        Constant.selectedLevel = 3;
        gm.LevelComplete();
        Assert.Equal(new[] { 4, 1 }, new[] { GameData.GetCurrentLevel(), GameData.GetCurrentMission() });
        Constant.selectedLevel = 4;
        gm.LevelComplete();
        Assert.Equal(new[] { 5, 2 }, new[] { GameData.GetCurrentLevel(), GameData.GetCurrentMission() });
        PlayerPrefs.SetInt("currentLevel", 9);
        Constant.selectedLevel = 9;
        gm.LevelComplete();
        Assert.Equal(new[] { 10, 2 }, new[] { GameData.GetCurrentLevel(), GameData.GetCurrentMission() });
    }

    [Fact]
    public void IsAttacked_OnlyAsideWithinOneAndAheadWithinTwo()
    {
        Open("Gameplay");
        Transform player = new GameObject("P").transform, target = new GameObject("T").transform;
        HealthController health = player.gameObject.AddComponent<HealthController>();
        // The target is placed in world space around the player at the origin, with a reach of 1
        // to the side and 2 ahead. Points behind, at the same spot, or past 2 ahead are not
        // attacked. Turning the player 90 degrees turns the area with it.
        bool At(float x, float z)
        {
            target.position = new Vector3(x, 0, z);
            return health.IsAttacked(player, target, 1, 2);
        }
        Assert.True(At(0.5f, 1.5f));
        Assert.True(At(-1, 2));
        Assert.False(At(1.5f, 1));
        Assert.False(At(0, -1));
        Assert.False(At(0, 0));
        Assert.False(At(0, 2.5f));
        player.rotation = Quaternion.Euler(0, 90, 0);
        Assert.True(At(1.5f, 0));
        Assert.False(At(0, 1.5f));
    }

    [Fact]
    public void HealthDeduct_OneSecondWindowAndDeathOnce()
    {
        Open("Gameplay");
        Do("wait 0.1");
        HealthController enemy = Enemies()[0].GetComponent<HealthController>();
        // A second hit within a second is ignored: 100 - 30 = 70. After 1.1 s, another 30 leaves
        // 40.
        enemy.HealthDeduct(30);
        enemy.HealthDeduct(30);
        Assert.Equal(70, enemy.enemyBlood);
        Do("wait 1.1");
        enemy.HealthDeduct(30);
        Assert.Equal(40, enemy.enemyBlood);
        enemy.isHit = true;
        // The kill pays 10 coins, from 100 to 110. A later hit on the dead enemy pays nothing, and
        // the kill is counted after about three seconds.
        enemy.HealthDeduct(100);
        Assert.Equal(0, enemy.enemyBlood);
        Assert.Equal(110, GameData.GetRewardCoin());
        enemy.isHit = true;
        enemy.HealthDeduct(10);
        Assert.Equal(110, GameData.GetRewardCoin());
        Do("wait 3.1");
        Assert.Equal(1, Constant.enemiesKilled);
    }

    [Fact]
    public void Prompts_AddTimeAndAddBloodOnlyOnceAScene()
    {
        Open("Gameplay");
        gamemanager gm = gamemanager.instance;
        HealthController.Blood = 15;
        // Declining each prompt once means a lower value later in the same scene shows no prompt
        // again.
        Do("wait 0.1", "click NoBlood");
        HealthController.Blood = 10;
        Do("wait 0.1");
        Assert.False(Active("AddBloodPanel"));
        gm.remTime = 15;
        Do("wait 0.1", "click NoTime");
        gm.remTime = 10;
        Do("wait 0.1");
        Assert.False(Active("AddTimePanel"));
    }

    [Fact]
    public void Menu_UnknownBackPanelAndLockedButtonsChangeNothing()
    {
        Open("MenuScene");
        Do("click Play");
        // An unknown panel name leaves the screen as it is. With fresh prefs, clicking the locked
        // Mission2 or Level2 neither opens levels nor starts loading.
        Object.FindObjectOfType<Menumanager>().OnBackBtnPressed("Settings");
        Assert.True(Active("PlayerSelectionScreen") && !Active("MenuBG"));
        Do("click Select", "click Mission2");
        Assert.True(Active("MissionSelectionScreen") && !Active("LevelSelectionScreen"));
        Do("click Mission1", "click Level2", "wait 2.1");
        Assert.False(Active("LoadingPanel"));
        Assert.Equal("MenuScene", Scene);
    }
}
