/// <summary>
/// 游戏状态
/// </summary>
public enum GameState
{
    /// <summary>
    /// Values run 0 to 3 in this order; MainMenu is the default.
    /// </summary>
    MainMenu,
    GameInit,
    Battle,
    GameOver,
}
