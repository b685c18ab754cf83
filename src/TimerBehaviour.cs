using UnityEngine;

/// <summary>
/// Base for anything driven by TimerManager.Run; the control methods only set flags or remove
/// through the manager.
/// </summary>
public class TimerBehaviour 
{
    /// <summary>
    /// 全局执行时间
    /// </summary>
    public long tick;

    /// <summary>
    /// 停止操作
    /// </summary>
    public bool stop;

    /// <summary>
    /// 移除事件操作
    /// </summary>
    public bool remove;

    /// <summary>
    /// 门面类
    /// </summary>
    public MainFacade facade 
    {
        get 
        {
            return MainFacade.Instance;
        }
    }

    /// <summary>
    /// 时钟管理器
    /// </summary>
    public TimerManager timerManager 
    {
        get 
        {
            // Looked up through the facade on every access.
            return facade.GetManager<TimerManager>(ManagerName.TimerManager);
        }
    }

    /// <summary>
    /// 子类重写这个方法
    /// </summary>
    public virtual void TimerUpdate() 
    {

    }
    /// <summary>
    /// 子类重写这个方法
    /// </summary>
    public virtual void Stop() 
    {
        timerManager.StopTimerEvent(this);
    }
    /// <summary>
    /// 子类重写这个方法
    /// </summary>
    public virtual void Resume() 
    {
        timerManager.ResumeTimerEvent(this);
    }
    /// <summary>
    /// 子类重写这个方法
    /// </summary>
    public virtual void Remove() 
    {
        timerManager.RemoveTimerEvent(this);
    }
    /// <summary>
    /// 子类重写这个方法
    /// </summary>
    public virtual void Delete() 
    {
        timerManager.DeleteTimerEvent(this);
    }
}
