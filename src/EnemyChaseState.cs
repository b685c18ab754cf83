/*
 * Chase state. Entry plays two sounds and the Run trigger. Each frame the enemy moves along its
 * model's forward, turns toward the player, then re-evaluates its state; moving before turning
 * means motion uses the heading from before this frame's turn.
 */
using UnityEngine;

public class EnemyChaseState : CharacterFSMState<EnemyManager>
{
    public EnemyChaseState(int id, EnemyManager pm) : base(id, pm) { }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
        owner.audioManager.PlaySFX("Rabbit-Death");
        owner.audioManager.PlaySFX("Energy-Low");

        owner.mAnimator.SetTrigger("Run");
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
        owner.mAnimator.ResetTrigger("Run");
    }

    public override void Update()
    {
        owner.EnemyMove();
        owner.EnemyRotate();
        owner.EnemyStateDecide();
    }
}
