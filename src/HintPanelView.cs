/*
 * Shows a hint text panel: a SetHitMessage message puts its string body into HitText, and
 * Enter_BTN plays the click sound and pops this panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static UnityEngine.EventSystems.EventTrigger;
using Framework;

public class HintPanelViewNotiConst
{
    /// <summary>
    /// Name registered in Awake and matched in OnMessage; the body sent with it must be a string.
    /// </summary>
    public const string SetHitMessage = "SetHitMessage";
}
//占位物界面
public class HintPanelView : APanelViewBase
{
    public Text HitText;
    public Button Enter_BTN;
    public List<string> MessageList
    {
        get
        {
            List<string> MessageList = new List<string>();
            MessageList.Add(HintPanelViewNotiConst.SetHitMessage);
            return MessageList;
        }
    }
    public void Awake()
    {
        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);

        // These lookups have no null checks, so both children must exist for Awake to complete.
        HitText = transform.Find("HitText").GetComponent<Text>();
        Enter_BTN = transform.Find("Enter_BTN").GetComponent<Button>();

    }
    public override void OnMessage(IMessage message)
    {
        var name = message.Name;
        var body = message.Body;
        switch (name)
        {
            case HintPanelViewNotiConst.SetHitMessage:
                // A body that is not a string fails this cast.
                SetHitMessage((string)body);
                break;
            default:
                break;
        }
    }
    public void Start()
    {
        Enter_BTN.onClick.AddListener(Enter_BTNOnClick);
    }

    public void Enter_BTNOnClick()
    {
        PlayerOnClickAudio();
        uiManager.PopPanel(); 
    }

    public void SetHitMessage(string message)
    {
        HitText.text = message;
    }
}
