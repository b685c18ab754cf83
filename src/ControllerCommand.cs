/*
 * Base for commands the facade dispatches: subclasses override Execute and reach managers through
 * the MainFacade singleton, which is looked up on each access.
 */
using Framework;

public class ControllerCommand : ICommand
{
    public MainFacade facade
    {
        get
        {
            return MainFacade.Instance;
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


    public virtual void Execute(IMessage message)
    {

    }
}
