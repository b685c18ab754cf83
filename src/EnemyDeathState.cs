using UnityEngine;

/// <summary>
/// Final state: it sets no Update, so the enemy stays here.
/// </summary>
class EnemyDeathState : CharacterFSMState<EnemyManager>
{
    public EnemyDeathState(int id, EnemyManager pm) : base(id, pm) { }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
        // The rigidbody and collider are changed by EnemyDeath, not here.
        owner.audioManager.PlaySFX("Mammoth-Death");
        owner.mAnimator.SetTrigger("Death");
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
        owner.mAnimator.ResetTrigger("Death");
    }
}
