/*
 * Base for the game's managers. Each property fetches a manager from the MainFacade singleton by
 * its ManagerName key on every access, without caching, so a manager added later is found.
 */
using UnityEngine;

public class MangerBase : Framework.Manager
{
    public MainFacade facade
    {
        get
        {
            return MainFacade.Instance;
        }
    }
    public  InputManager inputManager
    {
        get
        {
            return facade.GetManager<InputManager>(ManagerName.InputManager);
        }
    }

    public UIManager uiManager
    {
        get
        {
            return facade.GetManager<UIManager>(ManagerName.UIManager);
        }
    }

    /// <summary>
    /// Gives managers the player object and state; EnemyManager checks it for null before awarding
    /// rewards.
    /// </summary>
    public  PlayerManager playerManager
    {
        get
        {
            return facade.GetManager<PlayerManager>(ManagerName.PlayerManager);
        }
    }
    public CameraManager cameraManager
    {
        get
        {
            return facade.GetManager<CameraManager>(ManagerName.CameraManager);
        }
    }

    public PlayerDataManager playerDataManager
    {
        get
        {
            return facade.GetManager<PlayerDataManager>(ManagerName.PlayerDataManager);
        }
    }

    //游戏状态
    public GameManager gameManager
    {
        get
        {
            return facade.GetManager<GameManager>(ManagerName.GameManager);
        }
    }

    public AudioManager audioManager
    {
        get
        {
            return facade.GetManager<AudioManager>(ManagerName.AudioManager);
        }
    }
}
