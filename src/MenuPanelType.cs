/// <summary>
/// 菜单面板类型
/// </summary>
public enum MenuPanelType
{
    /// <summary>
    /// Values run 0 to 3 by position, so add new panels last.
    /// </summary>
    MainMenuPanel, UpgradesPanel, MapPanel,AudioSettingPanel
}
