/*
 * Hit state whose entry and exit only run the base steps, with no animation or sound of its own.
 */
using UnityEngine;

public class EnemyHitUpState : CharacterFSMState<EnemyManager>
{
    public EnemyHitUpState(int id, EnemyManager pm) : base(id, pm) { }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
    }
}
