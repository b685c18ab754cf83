/*
 * Countdown timer run by TimerManager, which calls TimerUpdate once per interval. Each tick lowers
 * currentTime and reports it through updateEvent. At zero or below, the timer flags itself for
 * removal and fires deleteEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameTimeBehaviour : TimerBehaviour
{
    public GameTimeBehaviour(int count)
    {
        currentTime = count;
    }

    public int currentTime;

    public void Reset(int currentTime)
    {
        this.currentTime = currentTime;
    }

    public Action deleteEvent;
    public Action<int> updateEvent;

    public override void Remove()
    {
        base.Remove();
        deleteEvent?.Invoke();
    }

    public override void Resume()
    {
        base.Resume();
    }

    public override void Stop()
    {
        base.Stop();
    }

    public override void Delete()
    {
        base.Delete();
    }

    public override void TimerUpdate()
    {
        base.TimerUpdate();
        // Starting at 3, updateEvent receives 2, then 1, then 0, and Remove runs on that third
        // tick.
        currentTime--;
        updateEvent?.Invoke(currentTime);
        if (currentTime <= 0)
        {
            Remove();
        }

    }
}
