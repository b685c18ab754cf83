using UnityEngine;

/// <summary>
/// Message names sent through the facade; senders and listeners must use the same strings.
/// </summary>
public class GamaPanelViewNotiConst //游戏
{
    /// <summary>
    /// 玩家遇到食物
    /// </summary>
    public const string PlayerMeetFood = "PlayerMeetFood";

    /// <summary>
    /// 玩家遇到水
    /// </summary>
    public const string PlayerMeetWater = "PlayerMeetWater";

    /// <summary>
    /// 玩家失去注视
    /// </summary>
    public const string PlayerLostTarget = "PlayerLostTarget";

    /// <summary>
    /// 设置滑动条的值
    /// </summary>
    public const string SetSliderValue = "SetSliderValue";



    /// <summary>
    /// 设置射线遮罩状态
    /// </summary>
    public const string SetRaycastBgState = "SetRaycastBgState";

    /// <summary>
    /// 显示经验值变换
    /// </summary>
    public const string SetEmpiricalText = "SetEmpiricalText";

}
