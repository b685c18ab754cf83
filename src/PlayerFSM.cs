/*
 * Player states for the FSM built in PlayerManager, each reaching the character through owner.
 * Entering a state sets its Animator trigger and leaving resets it, so a trigger not yet consumed
 * does not fire later. Idle and Jump steer in Update and move the Rigidbody in FixedUpdate at
 * speed 8.
 */
using UnityEngine;

public class PlayerIdleState : CharacterFSMState<PlayerManager>
{
    public PlayerIdleState(int id, PlayerManager pm) : base(id, pm)
    {
    }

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
        // Forwad gets the input magnitude, doubled while forward is held: a magnitude of 0.5 gives
        // 1.0 when moving forward and 0.5 otherwise.
        owner.mAnimator.SetFloat("Forwad", owner.inputManager.targetMagnitude* (owner.inputManager.isForward ? 2 : 1));
        owner.PlayerRotate(80);
    }

    public override void FixedUpdate()
    {
        owner.PlayerMove(8);
    }
}

public class PlayerJumpState : CharacterFSMState<PlayerManager>
{
    public PlayerJumpState(int id, PlayerManager pm) : base(id, pm)
    {
    }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
        owner.audioManager.PlaySFX("Player-Jump");
        owner.mAnimator.SetTrigger("Jump");
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
        owner.mAnimator.ResetTrigger("Jump");
    }

    /// <summary>
    /// Steering and movement use the same speeds as Idle.
    /// </summary>
    public override void Update()
    {
        owner.PlayerRotate(80);
    }

    public override void FixedUpdate()
    {
        owner.PlayerMove(8);
    }
}
/// <summary>
/// 玩家交互状态
/// </summary>
class PlayerRestState : CharacterFSMState<PlayerManager>
{
    public PlayerRestState(int id, PlayerManager pm) : base(id, pm)
    {
    }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
        owner.mAnimator.SetTrigger("Reset");
    }
    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
        owner.mAnimator.ResetTrigger("Reset");
    }
}

/// <summary>
/// 玩家狩猎状态
/// </summary>
public class PlayerRoaringState : CharacterFSMState<PlayerManager>
{
    /// <summary>
    /// Roaring overrides neither Update nor FixedUpdate, so PlayerRotate and PlayerMove are not
    /// called from it.
    /// </summary>
    public PlayerRoaringState(int id, PlayerManager pm) : base(id, pm)
    {
    }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
    }
}
