/*
 * Runs the game's top-level flow. Assigning gameState runs ChangeGameState, which sets the time
 * scale, music, UI panels, camera mode and input for the main menu, game start, battle and game
 * over. Start collects player spawn points, schedules timed enemy spawning and enters MainMenu.
 * GameInit starts the camera fly-in, whose end sets Battle; Battle spawns a first wave, and
 * enemies keep spawning on a timer while in Battle, up to a limit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class GameManager : MangerBase
{
    private GameState _gameState;
    /// <summary>
    /// The setter runs the state's side effects before storing the value, so during ChangeGameState
    /// gameState still holds the old state.
    /// </summary>
    public GameState gameState
    {
        get
        {
            return _gameState;
        }
        set
        {
            ChangeGameState(value);
            _gameState = value;
        }
    }

    public GameObject[] enemyPrefabs;
    public Transform enemyParent;

    public GameObject miniMapCircle;

    public GameObject enemyInitTransform;
    /// <summary>
    /// False until the first GameInit. Later GameInit entries move the player to a random spawn
    /// point instead of enabling the initial enemy group.
    /// </summary>
    public bool gameInit = false;
    public List<Vector3> initPoints = new List<Vector3>();
    /// <summary>
    /// Number of enemies spawned when entering Battle with five or fewer left under enemyParent.
    /// enemyMaxCount caps only the timed spawns.
    /// </summary>
    public int initEnemyCount = 15;
    public int enemyMaxCount = 30;
    public float enemyUpdateTime = 20f;
    public void ChangeGameState(GameState state)
    {
        switch (state)
        {
            case GameState.MainMenu:
                // timeScale 0 pauses the game in the menu; every other state sets it back to 1.
                Time.timeScale = 0;
                audioManager.BGMPlay("Menu-Music");
                uiManager.ReleaseAllPanel();
                playerManager.PlayerIdle();
                cameraManager.SetCameraState(CameraState.Defaule);

                uiManager.PushPanel<MainMenuView>("MainMenuView");

                miniMapCircle.SetActive(false);
                break;
            case GameState.GameInit:
                //次要敌人
                if (gameInit)
                {
                    PlayerRandomPosition();
                }
                else
                {
                    enemyInitTransform.transform.Find("InitEnemy").gameObject.SetActive(true);
                }
                gameInit = true;

                Time.timeScale = 1;
                audioManager.BGMPlay("Day-Map-Music_1");
                uiManager.ReleaseAllPanel();
                playerManager.PlayerRest();
                // Input stays off during the fly-in and is switched back on in the Battle case.
                inputManager.inputEnable = false;
                uiManager.PushPanel<GamaPanelView>("GamePanelView");
                playerDataManager.InitPlayerProperty();
                // Starts the fly-in, whose end assigns GameState.Battle through the setter.
                cameraManager.SetCameraState(CameraState.GameStart);
                facade.SendMessageCommand(GamaPanelViewNotiConst.SetRaycastBgState, true);


                miniMapCircle.SetActive(true);
                break;
            case GameState.Battle:
                audioManager.PlaySFX("Player - Start3");
                Time.timeScale = 1;
                playerManager.PlayerIdle();
                // A wave is spawned only when five or fewer enemies remain. Example: 3 left plus
                // 15 gives 18, whatever enemyMaxCount is.
                if (enemyParent.childCount<=5)
                {
                    for (int i = 0; i < initEnemyCount; i++)
                    {
                        RandomInsEnemy();
                    }
                }
                facade.SendMessageCommand(GamaPanelViewNotiConst.SetRaycastBgState, false);
                inputManager.inputEnable = true;
                playerDataManager.SetInGame(true);
                cameraManager.SetCameraState(CameraState.LookTarget);

                miniMapCircle.SetActive(true);
                break;
            case GameState.GameOver:
                Time.timeScale = 1;
                uiManager.PushPanel<GameOverView>("GameOverView");
                miniMapCircle.SetActive(false);
                break;
        }
    }

    public void Start()
    {
        // GameObject.Find returns only active objects, so these scene objects must be active when
        // Start runs.
        enemyParent = GameObject.Find("EnemyPoint").transform;

        //初始化位置
        foreach (Transform item in GameObject.Find("ENV/InitPoint").transform)
        {
            initPoints.Add(item.position);
        }

        // Starts at once and repeats every 20 seconds; LoadEnemyPrefab spawns only during Battle
        // and below the enemy limit.
        InvokeRepeating("LoadEnemyPrefab",0,enemyUpdateTime);
        miniMapCircle = GameObject.Find("MiniMapCircle");
        // Setting the property runs the MainMenu setup before enemyInitTransform is assigned
        // below; the MainMenu case does not use it.
        gameState = GameState.MainMenu;
        enemyInitTransform = GameObject.Find("InitEnemyPosition");
    }

    /// <summary>
    /// 玩家随机初始化点
    /// </summary>
    public void PlayerRandomPosition()
    {
        // The int overload of Random.Range excludes the upper bound, so every index in a non-empty
        // list is valid. An empty list yields 0, and the indexing throws.
        int index = Random.Range(0, initPoints.Count);
        playerManager.playerObj.transform.position = initPoints[index];
        cameraManager.InitCameraPosition();
    }

    public void LoadEnemyPrefab()
    {
        // Skips when enemyMaxCount or more children exist or the state is not Battle; the invoke
        // itself keeps firing every enemyUpdateTime seconds.
        if (enemyParent.childCount >= enemyMaxCount || gameState !=GameState.Battle)
        {
            return;
        }
        RandomInsEnemy();
    }
    public void RandomInsEnemy()
    {
        // Both arguments are ints, so the integer overload is used and x and z are whole numbers
        // from 200 to 799.
        float randomX = Random.Range(200,800);
        float randomZ = Random.Range(200, 800);
        Vector3 origin = new Vector3(randomX, 100, randomZ);

        // The direction follows this manager's own rotation; an unrotated object gives world down.
        Vector3 down = transform.TransformDirection(Vector3.down);
        RaycastHit hit;
        float Y;
        // The ray starts at y = 100 and has no length limit; on a miss the spawn height is 10.
        if (Physics.Raycast(origin, down, out hit))
        {
            Debug.DrawLine(transform.position, hit.point, Color.red);
            // Example: ground hit at y 35 gives a spawn height of 55.
            Y = hit.point.y+20;
        }
        else
        {
            Y = 10;
        }
        Vector3 pos = new Vector3(randomX, Y,randomZ);

        // Prefabs load from Resources only when none are assigned. An empty folder gives a
        // zero-length array, and indexing it throws.
        if (enemyPrefabs==null)
        {
            enemyPrefabs = Resources.LoadAll<GameObject>("Prefab/Enemy");
        }
        GameObject enemy= GameObject.Instantiate(enemyPrefabs[Random.Range(0, enemyPrefabs.Length)],pos, Quaternion.identity);
        enemy.transform.SetParent(enemyParent);
    }
}
