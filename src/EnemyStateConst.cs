/// <summary>
/// desc:敌人状态
/// </summary>
public class EnemyStateConst
{
    /// <summary>
    /// Codes must stay distinct; const values are copied into callers, so rebuild them after
    /// changes.
    /// </summary>
    public const int EnemyIdleState = 1;//敌人闲置状态
    public const int EnemyChaseState = 2;//敌人追逐状态
    public const int EnemyJumpState = 3;//敌人跳跃状态
    public const int EnemyAttackState = 4;//敌人攻击状态
    public const int EnemyHitUpState = 5;//敌人受击后空中状态
    public const int EnemyEatingState = 6;//敌人吃状态
    public const int EnemyRoaringState = 7;//敌人吼叫状态
    public const int EnemyDeathState = 8;//敌人死亡状态
}
