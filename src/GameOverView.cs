using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameOverView : APanelViewBase
{

    public Button Return_BTN;
    public Button ReStart_BTN;

    public void Awake()
    {
        Return_BTN = transform.Find("Return_BTN")?.GetComponent<Button>();
        ReStart_BTN = transform.Find("ReStart_BTN")?.GetComponent<Button>();
    }
    void Start()
    {

        Return_BTN?.onClick.AddListener(Return_BTNOnClick);
        ReStart_BTN?.onClick.AddListener(ReStart_BTNOnClick);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Return_BTNOnClick()
    {
        PlayerOnClickAudio();
        // Clears the death flag and re-arms hpLowEnable, which GamaPanelView checks before
        // showing the low-HP ad.
        UIAdPanelScirpt.Instance.deathflag = false;
        UIAdPanelScirpt.Instance.hpLowEnable = true;
        gameManager.gameState = GameState.MainMenu;
    }

    public void ReStart_BTNOnClick()
    {
        PlayerOnClickAudio();
        gameManager.gameState = GameState.GameInit;
    }
}
