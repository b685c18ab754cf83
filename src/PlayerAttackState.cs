using UnityEngine;

/// <summary>
/// Each time this state is entered, it swaps between two attack animations.
/// </summary>
class PlayerAttackState : CharacterFSMState<PlayerManager>
{
    private bool currentAttactModel;
    public PlayerAttackState(int id, PlayerManager pm) : base(id, pm) { }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
        SetAttactModel();
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
        // Both triggers are reset, because the state does not record which one was set.
        owner.mAnimator.ResetTrigger("Attack");
        owner.mAnimator.ResetTrigger("AttackPaw");
    }

    public void SetAttactModel()
    {
        owner.audioManager.PlaySFX("Player-Attack");
        // Toggled before use, so the first attack plays "Attack" and the next one "AttackPaw".
        currentAttactModel = !currentAttactModel;
        if (currentAttactModel)
        {
            owner.mAnimator.SetTrigger("Attack");
        }
        else
        {
            owner.mAnimator.SetTrigger("AttackPaw");
        }
    }
}
