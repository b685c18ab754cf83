/*
 * Enemy attack state. Entry fires the Attack trigger and starts the owner's repeating damage, exit
 * clears both, and each frame EnemyStateDecide picks the next state.
 */
using UnityEngine;

class EnemyAttackState : CharacterFSMState<EnemyManager>
{
    public EnemyAttackState(int id, EnemyManager pm) : base(id, pm) { }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
        owner.mAnimator.SetTrigger("Attack");
        owner.AttackState(true);
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
        owner.mAnimator.ResetTrigger("Attack");
        owner.AttackState(false);
    }

    public override void Update()
    {
        owner.EnemyStateDecide();
    }


    public override void FixedUpdate()
    {
    }
}
