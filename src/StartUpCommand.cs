/*
 * Registers the game's managers with the facade when the StartUp message runs.
 */
using Framework;

public class StartUpCommand : ControllerCommand
{
    public override void Execute(IMessage message)
    {
        base.Execute(message);
        //添加管理类
        facade.AddManager(ManagerName.UIManager, new UIManager());
        facade.AddManager<InputManager>(ManagerName.InputManager);
        facade.AddManager<PlayerManager>(ManagerName.PlayerManager);
        facade.AddManager<PlayerDataManager>(ManagerName.PlayerDataManager);
        facade.AddManager<CameraManager>(ManagerName.CameraManager);
        facade.AddManager<AudioManager>(ManagerName.AudioManager);
        facade.AddManager<TimerManager>(ManagerName.TimerManager);
        facade.AddManager<GameManager>(ManagerName.GameManager);
    }
}
