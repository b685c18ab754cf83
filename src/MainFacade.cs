/*
 * Provides the MainFacade singleton, created on first access. StartUp sends the StartUp message,
 * which runs StartUpCommand, and then removes that command's registration.
 */
using UnityEngine;
using Framework;
public class MainFacade : Facade
{
    public MainFacade() { }
    private static MainFacade _instance;
    public static MainFacade Instance
    {
        get
        {
            if (_instance==null)
            {
                _instance = new MainFacade();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void InitFramework()
    {
        base.InitFramework();
        RegisterCommand(NotiConstCommand.StartUp, typeof(StartUpCommand));
    }

    /// <summary>
    /// 启动游戏
    /// </summary>
    public void StartUp()
    {
        SendMessageCommand(NotiConstCommand.StartUp);
        RemoveMultiCommand(NotiConstCommand.StartUp);//启动游戏后可以移除启动命令
    }
}
