/*
 * Idle state: sets the Idle trigger on entry and resets it on exit. Each frame it only asks
 * EnemyStateDecide whether to chase or attack.
 */
using UnityEngine;

public class EnemyIdleState : CharacterFSMState<EnemyManager>
{
    public EnemyIdleState(int id, EnemyManager pm) : base(id, pm) { }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
        owner.mAnimator.SetTrigger("Idle");
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
        owner.mAnimator.ResetTrigger("Idle");
    }

    public override void Update()
    {
        owner.EnemyStateDecide();
    }


    public override void FixedUpdate()
    {
    }
}
