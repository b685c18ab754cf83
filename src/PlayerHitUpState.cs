/*
 * Player hit state whose entry and exit only run the base CharacterFSMState steps.
 */
using UnityEngine;

public class PlayerHitUpState : CharacterFSMState<PlayerManager>
{
    public PlayerHitUpState(int id, PlayerManager pm) : base(id, pm) { }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
    }
}
