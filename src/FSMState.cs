/*
 * Base state: an integer ID keys it in FSMSystem, and its lifecycle hooks default to no-ops.
 */
using UnityEngine;

public abstract class FSMState
{
    public int ID;
    public FSMSystem system;
    public FSMState(int id)
    {
        ID = id;
    }

    public virtual void  DoBeforeEntering() { }

    public virtual void DoBeforeLeaving() { }


    public virtual void Update() { }

    public virtual void FixedUpdate() { }
}
