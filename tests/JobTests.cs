/*
 * Plays the game through the Game helpers, with one fact for each job a player meets. Each test
 * opens a scene with emptied prefs and reset static state. It then drives the scene with text
 * commands such as click, press, wait and scene, and checks active objects, texts, scene names,
 * log lines and saved values. Waits are seconds of game time, so a pair of waits just before and
 * just after a threshold pins a timed change to its moment. Tests whose progress must outlive a
 * restart point PlayerPrefs at a temp file, then set the file back to null, as Game.Open first
 * did.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>One test a job of the game, driven as a player would.</summary>
public class JobTests
{
    [Fact]
    public void Start_ShowsBannerThenMenuAfterOneSecond()
    {
        Open("Loading");
        // At 0.9 s the one-second hold has not ended. The next 0.2 s crosses it, so the switch to
        // MenuScene must fall between 0.9 and 1.1 s.
        Do("wait 0.9");
        Assert.Equal("Loading", Scene);
        Do("wait 0.2");
        Assert.Equal("MenuScene", Scene);
        Assert.Contains("[ad] banner YOUR_BANNER_AD_ID", Log);
    }

    [Fact]
    public void Menu_ShowsWalletAndBackWalksOneScreenBack()
    {
        Open("MenuScene");
        // Set after Open, because Open clears the prefs. The short wait gives the menu a frame to
        // read the new value before the wallet text is checked.
        PlayerPrefs.SetInt("TotalReward", 250);
        Do("wait 0.1");
        Assert.Equal("250", Get<Text>("Wallet").text);
        Do("click Play");
        Assert.True(Active("PlayerSelectionScreen") && !Active("MenuBG"));
        // Goes three screens deep: character, then mission, then level list. Each Back must then
        // return exactly one screen, checked at every step.
        Do("click Select", "click Mission1", "click Back");
        Assert.True(Active("MissionSelectionScreen") && !Active("LevelSelectionScreen"));
        Do("click Back");
        Assert.True(Active("PlayerSelectionScreen") && !Active("MissionSelectionScreen"));
        Do("click Back");
        Assert.True(Active("MenuBG") && !Active("PlayerSelectionScreen"));
    }

    [Fact]
    public void Exit_ShowsInterstitialNoClosesYesQuits()
    {
        Open("MenuScene");
        Do("click Exit");
        Assert.True(Active("ExitScreen"));
        // Exact list, not Contains. Open cleared the log, so Exit must write these two ad lines,
        // in this order, and nothing else.
        Assert.Equal(new[] { "[ad] interstitial YOUR_INTERSTITIAL_SOUND_AD_ID", "[ad] banner view hidden" }, Log);
        Do("click No");
        Assert.False(Active("ExitScreen"));
        // Quitting is seen only through Engine.QuitRequested, which Open sets back to false before
        // each test.
        Do("click Exit", "click Yes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void RewardCoins_AdGrowsWallet()
    {
        Open("MenuScene");
        Do("click RewardCoins", "wait 0.1");
        // Empty prefs read as 100 coins (see the Progress test), so 200 means the reward ad added
        // 100.
        Assert.Equal("200", Get<Text>("Wallet").text);
    }

    [Fact]
    public void BrowseCharacters_OneCardAtATimeArrowsHideAtEnds()
    {
        Open("MenuScene");
        Do("click Play");
        // Cards are objects named 1, 2 and 3. On the first card only Right shows, and on the last
        // only Left, so the arrows cannot step past either end.
        Assert.True(Active("1") && !Active("2") && !Active("Left") && Active("Right"));
        Do("click Right");
        Assert.True(Active("2") && !Active("1") && Active("Left"));
        Do("click Right");
        Assert.True(Active("3") && !Active("2") && !Active("Right"));
        Do("click Left");
        Assert.True(Active("2"));
    }

    [Fact]
    public void UnlockCharacter_BuyUnlocksAndSurvivesRestart()
    {
        // The temp file stands in for saved storage. Open runs first because it clears prefs;
        // UseFile then points prefs at the file.
        string file = Path.GetTempFileName();
        Open("MenuScene");
        PlayerPrefs.UseFile(file);
        Do("click Play", "click Right");
        Assert.True(Active("Buy") && !Active("Select"));
        // With fresh prefs the wallet holds the default 100 coins, and the buy is expected to
        // succeed from that.
        Do("click Buy", "wait 0.1");
        Assert.True(Active("Select") && !Active("Buy"));

        // Clearing the static unlock flag and reloading the file acts as a restart. Select can
        // then only come back if the purchase was read from the file.
        CharacterSelection.isUnLockCharacter2 = false;
        PlayerPrefs.UseFile(file);
        Do("scene MenuScene", "click Play", "click Right");
        Assert.True(Active("Select") && !Active("Buy"));
        // Sets the prefs file back to null, as Game.Open does, so later tests do not write to this
        // temp file.
        PlayerPrefs.UseFile(null);
    }

    [Fact]
    public void SelectCharacter_IsThePlayerPlacedInTheLevel()
    {
        Open("MenuScene");
        // Buys and selects the third card. The select click leads straight to mission selection.
        Do("click Play", "click Right", "click Right", "click Buy", "wait 0.1", "click Select");
        Assert.True(Active("MissionSelectionScreen") && !Active("PlayerSelectionScreen"));
        // The 2.1 s wait covers the roughly two-second loading hold (see the Levels test), so the
        // level with the chosen player exists.
        Do("click Mission1", "click Level1", "wait 2.1");
        Assert.True(Active("Player3") && !Active("Player1"));
    }

    [Fact]
    public void Missions_UnlockUpToSavedAndOpenTheirLevelGroup()
    {
        Open("MenuScene");
        // A saved mission of 2 unlocks Mission1 and Mission2 only.
        PlayerPrefs.SetInt("currentMission", 2);
        Do("click Play", "click Select");
        Assert.True(Get<Button>("Mission2").interactable);
        Assert.False(Get<Button>("Mission3").interactable);
        Do("click Mission2");
        // Each mission opens its own group of level buttons and records the choice in
        // Constant.selectedMission.
        Assert.True(Active("Levels2") && !Active("Levels1"));
        Assert.Equal(2, Constant.selectedMission);
    }

    [Fact]
    public void Levels_UnlockUpToSavedAndOpenGameplayAfterLoading()
    {
        Open("MenuScene");
        // Same rule as missions: a saved level of 3 makes Level3 clickable and Level4 not.
        PlayerPrefs.SetInt("currentLevel", 3);
        Do("click Play", "click Select", "click Mission1");
        Assert.True(Get<Button>("Level3").interactable);
        Assert.False(Get<Button>("Level4").interactable);
        Do("click Level3");
        Assert.True(Active("LoadingPanel"));
        // From the menu, loading holds about two seconds: the scene is still MenuScene at 1.9 s
        // and Gameplay by 2.1 s.
        Do("wait 1.9");
        Assert.Equal("MenuScene", Scene);
        Do("wait 0.2");
        Assert.Equal("Gameplay", Scene);
        Assert.Equal(3, Constant.selectedLevel);

        // The separate LoadingScene waits about three seconds instead: unchanged at 2.9 s,
        // Gameplay by 3.1 s.
        Open("LoadingScene");
        Do("wait 2.9");
        Assert.Equal("LoadingScene", Scene);
        Do("wait 0.2");
        Assert.Equal("Gameplay", Scene);
    }

    [Fact]
    public void LevelSpawn_PlacesPlayerEnemiesAndLevelData()
    {
        // Set before Open so the level's spawn code reads level 2 and the first character, as
        // Fight also does.
        Constant.selectedLevel = 2;
        Constant.selectedCharacter = 0;
        Open("Gameplay");
        Do("wait 0.1");
        gamemanager gm = gamemanager.instance;
        // The level-2 data gives: player at z 0, two Enemy clones and one Gangster clone, a 0/3
        // kill counter, 100 s of time, a 100-coin reward and the finish at z 14.
        Assert.Equal(0, GameObject.FindGameObjectWithTag("Player").transform.position.z, 3);
        Assert.Equal(new[] { "Enemy(Clone)", "Enemy(Clone)", "Gangster(Clone)" }, Enemies().Select(e => e.name));
        Assert.Equal("0/3", gm.No_of_enemies.text);
        Assert.Equal(100, gm.totalTime);
        Assert.Equal(100, gm.levelReward);
        Assert.Equal(14, GameObject.Find("Finish").transform.position.z, 3);
        Assert.StartsWith("Level 2", Object.FindObjectOfType<instructions>().mainString[0]);
        Assert.True(Active("Environment(Clone)"));
    }

    [Fact]
    public void Guide_ShownOnFirstPlayOnlyAndClosedAfterSixSeconds()
    {
        Open("Gameplay");
        // On the first play with fresh prefs, the guide is present at 5.9 s and gone at 6.1 s.
        Do("wait 5.9");
        Assert.True(Active("Guide"));
        Do("wait 0.2");
        Assert.False(Active("Guide"));
        // Reloading the scene with the same prefs does not show the guide again.
        Do("scene Gameplay");
        Assert.False(Active("Guide"));
    }

    [Fact]
    public void Instructions_TypedThenGameScreenAndEnemiesStart()
    {
        Open("Gameplay");
        // One second in, the text should be a short, non-empty prefix of the level-1 line, showing
        // it is typed out over time. The enemies' AI stays off meanwhile.
        Do("wait 1");
        string typed = Get<Text>("InstructionText").text;
        Assert.True(typed.Length > 0 && typed.Length < 20 && "Level 1: a gang blocks the street.".StartsWith(typed));
        Assert.False(Active("GameScreen"));
        Assert.All(Object.FindObjectsOfType<EnemyAI>(), ai => Assert.False(ai.enabled));
        // After 15 s in all, the instructions give way to the game screen and controls, and every
        // EnemyAI is on. Fight waits these same 15 s.
        Do("wait 14");
        Assert.True(Active("GameScreen") && Active("Controls") && !Active("InstructionScreen"));
        Assert.All(Object.FindObjectsOfType<EnemyAI>(), ai => Assert.True(ai.enabled));
    }

    [Fact]
    public void Enemies_ChaseAndHitOneToFourAtMostOnceASecond()
    {
        Fight();
        GameObject[] enemies = Enemies();
        // Destroying two of the three enemies leaves one attacker, so every drop in Blood comes
        // from it.
        Object.Destroy(enemies[1]);
        Object.Destroy(enemies[2]);
        var hits = new System.Collections.Generic.List<(int frame, float damage)>();
        // 200 steps of about 1/30 s make some 6.7 s. Each hit is kept as its frame and the amount
        // Blood fell in that step.
        for (int frame = 0; frame < 200; frame++)
        {
            float before = HealthController.Blood;
            Do("wait 0.0333");
            if (HealthController.Blood < before) hits.Add((frame, before - HealthController.Blood));
        }
        Assert.True(Vector3.Distance(enemies[0].transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) < 1.5f);
        Assert.True(hits.Count >= 2);
        Assert.All(hits, h => Assert.InRange(h.damage, 1, 4));
        // 30 frames of 0.0333 s is about one second, the least gap allowed between two hits.
        for (int i = 1; i < hits.Count; i++) Assert.True(hits[i].frame - hits[i - 1].frame >= 30);
    }

    [Fact]
    public void Health_BarFollowsAddBloodPanelRefillsAndPlusOpensIt()
    {
        Open("Gameplay");
        Do("wait 0.1");
        gamemanager gm = gamemanager.instance;
        // Blood is the player's health, held static on HealthController, on a 0 to 100 scale. So
        // 50 should give a half-full bar.
        HealthController.Blood = 50;
        Do("wait 0.1");
        Assert.Equal(0.5f, gm.PlayerHealthBar.fillAmount, 3);
        // At 15, the add-blood prompt pauses the game by setting timeScale to 0. AddBlood then
        // refills to 100 and resumes.
        HealthController.Blood = 15;
        Do("wait 0.1");
        Assert.True(Active("AddBloodPanel"));
        Assert.Equal(0, Time.timeScale);
        Do("click AddBlood", "wait 0.1");
        Assert.Equal(100, HealthController.Blood);
        Assert.Equal(1, gm.PlayerHealthBar.fillAmount);
        Assert.True(!Active("AddBloodPanel") && Time.timeScale == 1);

        // Waits out the instructions before clicking HealthPlus, which opens the same panel by
        // hand. NoBlood then closes it and resumes.
        Do("wait 15", "click HealthPlus");
        Assert.True(Active("AddBloodPanel") && Time.timeScale == 0);
        Do("click NoBlood");
        Assert.True(!Active("AddBloodPanel") && Time.timeScale == 1);
    }

    [Fact]
    public void PlayerAttacks_PunchKickInputAndSpecialHitForTen()
    {
        Fight();
        // An extra 3 s before attacking, after which all three enemies are expected to be hit.
        Do("wait 3");
        // Each hit takes 10 from every enemy's 100. A punch leaves 90; a Kick click plus a pressed
        // Punch input leave 70.
        Do("click Punch");
        Assert.Equal(new float[] { 90, 90, 90 }, EnemyHealth());
        Do("click Kick", "press Punch", "wait 0.1");
        Assert.Equal(new float[] { 70, 70, 70 }, EnemyHealth());
        // The first Special only shows Cover, and the second hits for 10. After 3 s Cover is gone,
        // and a Special then still hits for 10.
        Do("click Special", "wait 0.1");
        Assert.True(Active("Cover"));
        Do("click Special", "wait 0.1");
        Assert.Equal(new float[] { 60, 60, 60 }, EnemyHealth());
        Do("wait 3");
        Assert.False(Active("Cover"));
        Do("click Special", "wait 0.1");
        Assert.Equal(new float[] { 50, 50, 50 }, EnemyHealth());
    }

    [Fact]
    public void KillAndComplete_PaysCoinsCountsAndUnlocksNextLevel()
    {
        gamemanager gm = Fight();
        Do("wait 3");
        // Ten punches are more than enough to empty three enemies of 100 blood each. The coins
        // rise from the default 100 to 140.
        for (int i = 0; i < 10; i++) Do("click Punch");
        Assert.Empty(Enemies());
        Assert.Equal(140, GameData.GetRewardCoin());
        // Kills are counted about three seconds after death (see the HealthDeduct rule test),
        // hence the 3.1 s wait. Completing level 1 saves level 2 as unlocked.
        Do("wait 3.1");
        Assert.Equal("3/3", gm.No_of_enemies.text);
        Assert.True(Active("CompleteScreen"));
        Assert.Equal(2, GameData.GetCurrentLevel());

        // An escape level is not completed by kills.
        var escape = (LevelDetails)Resources.Load("LevelDetails/lvl2", typeof(LevelDetails));
        escape.isEscapelevel = true;
        try
        {
            Fight(2);
            Do("wait 3");
            for (int i = 0; i < 10; i++) Do("click Punch");
            Assert.Empty(Enemies());
            Do("wait 3.1");
            Assert.False(Active("CompleteScreen"));
        }
        finally { escape.isEscapelevel = false; }
    }

    [Fact]
    public void Cars_LiftThrowBurnKillEnemiesAndWreckTraffic()
    {
        Fight();
        Do("wait 3");
        Assert.True(Active("Lift"));
        GameObject car = GameObject.FindGameObjectWithTag("LiftCar");
        // The car goes under LiftCarParent when lifted and loses its parent 0.4 s after the throw.
        Do("click Lift", "wait 1");
        Assert.Equal("LiftCarParent", car.transform.parent.name);
        Do("click Throw", "wait 0.4");
        Assert.Null(car.transform.parent);
        // No fire 0.4 s after the throw. By 1.9 s it burns, every enemy is dead, and the traffic
        // car is replaced by a Wreck clone.
        Assert.False(Active("Fire"));
        Do("wait 1.5");
        Assert.True(Active("Fire"));
        Assert.Empty(Enemies());
        Assert.False(Active("TrafficCar"));
        Assert.True(Active("Wreck(Clone)"));
    }

    [Fact]
    public void Timer_CountsDownAddTimePanelAddsFiftyCappedAndNoResumes()
    {
        gamemanager gm = Fight();
        // After the 15 s wait in a 100 s level, about 85 s remain, so the bar reads near 0.85.
        Assert.InRange(gm.timeBar.fillAmount, 0.84f, 0.86f);
        // 20.05 less a 0.1 s wait drops just under 20, where the add-time prompt shows and pauses
        // the game.
        gm.remTime = 20.05f;
        Do("wait 0.1");
        Assert.True(Active("AddTimePanel") && Time.timeScale == 0);
        Do("click AddTime", "wait 0.1");
        // AddTime adds 50: about 19.95 + 50 gives near 70. A second AddTime from about 70 stops at
        // the cap of 100.
        Assert.InRange(gm.remTime, 69.8f, 70);
        Assert.True(!Active("AddTimePanel") && Time.timeScale == 1);
        Do("click TimePlus", "click AddTime", "wait 0.1");
        Assert.Equal(100, gm.remTime, 0);
        Do("click TimePlus", "click NoTime");
        Assert.True(!Active("AddTimePanel") && Time.timeScale == 1);

        // Under 10 s the clock ticks on instead of restarting each frame.
        gm.remTime = 9;
        Do("wait 1");
        // A play position past 0.5 s after a one-second wait shows the tick sound kept playing and
        // was not restarted.
        Assert.True(gm.clockTickingSound.time > 0.5f);
    }

    [Fact]
    public void DeathAndRelive_FailedAfterThreeSecondsReliveOnce()
    {
        gamemanager gm = Fight();
        // Running out of time and declining more kills the player and turns off every EnemyAI.
        gm.remTime = 0.01f;
        Do("wait 0.1", "click NoTime");
        Assert.True(GameObject.FindGameObjectWithTag("Player").GetComponent<HealthController>().isDead);
        Assert.All(Object.FindObjectsOfType<EnemyAI>(), ai => Assert.False(ai.enabled));
        // The failed screen comes three seconds after death: absent at 2.9 s, shown by 3.1 s.
        Do("wait 2.8");
        Assert.False(Active("FailedScreen"));
        Do("wait 0.2");
        Assert.True(Active("FailedScreen") && Active("Relive"));
        // Relive restores health and the full 100 s. After a second death the failed screen shows
        // without Relive, so it works once.
        Do("click Relive", "wait 0.1");
        Assert.True(HealthController.Blood > 90 && gm.remTime > 99);
        Assert.True(!Active("FailedScreen") && Active("GameScreen"));
        gm.remTime = 0.01f;
        Do("wait 3.2");
        Assert.True(Active("FailedScreen") && !Active("Relive"));
    }

    [Fact]
    public void PauseResumeRestartMenuNext_DoWhatTheySayNextStopsAtTwenty()
    {
        // Starts at level 19 so Next can be checked at the end: 19 goes to 20, and 20 stays 20.
        gamemanager gm = Fight(19);
        Do("click Pause");
        // Pause drops timeScale to about zero, checked as under 0.001 rather than equal, and logs
        // a full-screen ad.
        Assert.True(Active("PauseScreen") && Time.timeScale < 0.001f);
        Assert.Contains("[ad] full-screen video YOUR_FULLSCREEN_PAUSE_AD_ID", Log);
        Do("click Resume");
        Assert.True(!Active("PauseScreen") && Active("GameScreen") && Time.timeScale == 1);
        // LevelComplete is called directly instead of winning the fight. gamemanager.instance is
        // read again after each Next or Restart, since these reopen the level.
        gm.LevelComplete();
        Do("click Next", "wait 0.1");
        Assert.Equal(20, Constant.selectedLevel);
        Assert.True(Active("InstructionScreen") && Time.timeScale == 1);
        gamemanager.instance.LevelComplete();
        Do("click Next", "wait 0.1");
        Assert.Equal(20, Constant.selectedLevel);
        gamemanager.instance.LevelComplete();
        Do("click Restart", "wait 0.1");
        Assert.True(Active("InstructionScreen") && !Active("CompleteScreen") && Time.timeScale == 1);
        gamemanager.instance.LevelComplete();
        Do("click Menu", "wait 0.1");
        Assert.Equal("MenuScene", Scene);
    }

    [Fact]
    public void ScenePieces_RotateLookZoomRaycastKeepOneAndDropMarker()
    {
        Open("Gameplay");
        Do("wait 1");
        Transform coin = GameObject.Find("Coin").transform;
        // A quaternion y in 0.65 to 0.76 means a turn of about 81 to 99 degrees about the up axis
        // in the first second.
        Assert.InRange(coin.rotation.y, 0.65f, 0.76f);
        // After a 30-degree tilt and another second, the tilt is still 30, so the spin keeps the
        // tilt instead of resetting it.
        coin.rotation = Quaternion.Euler(30, 0, 0);
        Do("wait 1");
        Assert.Equal(30, Vector3.Angle(coin.rotation * Vector3.up, Vector3.up), 1);
        Transform camera = GameObject.Find("Camera").transform;
        Vector3 toTarget = camera.GetComponent<LookAtCamera>().Player.transform.position - camera.position;
        // A cosine over 0.99 means the camera points within about 8 degrees of the player. Its
        // 60-degree field of view narrows by 3.5 s.
        Assert.True(Vector3.Dot(camera.forward, toTarget.normalized) > 0.99f);
        Assert.Equal(60, camera.GetComponent<Camera>().fieldOfView);
        Do("wait 2.5");
        Assert.True(camera.GetComponent<Camera>().fieldOfView < 60);
        // This log line is expected from the scene's raycast check.
        Assert.Contains("There is something in front of the object!", Log);

        GameObject enemy = Enemies()[0];
        // 100 damage kills the enemy, and its minimap marker component is gone a frame later.
        enemy.GetComponent<HealthController>().HealthDeduct(100);
        Do("wait 0.1");
        Assert.Null(enemy.GetComponent<bl_MiniMapItem>());

        Do("scene MenuScene", "scene MenuScene");
        // After MenuScene is loaded twice, only one Dontdestroy object is left.
        Assert.Single(Object.FindObjectsOfType<Dontdestroy>());
    }

    [Fact]
    public void Progress_KeptAcrossRunsWithCapsAndDefaults()
    {
        string file = Path.GetTempFileName();
        Open("MenuScene");
        PlayerPrefs.UseFile(file);
        // With no saved data: level 1, mission 1 and 100 coins.
        Assert.Equal(new[] { 1, 1, 100 }, new[] { GameData.GetCurrentLevel(), GameData.GetCurrentMission(), GameData.GetRewardCoin() });
        GameData.SetCurrentLevel(7);
        GameData.SetCurrentMission(2);
        GameData.SetRewardCoin(300);
        // Values past the caps (level 21, mission 5) are not kept. After Exit, Yes and reloading
        // the file, the earlier 7 and 2 come back.
        GameData.SetCurrentLevel(21);
        GameData.SetCurrentMission(5);
        Do("click Exit", "click Yes");

        PlayerPrefs.UseFile(file);
        Assert.Equal(new[] { 7, 2, 300 }, new[] { GameData.GetCurrentLevel(), GameData.GetCurrentMission(), GameData.GetRewardCoin() });
        PlayerPrefs.UseFile(null);
    }
}
