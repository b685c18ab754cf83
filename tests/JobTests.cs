using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Fresh;

public class JobTests
{
    /// <summary>
    /// Start is the script line that begins a new game from the main menu; Skill is the path prefix
    /// shared by the in-battle skill buttons.
    /// </summary>
    const string Start = "click MainMenuView/MainMenuPanel/Start_BTN", Skill = "GamePanelView/Skill/";

    [Fact]
    public void StartOpensTheMainMenu()
    {
        // Builds the world inside Out so that the music started while the main menu comes up can
        // be checked in the captured text.
        string printed = Out(() => Fresh.World());
        Assert.Contains("Sound: Menu-Music", printed);
        foreach (string name in new[] { "UIManager", "InputManager", "PlayerManager", "PlayerDataManager", "CameraManager", "AudioManager", "TimerManager", "GameManager" })
            Assert.NotNull(Manager<object>(name));
        Assert.Equal(GameState.MainMenu, Game.gameState);
        Assert.IsType<MainMenuView>(Top);
        // The main menu keeps the game frozen, and battle later runs at timeScale 1, as the end of
        // the intro test shows.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new Vector3(500, 100, -100), Camera.main.transform.position);
        Assert.False(Game.miniMapCircle.activeSelf);
        Assert.Equal(1, Data.playerData.leve);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void NewGameInitsThePanelAndStats()
    {
        Fresh.World();
        string printed = Out(Start);
        Assert.Equal(GameState.GameInit, Game.gameState);
        Assert.True(Go("InitEnemyPosition/InitEnemy").activeSelf);
        Assert.Contains("Sound: Day-Map-Music_1", printed);
        Assert.IsType<GamaPanelView>(Top);
        // Right after Start, HP still reads 0; the sliders are only filled after a few frames,
        // which is why the next line waits 0.07 s before checking them.
        Assert.Equal(0, Data.HP);
        Do("wait 0.07");
        // Expected start values: HP and stamina full at 1, VP and thirst at 0.8.
        Assert.Equal(new[] { 1f, 1f, 0.8f, 0.8f }, new[] { Panel.HP_Slider, Panel.Stamina_Slider, Panel.VP_Slider, Panel.Thirsty_Slider }.Select(s => s.value));
        Assert.Equal("1", Panel.LeveText.text);
        Assert.Equal("1000/0", Panel.EmpiricalText.text);
        Assert.True(Panel.RayCastBg.activeSelf);
        Assert.False(Manager<InputManager>("InputManager").inputEnable);
        Assert.Equal(CameraState.GameStart, Cam.mCameraState);
        Assert.True(Game.miniMapCircle.activeSelf);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void IntroEndsInBattleAndEnemiesSpawn()
    {
        Fresh.World();
        // Three seconds into the intro the game is still initialising; the 1.5 s wait below
        // crosses the end of the camera intro, which is where Fresh.Battle's 4.5 s comes from.
        Do(Start, "wait 3");
        Assert.Equal(GameState.GameInit, Game.gameState);
        string printed = Out("wait 1.5");
        Assert.Equal(GameState.Battle, Game.gameState);
        Assert.Contains("Sound: Player - Start3", printed);
        Transform enemies = Go("EnemyPoint").transform;
        Assert.Equal(15, enemies.childCount);
        Assert.All(enemies.Cast<Transform>(), t => Assert.NotNull(t.GetComponent<EnemyManager>()));
        Assert.True(Manager<InputManager>("InputManager").inputEnable);
        Assert.False(Panel.RayCastBg.activeSelf);
        Assert.Equal(CameraState.LookTarget, Cam.mCameraState);
        float vp = Data.VP;
        Do("wait 1");
        // VP drains by exactly 1 per second of battle.
        Assert.Equal(vp - 1, Data.VP);
        Assert.Equal(Cam.cameraTrans.position, Camera.main.transform.position);
        // Pushes the stats high so the player survives the 40 s of waiting that follow.
        Data.HP = Data.VP = Data.Thirsty = 10000;
        Do("wait 20");
        // Twenty seconds later one more enemy has been spawned: 15 becomes 16.
        Assert.Equal(16, enemies.childCount);
        // With the maximum set to the current count of 16, a further 20 s must spawn nothing.
        Game.enemyMaxCount = 16;
        Do("wait 20");
        Assert.Equal(16, enemies.childCount);
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void JoystickTurnsAndMovesThePlayer()
    {
        Battle();
        Transform player = Player.playerObj.transform, model = Player.characterModel.transform;
        Do("stick 1 0", "wait 1");
        // Pushing the stick right turns the model to a yaw of about 80 degrees, but the player
        // does not move during the turn.
        Assert.InRange(model.eulerAngles.y, 75, 85);
        Assert.Equal(new Vector3(0, 10, 0), player.position);
        Vector3 from = player.position, forward = model.forward;
        Do("stick 0 1", "wait 1");
        // Pushing forward for one second moves about 8 units along the facing, within half a unit.
        Assert.True(Vector3.Distance(from + forward * 8, player.position) < 0.5f);
        Do("stick off");
        Vector3 stopped = player.position;
        Do("wait 1");
        // Once the stick is released, the player stays where it stopped.
        Assert.Equal(stopped, player.position);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void DragOrbitsTheCameraThenItReturns()
    {
        Battle();
        Do("wait 1");
        Vector3 behind = Camera.main.transform.position;
        float rot = Cam.rot;
        // Touch start switches the camera to looking at the environment; dragging changes the
        // orbit angle, and touch up returns it to following the target.
        Do("touch start");
        Assert.Equal(CameraState.LookEnv, Cam.mCameraState);
        Do("touch down 100", "wait 0.5");
        Assert.NotEqual(rot, Cam.rot);
        Assert.True(Vector3.Distance(behind, Camera.main.transform.position) > 1);
        Do("touch up");
        Assert.Equal(CameraState.LookTarget, Cam.mCameraState);
        Do("wait 3");
        // Three seconds after release the main camera is back at the camera manager's target
        // position.
        Assert.Equal(Cam.cameraTrans.position, Camera.main.transform.position);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void JumpPlaysAndReturnsToIdle()
    {
        Battle();
        Assert.Contains("Sound: Player-Jump", Out("click " + Skill + "Jump_BTN"));
        Assert.Equal("PlayerJumpState", PlayerState);
        Assert.Equal("Jump", Player.mAnimator.playing.name);
        // One second is enough for the jump to finish and the state machine to return to idle.
        Do("wait 1");
        Assert.Equal("PlayerIdleState", PlayerState);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void AttacksKillEnemiesAndLevelUp()
    {
        Battle();
        Transform init = Go("InitEnemyPosition/InitEnemy").transform;
        // Child 0 and child 1 of the initial enemy group are the two enemies under test here.
        EnemyManager gentle = init.GetChild(0).GetComponent<EnemyManager>(), invasive = init.GetChild(1).GetComponent<EnemyManager>();
        Assert.Contains("Sound: Player-Attack", Out("click " + Skill + "Attack_BTN"));
        Assert.Equal("Attack", Player.mAnimator.playing.name);
        // A single attack hits both enemies, taking each from full to 80, which is 0.8 on the
        // enemy's slider.
        Assert.Equal(80, gentle.hp);
        Assert.Equal(80, invasive.hp);
        Assert.Equal(0.8f, gentle.hpSlider.value, 3);
        // A second click straight away does no damage; the next one has to wait 0.6 s.
        Do("click " + Skill + "Attack_BTN");
        Assert.Equal(80, gentle.hp);
        Do("wait 0.6", "click " + Skill + "Attack_BTN");
        // The attack after the pause plays the second animation, AttackPaw.
        Assert.Equal("AttackPaw", Player.mAnimator.playing.name);
        for (int i = 0; i < 3; i++) Do("wait 0.6", "click " + Skill + "Attack_BTN");
        // Counting the hits so far, a 0.6 s rhythm of clicks brings the gentle enemy down; a dead
        // enemy's collider becomes a trigger.
        Assert.Equal("EnemyDeathState", EnemyState(gentle));
        Assert.True(gentle.GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(100, Data.HP);
        // Killing the gentle enemy gives 700 experience and 210 adventure points, shown against
        // the level 1 goal of 1000.
        Assert.Equal(700, Data.playerData.empirical);
        Assert.Equal(210, Data.playerData.adventurePoints);
        Assert.Equal("1000/700", Panel.EmpiricalText.text);
        string printed = "";
        // Keeps attacking the invasive enemy, at most 12 more times, until its hp reaches 0, and
        // collects everything printed along the way.
        for (int i = 0; i < 12 && invasive.hp > 0; i++) printed += Out("wait 0.6", "click " + Skill + "Attack_BTN");
        Assert.Contains("Sound: Level-Up", printed);
        Assert.Equal(2, Data.playerData.leve);
        Assert.Equal("2", Panel.LeveText.text);
        // Second kill: 700 + 700 = 1400 experience against a goal of 2000 at level 2, so the
        // slider reads 1400 / 2000 = 0.7.
        Assert.Equal("2000/1400", Panel.EmpiricalText.text);
        Assert.Equal(0.7f, Panel.Empirical_Slider.value, 3);
        // A level-up also opens the upgrade panel on the ad canvas, and its close button hides it
        // again.
        Assert.True(Ad.UpgradePanel.activeSelf);
        Do("click UIAdPanel/UpgradePanel/Close_BTN");
        Assert.False(Ad.UpgradePanel.activeSelf);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void EnemiesIdleChaseAttackAndFall()
    {
        Fresh.World();
        Do(Start, "wait 0.5");
        Transform init = Go("InitEnemyPosition/InitEnemy").transform;
        // Child 1 starts near the player and chases at once; child 2 is far away and stays idle.
        EnemyManager near = init.GetChild(1).GetComponent<EnemyManager>(), far = init.GetChild(2).GetComponent<EnemyManager>();
        Assert.Equal("EnemyChaseState", EnemyState(near));
        Assert.Equal("EnemyIdleState", EnemyState(far));
        Assert.True(near.transform.position.z < 20);
        Do("wait 2.5");
        // After about 3 s the chaser is attacking, but HP has not dropped yet.
        Assert.Equal("EnemyAttackState", EnemyState(near));
        Assert.Equal(100, Data.HP);
        Do("wait 2");
        // Two more seconds of attacks cost 10 HP, from 100 down to 90.
        Assert.Equal(90, Data.HP);
        // Dropping an enemy far below the map removes it within 4 s; the == null check relies on
        // Unity treating a destroyed object as equal to null.
        far.transform.position = new Vector3(40, -200, 40);
        Do("wait 4");
        Assert.True(far == null);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void DrainAndDeathEndTheGame()
    {
        Battle();
        float vp = Data.VP, thirsty = Data.Thirsty;
        Do("wait 1");
        Assert.Equal(vp - 1, Data.VP);
        // Thirst drains by 1.4 per second, compared with 1 for VP.
        Assert.Equal(thirsty - 1.4f, Data.Thirsty, 3);
        // With thirst at 1, the next second of drain takes it to zero, which kills the player and
        // shows the game over view.
        Data.Thirsty = 1;
        string printed = Out("wait 1");
        Assert.Equal("PlayerDiethState", PlayerState);
        Assert.Contains("Sound: Player-Death", printed);
        Assert.Contains("Sound: Player - Game - Over", printed);
        Assert.IsType<GameOverView>(Top);
        Assert.Equal(GameState.GameOver, Game.gameState);

        // Starts again from a fresh battle to check the second way to lose: falling below the map
        // ends the game within 8 s.
        Battle();
        Player.playerObj.transform.position = new Vector3(0, -200, 0);
        Do("wait 8");
        Assert.Equal(GameState.GameOver, Game.gameState);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void HoldingEatEatsTheTouchedEnemy()
    {
        Battle();
        // At the start of battle the player already touches an enemy that can be eaten; this
        // collider is that food.
        Collider food = Player._currentCollider;
        Assert.True(Panel.Eat_Slider.gameObject.activeSelf && Panel.Pickup_BTN.gameObject.activeSelf);
        Assert.Contains("Sound: Eat-Sound", Out("press " + Skill + "Eat_Slider/Eat_BTN", "wait 0.3"));
        Assert.Equal("PlayerEatingState", PlayerState);
        Assert.True(Panel.Eat_Slider.value > 0.2f);
        Do("release " + Skill + "Eat_Slider/Eat_BTN");
        // Releasing the eat button early resets the progress slider to 0, and the food survives.
        Assert.Equal(0, Panel.Eat_Slider.value);
        Assert.Equal("PlayerIdleState", PlayerState);
        Assert.True(food != null);
        // Waits for the eat slider to hide and then show again, meaning the touched food has
        // changed; the new collider is read afresh.
        Until(() => !Panel.Eat_Slider.gameObject.activeSelf);
        Until(() => Panel.Eat_Slider.gameObject.activeSelf);
        food = Player._currentCollider;
        string printed = Out("press " + Skill + "Eat_Slider/Eat_BTN", "wait 0.8");
        // After 0.8 s of holding, the food still exists; 0.3 s more finishes it, it is destroyed,
        // and thirst is restored to 100.
        Assert.True(food != null);
        printed += Out("wait 0.3");
        Assert.Contains("Sound: Food-Eaten-Completely", printed);
        Assert.True(food == null);
        Assert.Equal(100, Data.Thirsty);
        Assert.Equal("PlayerIdleState", PlayerState);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void PickupCarriesAndDiscardDrops()
    {
        Battle();
        // Remembers the food's original parent so the test can check that discarding puts it back
        // there.
        Transform food = Player._currentCollider.transform, parent = food.parent;
        Do("click " + Skill + "Pickup_BTN");
        // Picking up attaches the food to the PickupPoint child of the character model and shows
        // the discard button.
        Assert.Same(Player.characterModel.transform.Find("PickupPoint"), food.parent);
        Assert.True(Panel.Discard_BTN.gameObject.activeSelf);
        Do("wait 2", "click " + Skill + "Discard_BTN");
        Assert.Same(parent, food.parent);
        Assert.False(Panel.Discard_BTN.gameObject.activeSelf);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void HoldingDrinkAtWaterRaisesVP()
    {
        Battle();
        // Walks backwards until the drink button appears, which means the player has reached
        // water.
        Do("stick 0 -1");
        Until(() => Panel.Drinking_BTN.activeSelf);
        Do("stick off");
        float vp = Data.VP;
        Do("press " + Skill + "Drinking_BTN");
        Assert.Equal("PlayerEatingState", PlayerState);
        Do("wait 0.5");
        // Holding drink for half a second raises VP by 4 to 5.5, while the player sits in the
        // eating state.
        Assert.InRange(Data.VP - vp, 4, 5.5f);
        Do("release " + Skill + "Drinking_BTN");
        vp = Data.VP;
        Do("wait 0.5");
        // After release, VP no longer rises; drain alone can only lower it.
        Assert.True(Data.VP <= vp);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void TeleportMovesThePlayerThenCoolsDown()
    {
        Battle();
        // High HP keeps the player alive through the 12.5 s of cooldown waits below.
        Data.HP = 10000;
        Image fill = Panel.Through_BTN.GetComponent<Image>();
        Assert.Contains("Sound: Portal-Sound", Out("click " + Skill + "Through_BTN"));
        Vector3 at = Player.playerObj.transform.position;
        // A teleport lands on one of the game's init points, the camera snaps to its target, and
        // the button fill drops to near 0 as the cooldown starts.
        Assert.Contains(at, Game.initPoints);
        Assert.Equal(Cam.cameraTrans.position, Camera.main.transform.position);
        Assert.True(fill.fillAmount < 0.01f);
        Do("wait 6");
        // Six seconds in, the fill is about half and a click neither plays the sound nor moves the
        // player; at 12.5 s the fill is full and teleport works again.
        Assert.DoesNotContain("Portal-Sound", Out("click " + Skill + "Through_BTN"));
        Assert.Equal(at, Player.playerObj.transform.position);
        Assert.InRange(fill.fillAmount, 0.4f, 0.6f);
        Do("wait 6.5");
        Assert.Equal(1, fill.fillAmount);
        Assert.Contains("Sound: Portal-Sound", Out("click " + Skill + "Through_BTN"));
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void PauseResumesOrReturnsToTheMenu()
    {
        Battle();
        Assert.Contains("Activity: ADShowNative", Out("click GamePanelView/Exit_BTN"));
        Assert.Equal(0, Time.timeScale);
        Assert.IsType<PausePanelView>(Top);
        Do("click PausePanelView/Continue_BTN");
        Assert.Equal(1, Time.timeScale);
        Assert.IsType<GamaPanelView>(Top);
        // Return from the pause panel goes back to the main menu, which freezes time again.
        Do("click GamePanelView/Exit_BTN", "click PausePanelView/Return_BTN");
        Assert.Equal(GameState.MainMenu, Game.gameState);
        Assert.IsType<MainMenuView>(Top);
        Assert.Equal(0, Time.timeScale);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void GameOverRestartsOrReturns()
    {
        Battle();
        // Taking 100 stamina kills the player at once and pushes the game over view.
        Data.SubStamina(100);
        Assert.IsType<GameOverView>(Top);
        // Restart puts the player on an init point in the intro state; the usual 4.5 s brings
        // battle back.
        Do("wait 0.5", "click GameOverView/ReStart_BTN");
        Assert.Equal(GameState.GameInit, Game.gameState);
        Assert.Contains(Player.playerObj.transform.position, Game.initPoints);
        Do("wait 4.5");
        Assert.Equal(GameState.Battle, Game.gameState);
        Data.SubStamina(100);
        // A second death sets the ad panel's death flag; returning to the menu clears it and
        // re-enables the low HP hint.
        Assert.True(Ad.deathflag);
        Do("wait 0.1", "click GameOverView/Return_BTN");
        Assert.Equal(GameState.MainMenu, Game.gameState);
        Assert.IsType<MainMenuView>(Top);
        Assert.False(Ad.deathflag);
        Assert.True(Ad.hpLowEnable);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void LowStatAdsRewardOrClose()
    {
        Battle();
        // VP starts at 30.5, and one second of drain brings it to 29.5, after which the thirst
        // hint panel is up and time is frozen.
        Data.VP = 30.5f;
        Do("wait 1");
        Assert.True(Ad.HintPanel.activeSelf);
        Assert.Equal("太渴了，观看视频喝水！", Ad.Hint_Text.text);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Activity: ADShowAward 1", Out("click UIAdPanel/HintPanel/Watch_BTN"));
        Assert.False(Ad.HintPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(100, Data.VP);
        // Thirst 35.5 less 1.4 per second gives 34.1, which brings up the hunger hint; closing it
        // with X grants nothing, so thirst stays below 35.
        Data.Thirsty = 35.5f;
        Do("wait 1");
        Assert.Equal("太饿了，观看视频吃东西！", Ad.Hint_Text.text);
        Assert.Equal(0, Time.timeScale);
        Do("click UIAdPanel/HintPanel/X_BTN");
        Assert.False(Ad.HintPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Data.Thirsty < 35);
        // HP at 60 eventually brings up the danger hint, and watching restores HP to 100 without
        // touching thirst.
        Data.HP = 60;
        Until(() => Ad.HintPanel.activeSelf);
        Assert.Equal("危险，观看视频增加生命值！", Ad.Hint_Text.text);
        Do("click UIAdPanel/HintPanel/Watch_BTN");
        Assert.Equal(100, Data.HP);
        Assert.True(Data.Thirsty < 35);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void UpgradesSpendPointsOrHint()
    {
        Fresh.World();
        // The first strength level costs 200, so 300 points buy one and leave 100.
        Data.playerData.adventurePoints = 300;
        Do("click MainMenuView/MainMenuPanel/Upgrades_BTN");
        Assert.True(Go("MainMenuView/UpgradesPanel").activeSelf);
        Assert.Equal("300", Get<Text>("MainMenuView/UpgradesPanel/AdventurePointsText").text);
        Assert.Equal("200", Get<Text>("MainMenuView/UpgradesPanel/StrengthText").text);
        Do("click MainMenuView/UpgradesPanel/Strength_BTN");
        Assert.Equal(100, Data.playerData.adventurePoints);
        // One strength level out of a maximum of 8 gives 1 / 8 = 0.125 on the slider, and the next
        // level's cost doubles to 400.
        Assert.Equal(0.125f, Get<Slider>("MainMenuView/UpgradesPanel/Strength_Slider").value);
        Assert.Equal("400", Get<Text>("MainMenuView/UpgradesPanel/StrengthText").text);
        Assert.Equal("100", Get<Text>("MainMenuView/UpgradesPanel/AdventurePointsText").text);
        // With 100 points left, the attack upgrade cannot be paid for: a hint panel explains and
        // the attack level stays 0.
        Do("click MainMenuView/UpgradesPanel/Attack_BTN");
        Assert.IsType<HintPanelView>(Top);
        Assert.Equal("没有足够的冒险点数购买此道具！", Get<Text>("HintPanelView/HitText").text);
        Assert.Equal(0, Data.playerData.attackUI);
        Do("click HintPanelView/Enter_BTN");
        Assert.IsType<MainMenuView>(Top);
        Do("click MainMenuView/UpgradesPanel/Back_BTN");
        Assert.True(Go("MainMenuView/MainMenuPanel").activeSelf);
        Assert.False(Go("MainMenuView/UpgradesPanel").activeSelf);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void AudioSlidersSetTheVolumes()
    {
        Fresh.World();
        var audio = Manager<AudioManager>("AudioManager");
        Do("click MainMenuView/MainMenuPanel/AudioSetting_BTN", "slide MainMenuView/AudioSettingPanel/BG_Slider 0.4");
        Assert.Equal(0.4f, audio.bgVolume);
        // The first AudioSource on the audio manager plays the background music, so the BG slider
        // sets its volume right away.
        Assert.Equal(0.4f, audio.GetComponent<AudioSource>().volume);
        Do("slide MainMenuView/AudioSettingPanel/SFX_Slider 0.3");
        Assert.Equal(0.3f, audio.sfxVolume);
        Assert.Equal(0.4f, audio.GetComponent<AudioSource>().volume);
        Do("click MainMenuView/AudioSettingPanel/Back_BTN");
        // The remaining sources are the sound effects, and they only get the 0.3 volume once the
        // panel's Back button is pressed.
        Assert.All(audio.GetComponents<AudioSource>().Skip(1), s => Assert.Equal(0.3f, s.volume));
        Assert.True(Go("MainMenuView/MainMenuPanel").activeSelf);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void ExitPanelCancelsOrQuitsAndSaves()
    {
        Fresh.World();
        Do("click MainMenuView/MainMenuPanel/Exit_BTN");
        Assert.IsType<GameExitPanelView>(Top);
        Do("click GameExitPanelView/Cancel_BTN");
        Assert.IsType<MainMenuView>(Top);
        // Cancel hides the exit panel by setting its CanvasGroup alpha to 0.
        Assert.Equal(0, Get<CanvasGroup>("GameExitPanelView").alpha);
        Data.playerData.adventurePoints = 123;
        Assert.Contains("Activity: ADShowQuit", Out("click MainMenuView/MainMenuPanel/Exit_BTN", "click GameExitPanelView/Enter_BTN"));
        Assert.True(UnityEngine.World.hasQuit);
        Assert.Equal(123, Saved().adventurePoints);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void PlayerDataLoadsAndSavesBeforeAChange()
    {
        // Writes a saved file before the world is built, and keepPrefs keeps it, so loading has to
        // pick up level 3 and 2500 experience.
        Save(JsonUtility.ToJson(new PlayerData { leve = 3, empirical = 2500, adventurePoints = 500 }));
        Fresh.World(keepPrefs: true);
        Assert.Equal(3, Data.playerData.leve);
        Assert.Equal(2500, Data.playerData.empirical);
        Data.playerData.adventurePoints = 600;
        Do("click MainMenuView/MainMenuPanel/Upgrades_BTN", "click MainMenuView/UpgradesPanel/Strength_BTN");
        Assert.Equal(400, Data.playerData.adventurePoints);
        // The stored prefs still hold 600 points after the 200-point upgrade, so the data is saved
        // before the change is applied.
        Assert.Equal(600, JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString(PlayerDataManager.svarPrefsName)).adventurePoints);
        // Quitting saves the changed data, so the next world loads 400 points and strength level
        // 1.
        Do("quit");
        Fresh.World(keepPrefs: true);
        Assert.Equal(400, Data.playerData.adventurePoints);
        Assert.Equal(1, Data.playerData.strengthUI);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void GameTimeCountsDownAndRemovesItself()
    {
        Fresh.World();
        Do(Start);
        var timer = new GameTimeBehaviour(3);
        var reports = new System.Collections.Generic.List<int>();
        bool deleted = false;
        timer.updateEvent = reports.Add;
        timer.deleteEvent = () => deleted = true;
        Manager<TimerManager>("TimerManager").AddTimerEvent(timer);
        Do("wait 3.5");
        // A 3-second timer reports 2, 1 and 0, one per second, and calls its delete handler at the
        // end.
        Assert.Equal(new[] { 2, 1, 0 }, reports);
        Assert.True(deleted);
        Do("wait 2");
        // Once removed from the manager, the timer stops ticking, so its tick stays at 3.
        Assert.Equal(3, timer.tick);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void MiniMapHelpers()
    {
        Fresh.World();
        var rect = new GameObject("Rect").AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(200, 100);
        // For a 200 x 100 rect, the normalised point (0.75, 0.25) maps to (0.75 - 0.5) * 200 = 50
        // and (0.25 - 0.5) * 100 = -25.
        Assert.Equal(new Vector3(50, -25, 0), bl_MiniMapUtils.CalculateMiniMapPosition(new Vector3(0.75f, 0.25f, 0), rect));
        Do(Start);
        // After Start, the helper finds the bl_MiniMap on MiniMapCircle.
        Assert.Same(Go("MiniMapCircle").GetComponent<bl_MiniMap>(), bl_MiniMapUtils.GetMiniMap());
        var space = rect.gameObject.AddComponent<bl_WorldSpace>();
        space.GizmoColor = Color.red;
        // Calls the gizmo hook by message so its colour can be checked on Gizmos.
        rect.gameObject.SendMessage("OnDrawGizmosSelected");
        Assert.Equal(Color.red, Gizmos.color);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void AdBridgeCallsTheActivityAndSwallowsFailures()
    {
        Fresh.World();
        string printed = Out(() =>
        {
            AdvertisingSystem.ADShowTable();
            AdvertisingSystem.ADShowSceneNative();
            AdvertisingSystem.ADShowCpVideoAd();
            AdvertisingSystem.ADShowMoreExciting();
            AdvertisingSystem.ADShowMobileType();
            AdvertisingSystem.YinSiZhengCe();
        });
        foreach (string call in new[] { "ADShowTable", "ADShowSceneNative", "ShowCpVideoAd", "MoreExciting", "ADShowMobileType", "YinSiZhengCe" })
            Assert.Contains("Activity: " + call, printed);
        var activity = com.unity3d.player.UnityPlayer.currentActivity;
        // With no activity, the bridge has to print nothing and throw nothing; the static activity
        // is put back in finally because later tests share it.
        com.unity3d.player.UnityPlayer.currentActivity = null;
        try { Assert.DoesNotContain("Activity:", Out(() => AdvertisingSystem.ADShowTable())); }
        finally { com.unity3d.player.UnityPlayer.currentActivity = activity; }
    }
}
