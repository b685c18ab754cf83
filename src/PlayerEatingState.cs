/*
 * Eating state for the player: sets the Eating trigger on entry and resets it on exit. Its Update
 * override does nothing per frame.
 */
using UnityEngine;

public class PlayerEatingState : CharacterFSMState<PlayerManager>
{
    public PlayerEatingState(int id, PlayerManager pm) : base(id, pm) { }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
        owner.mAnimator.SetTrigger("Eating");
    }

    public override void Update()
    {
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
        owner.mAnimator.ResetTrigger("Eating");
    }
}
