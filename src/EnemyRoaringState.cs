using UnityEngine;

/// <summary>
/// Roaring state whose entry and exit only run the base CharacterFSMState steps.
/// </summary>
public class EnemyRoaringState : CharacterFSMState<EnemyManager>
{
    public EnemyRoaringState(int id, EnemyManager pm) : base(id, pm) { }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
    }
}
