using UnityEngine;

//定义消息体
//START并不抛出"StartUp"事件，而是由 Command 进行响应并执行业务方法

/// <summary>
/// 命令层消息
/// </summary>
public class NotiConstCommand
{
    /// <summary>
    /// The constant's value is its own name, "StartUp".
    /// </summary>
    public const string StartUp  = nameof(StartUp);
}
