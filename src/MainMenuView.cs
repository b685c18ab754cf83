/*
 * Builds the main menu's three sub-panels. Awake finds the buttons, sliders and texts by child
 * path, and Start loads the audio sliders from the audio manager before wiring every listener.
 * Each handler first plays the click sound. The handlers then change the game state, switch the
 * visible sub-panel, push the exit panel, or spend points through playerDataManager and redraw the
 * upgrade values. The managers used here are the base class's fields.
 */
using UnityEngine;
using UnityEngine.UI;

//主菜单界面
public class MainMenuView : APanelViewBase
{
    public Button Start_BTN;
    public Button Upgrades_BTN;
    public Button AudioSetting_BTN;
    public Button Exit_BTN;

    public Button Strength_BTN;
    public Button Attack_BTN;
    public Button Stamina_BTN;
    public Slider Strength_Slider;
    public Slider Attack_Slider;
    public Slider Stamina_Slider;
    public Text StrengthText;
    public Text AttackText;
    public Text StaminaText;
    public Text AdventurePointsText;
    public Button UpgradesBack_BTN;

    public Slider BG_Slider;
    public Slider SFX_Slider;
    public Button AudioSettingBack_BTN;

    /// <summary>
    /// A child that is not found leaves its field null. Start skips null buttons through ?., but it
    /// uses the sliders without a check, and so does SetUpgradesValue with the sliders and texts,
    /// so those children must exist.
    /// </summary>
    public void Awake()
    {
        Start_BTN = transform.Find("MainMenuPanel/Start_BTN")?.GetComponent<Button>();
        Upgrades_BTN = transform.Find("MainMenuPanel/Upgrades_BTN")?.GetComponent<Button>();
        AudioSetting_BTN = transform.Find("MainMenuPanel/AudioSetting_BTN")?.GetComponent<Button>();
        Exit_BTN = transform.Find("MainMenuPanel/Exit_BTN")?.GetComponent<Button>();

        Strength_BTN = transform.Find("UpgradesPanel/Strength_BTN")?.GetComponent<Button>();
        Attack_BTN = transform.Find("UpgradesPanel/Attack_BTN")?.GetComponent<Button>();
        Stamina_BTN = transform.Find("UpgradesPanel/Stamina_BTN")?.GetComponent<Button>();
        Strength_Slider = transform.Find("UpgradesPanel/Strength_Slider")?.GetComponent<Slider>();
        Attack_Slider = transform.Find("UpgradesPanel/Attack_Slider")?.GetComponent<Slider>();
        Stamina_Slider = transform.Find("UpgradesPanel/Stamina_Slider")?.GetComponent<Slider>();
        StrengthText = transform.Find("UpgradesPanel/StrengthText")?.GetComponent<Text>();
        AttackText = transform.Find("UpgradesPanel/AttackText")?.GetComponent<Text>();
        StaminaText = transform.Find("UpgradesPanel/StaminaText")?.GetComponent<Text>();
        AdventurePointsText = transform.Find("UpgradesPanel/AdventurePointsText")?.GetComponent<Text>();
        // Both panels have a child named Back_BTN, and each one is wired to Back_BTNOnClick, which
        // returns to the main menu panel.
        UpgradesBack_BTN = transform.Find("UpgradesPanel/Back_BTN")?.GetComponent<Button>();

        BG_Slider = transform.Find("AudioSettingPanel/BG_Slider")?.GetComponent<Slider>();
        SFX_Slider = transform.Find("AudioSettingPanel/SFX_Slider")?.GetComponent<Slider>();
        AudioSettingBack_BTN = transform.Find("AudioSettingPanel/Back_BTN")?.GetComponent<Button>();
    }

    void Start()
    {
        // Set before the listeners, so the start values are not sent back to the AudioManager.
        BG_Slider.value = audioManager.bgVolume;
        SFX_Slider.value = audioManager.sfxVolume;

        Start_BTN?.onClick.AddListener(Start_BTNOnClick);
        Upgrades_BTN?.onClick.AddListener(Upgrades_BTNOnClick);
        AudioSetting_BTN?.onClick.AddListener(AudioSetting_BTNOnClick);
        Exit_BTN?.onClick.AddListener(Exit_BTNOnClick);

        Strength_BTN?.onClick.AddListener(Strength_BTNOnClick);
        Attack_BTN?.onClick.AddListener(Attack_BTNOnClick);
        Stamina_BTN?.onClick.AddListener(Stamina_BTNOnClick);
        UpgradesBack_BTN?.onClick.AddListener(Back_BTNOnClick);

        // Each slider change from here on goes straight to the audio manager's setter with the new
        // value.
        BG_Slider.onValueChanged.AddListener(audioManager.SetBGVolume);
        SFX_Slider.onValueChanged.AddListener(audioManager.SetSFXVolume);
        AudioSettingBack_BTN?.onClick.AddListener(Back_BTNOnClick);
    }

    public void Start_BTNOnClick()
    {
        PlayerOnClickAudio();
        // Only the game state is set here; whatever the new state does is left to GameManager.
        gameManager.gameState = GameState.GameInit;
    }

    public void Upgrades_BTNOnClick()
    {
        PlayerOnClickAudio();
        ShowMenuPanel(MenuPanelType.UpgradesPanel);
        // The values are refreshed each time the panel opens, so points spent or earned since the
        // last visit show up.
        SetUpgradesValue();
    }

    public void AudioSetting_BTNOnClick()
    {
        PlayerOnClickAudio();
        ShowMenuPanel(MenuPanelType.AudioSettingPanel);
    }

    public void Exit_BTNOnClick()
    {
        PlayerOnClickAudio();
        uiManager.PushPanel<GameExitPanelView>("GameExitPanelView");
    }

    public void Strength_BTNOnClick()
    {
        PlayerOnClickAudio();
        // Redraws after every click whatever AddStrength did, so a click that bought nothing still
        // refreshes the panel.
        playerDataManager.AddStrength();
        SetUpgradesValue();
    }

    public void Attack_BTNOnClick()
    {
        PlayerOnClickAudio();
        playerDataManager.AddAttack();
        SetUpgradesValue();
    }

    public void Stamina_BTNOnClick()
    {
        PlayerOnClickAudio();
        playerDataManager.AddStamina();
        SetUpgradesValue();
    }

    public void Back_BTNOnClick()
    {
        PlayerOnClickAudio();
        ShowMenuPanel(MenuPanelType.MainMenuPanel);
    }

    /// <summary>
    /// 显示指定的子面板，隐藏其余子面板；MapPanel has no child, so it is skipped.
    /// </summary>
    public void ShowMenuPanel(MenuPanelType type)
    {
        // Each enum value is matched to a child of the same name; only the requested one ends up
        // active, so ShowMenuPanel(MenuPanelType.UpgradesPanel) shows UpgradesPanel and hides
        // MainMenuPanel and AudioSettingPanel.
        foreach (MenuPanelType item in System.Enum.GetValues(typeof(MenuPanelType)))
        {
            transform.Find(item.ToString())?.gameObject.SetActive(item == type);
        }
    }

    /// <summary>
    /// 刷新强化面板：each ratio on its slider, each cost and the adventure points in the texts.
    /// </summary>
    public void SetUpgradesValue()
    {
        Strength_Slider.value = playerDataManager.GetStrengthRatio();
        Attack_Slider.value = playerDataManager.GetAttackRatio();
        Stamina_Slider.value = playerDataManager.GetStaminaRatio();
        StrengthText.text = playerDataManager.GetStrengthPoints().ToString();
        AttackText.text = playerDataManager.GetAttackPoints().ToString();
        StaminaText.text = playerDataManager.GetStaminaPoints().ToString();
        AdventurePointsText.text = playerDataManager.GetAdventurePoints().ToString();
    }
}
