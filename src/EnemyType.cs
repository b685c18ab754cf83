/// <summary>
/// 敌人温顺类型
/// </summary>
public enum EnemyType
{
    /// <summary>
    /// Unity stores enum fields as integers, so reordering swaps saved enemy types.
    /// </summary>
    Gentle,
    Invasive,
}
