/*
 * Player attack state that alternates between two attack animations on each entry and clears both
 * triggers on exit.
 */
using UnityEngine;

class PlayerAttackState : CharacterFSMState<PlayerManager>
{
    private bool currentAttackModel;
    public PlayerAttackState(int id, PlayerManager pm) : base(id, pm) { }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
        SetAttackModel();
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
        owner.mAnimator.ResetTrigger("Attack");
        owner.mAnimator.ResetTrigger("AttackPaw");
    }

    public void SetAttackModel()
    {
        owner.audioManager.PlaySFX("Player-Attack");
        // Flips on every entry and persists in this state instance, so entries alternate Attack,
        // AttackPaw, Attack; the sound plays either way.
        currentAttackModel = !currentAttackModel;
        if (currentAttackModel)
        {
            owner.mAnimator.SetTrigger("Attack");
        }
        else
        {
            owner.mAnimator.SetTrigger("AttackPaw");
        }
    }
}
