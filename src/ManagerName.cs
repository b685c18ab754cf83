/// <summary>
/// desc:管理器名字
/// </summary>
public  class ManagerName
{
    /// <summary>
    /// Each value repeats its constant's name; callers receive the literal, not the field name, so
    /// renaming a constant leaves its string unchanged.
    /// </summary>
    public const string UIManager = "UIManager";
    public const string InputManager = "InputManager";
    public const string GameManager = "GameManager";
    public const string PlayerManager = "PlayerManager";
    public const string CameraManager = "CameraManager";
    public const string MammothLPManager = "MammothLPManager";
    public const string PlayerDataManager = "PlayerDataManager";
    public const string TimerManager = "TimerManager";
    /// <summary>
    /// Being const, these strings are copied into calling code when it compiles.
    /// </summary>
    public const string AudioManager = "AudioManager";
}
