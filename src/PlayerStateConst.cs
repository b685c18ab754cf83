/*
 * State IDs under which PlayerManager registers its FSM states and passes them to
 * PerformTranslate; each value must stay unique.
 */
using UnityEngine;

public class PlayerStateConst
{
    public const int PlayerIdleState = 1;
    public const int PlayerRestState = 2;
    public const int PlayerJumpState = 3;
    public const int PlayerAttackState = 4;
    public const int PlayerHitUpState = 5;
    public const int PlayerEatingState = 6;
    public const int PlayerRoaringState = 7;
    public const int PlayerDiethState = 8;
}
