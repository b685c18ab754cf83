/*
 * Base for UI views, with the same facade-backed manager properties as MangerBase; each is looked
 * up by ManagerName on every access.
 */
using Framework;

public class ViewBase : View
{
    public MainFacade facade
    {
        get
        {
            return MainFacade.Instance;
        }
    }
    public InputManager inputManager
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
    /// Lets views read or drive PlayerManager directly. Nothing is cached, so the value always
    /// reflects the facade's current registration.
    /// </summary>
    public PlayerManager playerManager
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
