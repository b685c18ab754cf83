/// <summary>
/// Camera modes; the first member, Defaule, is the zero value every unassigned field gets.
/// </summary>
public enum CameraState
{
    Defaule,
    GameStart,
    LookEnv,
    LookTarget,
}
