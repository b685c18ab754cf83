/*
 * Pause panel: Awake finds its two buttons by child name and Start wires them; Continue restarts
 * time and pops the panel, and Return sets the game state to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

//暂停界面
public class PausePanelView : APanelViewBase
{
    public Button Continue_BTN;
    public Button Return_BTN;

    public void Awake()
    {
        // A missing child leaves its button null, and Start then leaves it unwired.
        Continue_BTN = transform.Find("Continue_BTN")?.GetComponent<Button>();
        Return_BTN = transform.Find("Return_BTN")?.GetComponent<Button>();
    }

    void Start()
    {
        Continue_BTN?.onClick.AddListener(Continue_BTNOnClick);
        Return_BTN?.onClick.AddListener(Return_BTNOnClick);
    }

    public void Continue_BTNOnClick()
    {
        PlayerOnClickAudio();
        // GamaPanelView's Exit_BTN stopped time; it runs again once the pause panel is gone.
        Time.timeScale = 1;
        uiManager.PopPanel();
    }

    public void Return_BTNOnClick()
    {
        PlayerOnClickAudio();
        gameManager.gameState = GameState.MainMenu;
    }
}
