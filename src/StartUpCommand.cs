using Framework;

/// <summary>
/// Registers the managers under the string keys the base classes use.
/// </summary>
public class StartUpCommand : ControllerCommand
{
    public override void Execute(IMessage message)
    {
        base.Execute(message);
        //添加管理类
        facade.AddManager("UIManager", new UIManager());
        facade.AddManager<InputManager>("InputManager");
        facade.AddManager<PlayerManager>("PlayerManager");
        facade.AddManager<PlayerDataManager>("PlayerDataManager");
        facade.AddManager<CameraManager>("CameraManager");
        facade.AddManager<AudioManager>("AudioManager");
        facade.AddManager<TimerManager>("TimerManager");
        // GameManager is registered last; its Start runs the MainMenu state, which uses the
        // managers above.
        facade.AddManager<GameManager>("GameManager");
    }
}
