/*
 * Confirms or cancels leaving the game: both buttons play the click sound and set Time.timeScale
 * back to 1, then Cancel pops this panel while Enter shows the quit ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameExitPanelView : APanelViewBase
{
    public Button Cancel_BTN;
    public Button Enter_BTN;
    public void Awake()
    {
        Cancel_BTN= transform.Find("Cancel_BTN")?.GetComponent<Button>();
        Enter_BTN = transform.Find("Enter_BTN")?.GetComponent<Button>();
    }

    void Start()
    {
        Cancel_BTN?.onClick.AddListener(Cancel_BTNOnClick);
        Enter_BTN?.onClick.AddListener(Enter_BTNOnClick);
    }
    public void Cancel_BTNOnClick()
    {
        PlayerOnClickAudio();
        Time.timeScale = 1;
        uiManager.PopPanel();
    }
    public void Enter_BTNOnClick()
    {
        PlayerOnClickAudio();
        Time.timeScale = 1;
        AdvertisingSystem.ADShowQuit();
    }
}
