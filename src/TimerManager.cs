using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls Run on every registered timer once per interval, one second by default.
/// </summary>
public class TimerManager : MangerBase
{

    /// <summary>
    /// 时钟间隔
    /// </summary>
    private float interval = 1;

    /// <summary>
    /// 时钟系统时间间隔
    /// </summary>
    public float Interval
    {
        get
        {
            return interval;
        }
        set
        {
            // Changing this after StartTimer has no effect until the timer is restarted.
            interval = value;
        }
    }

    /// <summary>
    /// 时钟回调事件列表
    /// </summary>
    private List<TimerBehaviour> objects = new List<TimerBehaviour>();

    // Start is called before the first frame update
    void Start()
    {
        StartTimer();
    }

    /// <summary>
    /// 启动时钟
    /// </summary>
    public void StartTimer()
    {
        InvokeRepeating("Run", 0, interval);
    }

    /// <summary>
    /// 停止时钟
    /// </summary>
    public void StopTimer()
    {
        CancelInvoke("Run");
    }

    /// <summary>
    /// 添加时钟事件
    /// </summary>
    /// <param name="info"></param>
    public void AddTimerEvent(TimerBehaviour info)
    {
        // Duplicates are ignored, so a behaviour ticks at most once per run.
        if (!objects.Contains(info))
        {
            objects.Add(info);
        }
    }

    /// <summary>
    /// 移除事件
    /// </summary>
    /// <param name="info"></param>
    public void RemoveTimerEvent(TimerBehaviour info)
    {
        //不会马上删除，而是加上remove标记，然后等到检查时再删除
        if (objects.Contains(info) && info != null)
        {
            info.remove = true;//将是否移除设置为true，意思就是移除这个时钟事件。

        }
    }
    /// <summary>
    /// 删除时钟事件
    /// </summary>
    /// <param name="info"></param>
    public void DeleteTimerEvent(TimerBehaviour info)
    {
        // Deleting during Run would shift the list and skip the next entry; Remove avoids that by
        // deferring.
        if (objects.Contains(info) && info != null)
        {
            objects.Remove(info);
        }
    }

    /// <summary>
    /// 停止时钟事件
    /// </summary>
    /// <param name="info"></param>
    public void StopTimerEvent(TimerBehaviour info)
    {
        if (objects.Contains(info) && info != null)
        {
            info.stop = true;
        }
    }

    /// <summary>
    /// 恢复时钟事件
    /// </summary>
    /// <param name="info"></param>
    public void ResumeTimerEvent(TimerBehaviour info)
    {
        if (objects.Contains(info) && info != null)
        {
            info.stop = false;
        }
    }

    /// <summary>
    /// 时间驱动更新事件
    /// </summary>
    private void Run()
    {
        if (objects.Count == 0)
        {
            return;
        }

        for (int i = 0; i < objects.Count; i++)
        {
            TimerBehaviour info = objects[i];
            //优先判断是否停止，再判断是否移除，再更新
            if (!info.remove && !info.stop)
            {
                info.TimerUpdate();
                info.tick++;
            }
        }
        //倒叙移除 
        for (int i = objects.Count - 1; i >= 0; i--)
        {
            if (objects[i].remove)
            {
                objects.Remove(objects[i]);
            }
        }
    }

}
