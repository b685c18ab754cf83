/*
 * Player death state: entry plays the death and game-over sounds and fires the Death trigger, and
 * exit resets that trigger.
 */
using UnityEngine;

class PlayerDiethState : CharacterFSMState<PlayerManager>
{
    public PlayerDiethState(int id, PlayerManager pm) : base(id, pm) { }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
        owner.audioManager.PlaySFX("Player-Death");
        owner.audioManager.PlaySFX("Player - Game - Over");
        owner.mAnimator.SetTrigger("Death");
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
        owner.mAnimator.ResetTrigger("Death");
    }
}
