/*
 * Holds states keyed by ID and runs only the current one, forwarding Update and FixedUpdate to it.
 * The constructor registers and enters the initial state. A transition calls DoBeforeLeaving on
 * the old state, records it as previousState, then calls DoBeforeEntering on the new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class FSMSystem
{
    public Dictionary<int, FSMState> statesDict = new Dictionary<int, FSMState>();//状态池
    public FSMState previousState; //前一个状态，可能用于 返回前一个状态
    public FSMState currentState; //当前我所在的状态，只有当前状态，我才能转移出去

    
    public FSMSystem(FSMState state)
    {
        //添加初始状态
        previousState = null;
        currentState = state;
        statesDict = new Dictionary<int, FSMState>();
        AddState(currentState);
        currentState.DoBeforeEntering();
    }

    //功能：添加一个状态，前提是指静态池中无状态
    public void AddState(FSMState state)
    {
        // On a duplicate ID the first state is kept, and the new object's system field stays
        // unset.
        if (!statesDict.ContainsKey(state.ID))
        {
            statesDict.Add(state.ID, state);
            state.system = this;//注意：添加时一定要把附属于状态系统
        }
    }

    //删除一个状态  若没有该状态，什么也不做 ；注意：逐步遍历键值对是个好技术
    public void DeleteState(int id)
    {
        foreach (KeyValuePair<int, FSMState> item in statesDict)
        {
            if (item.Key == id)
            {
                statesDict.Remove(id);
                // Returning right after Remove keeps the foreach from advancing over a modified
                // dictionary, which would throw.
                return;
            }
        }
    }

    //根据参数，改变状态
    //前提：若该状态不存在，则什么也不做
    public void PerformTranslate(int id)
    {
        if (!statesDict.ContainsKey(id))
        {
            return;
        }
        // Asking for the current state runs neither hook.
        if (currentState == statesDict[id])
        {
            //若为同一个状态，什么也不做，防止进退次数多。（另一方面）对于一些状态，进退都是相同的反而才需要程序
            return;
        }
        currentState.DoBeforeLeaving();
        previousState = currentState;
        currentState = statesDict[id];
        currentState.DoBeforeEntering();

    }

    public void Update()
    {
        currentState.Update();
    }

    public void FixedUpdate()
    {
        currentState.FixedUpdate();
    }
}
