/*
 * Jump state that only sets the Jump trigger on entry and resets it on exit. Its Update and
 * FixedUpdate do nothing, so any transition out must come from elsewhere.
 */
using UnityEngine;

public class EnemyJumpState : CharacterFSMState<EnemyManager>
{
    public EnemyJumpState(int id, EnemyManager pm) : base(id, pm) { }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
        owner.mAnimator.SetTrigger("Jump");
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
        owner.mAnimator.ResetTrigger("Jump");
    }

    public override void Update()
    {
    }


    public override void FixedUpdate()
    {
    }
}
