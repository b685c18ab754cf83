/*
 * Drives the main in-game HUD. Awake binds the stat sliders, joystick and action buttons from
 * fixed child paths, and Start wires their click, pointer and joystick callbacks. OnMessage then
 * reacts to framework messages: food and water messages show or hide the pickup, eat and drink
 * controls, and stat messages go through SetSliderValue, which also throttles the low-stat ad
 * prompts with two counters. Update turns held or clicked buttons into per-frame progress: holding
 * drink adds VP, holding eat fills Eat_Slider until the meal completes, and the teleport button
 * refills its cooldown image. Player input is passed on to inputManager, playerManager,
 * gameManager and audioManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;
using Framework;

//主游戏界面
public class GamaPanelView : APanelViewBase
{
    public Slider HP_Slider;
    public Slider Stamina_Slider;
    public Slider VP_Slider;
    public Slider Thirsty_Slider;
    public Slider Empirical_Slider;
    public Text LeveText;
    public Text EmpiricalText;

    public Transform JoyStickTouch;
    public ETCJoystick etcJoystick;

    public Button Attack_BTN;
    public Button Through_BTN;
    /// <summary>
    /// Teleport cooldown gate: true means Through_BTN can fire; a click sets it false, and Update
    /// sets it back once the button image has refilled.
    /// </summary>
    private bool isClickThrough_BTN =true;
    public Button Jump_BTN;
    public Button Unknow_BTN;

    public Button Pickup_BTN;
    public Button Discard_BTN;
    public Slider Eat_Slider;
    /// <summary>
    /// True while the eat button is held; Update advances Eat_Slider only while this is set, and a
    /// drink press clears it.
    /// </summary>
    private bool isPressEatBtn=false;
    public GameObject Eat_BTN;

    public GameObject Drinking_BTN;
    /// <summary>
    /// True while the drink button is held; Update adds VP on every frame it stays set.
    /// </summary>
    private bool isPressDrinkingBtn = false;
    public GameObject RayCastBg;

    public Button Exit_BTN;


    /// <summary>
    /// Built fresh on every read, so Awake and OnDestroy each pass a list holding the same six
    /// names.
    /// </summary>
    public List<string> MessageList
    {
        get
        {
            List<string> MessageList = new List<string>();
            MessageList.Add(GamaPanelViewNotiConst.PlayerMeetFood);
            MessageList.Add(GamaPanelViewNotiConst.PlayerMeetWater);
            MessageList.Add(GamaPanelViewNotiConst.PlayerLostTarget);
            MessageList.Add(GamaPanelViewNotiConst.SetSliderValue);
            MessageList.Add(GamaPanelViewNotiConst.SetRaycastBgState);
            MessageList.Add(GamaPanelViewNotiConst.SetEmpiricalText);
            return MessageList;
        }
    }

    public void Awake()
    {
        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);

        // Each path is relative to this panel; with ?. a missing child leaves the field null
        // instead of failing at the lookup.
        HP_Slider = transform.Find("Attribute/HP_Slider")?.GetComponent<Slider>();
        Stamina_Slider = transform.Find("Attribute/Stamina_Slider")?.GetComponent<Slider>();
        VP_Slider = transform.Find("Attribute/VP_Slider")?.GetComponent<Slider>();
        Thirsty_Slider = transform.Find("Attribute/Thirsty_Slider")?.GetComponent<Slider>();
        Empirical_Slider = transform.Find("Empirical_Slider")?.GetComponent<Slider>();
        // Both texts are looked up under Empirical_Slider, so these two lines need that slider to
        // have been found.
        LeveText = Empirical_Slider.transform.Find("LeveText")?.GetComponent<Text>();
        EmpiricalText = Empirical_Slider.transform.Find("EmpiricalText")?.GetComponent<Text>();

        JoyStickTouch = transform.Find("JoyStick/JoyStickTouch");
        // Start subscribes to this joystick without a null check, so the EasyJoystick child with
        // an ETCJoystick component is required.
        etcJoystick = transform.Find("EasyJoystick").GetComponent<ETCJoystick>();

        Attack_BTN= transform.Find("Skill/Attack_BTN")?.GetComponent<Button>();
        Through_BTN= transform.Find("Skill/Through_BTN")?.GetComponent<Button>();
        Jump_BTN= transform.Find("Skill/Jump_BTN")?.GetComponent<Button>();
        Unknow_BTN= transform.Find("Skill/Unknow_BTN")?.GetComponent<Button>();

        Pickup_BTN= transform.Find("Skill/Pickup_BTN")?.GetComponent<Button>();
        Discard_BTN= transform.Find("Skill/Discard_BTN")?.GetComponent<Button>();
        Eat_Slider= transform.Find("Skill/Eat_Slider")?.GetComponent<Slider>();
        // Eat_BTN sits under Eat_Slider, so showing or hiding the slider also shows or hides the
        // eat button.
        Eat_BTN =Eat_Slider?.transform.Find("Eat_BTN")?.gameObject;

        Drinking_BTN=transform.Find("Skill/Drinking_BTN")?.gameObject;
        
        RayCastBg=transform.Find("RayCastBg")?.gameObject;

        Exit_BTN= transform.Find("Exit_BTN")?.GetComponent<Button>();
    }
    public override void OnMessage(IMessage message)
    {
        var name = message.Name;
        var body = message.Body;
        switch (name)
        {
            case GamaPanelViewNotiConst.PlayerMeetFood:
                SetPickup_BTNState(true);
                SetEat_SliderState(true);
                break;
            case GamaPanelViewNotiConst.PlayerMeetWater:
                SetDrinking_BTNState(true);
                break;
            // Hides pickup, eat and drink but not Discard_BTN, so an item already picked up can
            // still be dropped after the target is lost.
            case GamaPanelViewNotiConst.PlayerLostTarget:
                SetPickup_BTNState(false);
                SetEat_SliderState(false) ;
                SetDrinking_BTNState(false);
                break;
            case GamaPanelViewNotiConst.SetSliderValue:
                // The body must be an object[] of {slider name, boxed float}; shorter or non-array
                // bodies are ignored, while a value boxed as int or double fails the (float)
                // unboxing cast.
                var list1 = body as object[];
                if (list1 != null && list1.Length > 1)
                {
                    string sliderStr = (string)list1[0];
                    float value = (float)list1[1];
                    SetSliderValue(sliderStr, value);
                }
                break;
            case GamaPanelViewNotiConst.SetRaycastBgState:
                // The body must be a boxed bool.
                SetRaycastBgState((bool)body);
                break;
            case GamaPanelViewNotiConst.SetEmpiricalText:
                // The body is {level text, experience text}, both strings, assigned in that order.
                var list2 = body as object[];
                if (list2 != null && list2.Length > 1)
                {
                    LeveText.text = (string)list2[0];
                    EmpiricalText.text = (string)list2[1];                  
                }
                break;
            default: break;
        }
    }
    /// <summary>
    /// All four food and item controls are hidden before any listener is wired, so they appear only
    /// when a PlayerMeetFood or PlayerMeetWater message or a pickup shows them.
    /// </summary>
    public void Start()
    {
        //sldier初始化
        ButtonStateInit();

        //UI面版事件初始化
        Jump_BTN?.onClick.AddListener(Jump_BTNOnClick);
        Attack_BTN?.onClick.AddListener(Attack_BTNOnClick);
        Through_BTN?.onClick.AddListener(Through_BTNOnClick);
        Unknow_BTN?.onClick.AddListener(Unknow_BTNOnClick);

        Pickup_BTN?.onClick.AddListener(Pickup_BTNOnClick);
        Discard_BTN?.onClick.AddListener(Discard_BTNOnClick);
        Exit_BTN?.onClick.AddListener(Exit_BTNOnClick);

        //创建按钮下压事件
        AddTriggerEvent(Eat_BTN, EventTriggerType.PointerDown, Eat_BTNOnPointerDown);
        // Eat and drink use PointerDown and PointerUp entries rather than onClick because Update
        // needs to know how long each is held.
        AddTriggerEvent(Eat_BTN, EventTriggerType.PointerUp, Eat_BTNOnPointerUp);
        AddTriggerEvent(Drinking_BTN, EventTriggerType.PointerDown, Drinking_BTNOnPointerDown);
        AddTriggerEvent(Drinking_BTN, EventTriggerType.PointerUp, Drinking_BTNPointerUp);

        // Each move forwards the stick vector to inputManager; onMoveEnd sends Vector2.zero so
        // movement stops when the stick is released.
        etcJoystick.onMove.AddListener(ETJoystickMoveHandler);
        etcJoystick.onMoveEnd.AddListener(ETJoystickEndHandler);
    }
    public void Update()
    {
        if (isPressDrinkingBtn)
        {
            // Adds 10 VP per second of holding; at 0.02 s per frame that is 0.2 per frame.
            playerDataManager.AddVP(10*Time.deltaTime);
        }
        if (isPressEatBtn)
        {
            // Progress counts seconds of holding: at 0.02 s per frame the value passes 0.99 on the
            // 50th frame (50 × 0.02 = 1.0).
            Eat_Slider.value += Time.deltaTime;
            // On completion the slider and flag are reset and all food buttons are hidden before
            // PlayerEatDone runs.
            if (Eat_Slider.value > 0.99f)
            {
                Eat_Slider.value = 0;
                isPressEatBtn = false;
                ButtonStateInit();
                playerManager.PlayerEatDone();
            }
        }
        if (!isClickThrough_BTN)
        {
            // Refills at 0.08 per second, so from 0 the 0.98 threshold is passed after about 12.25
            // s of game time (0.98 / 0.08); with Time.timeScale at 0 nothing refills.
            Through_BTN.GetComponent<Image>().fillAmount += Time.deltaTime*0.08f;
            if (Through_BTN.GetComponent<Image>().fillAmount > 0.98f)
            {
                // Snaps the image to full once the cooldown is over.
                Through_BTN.GetComponent<Image>().fillAmount = 1;
                isClickThrough_BTN = true;
            }
        }
    }

    #region UI处理事件
    //摇杆操作事件
    public void ETJoystickMoveHandler(Vector2 moveValue)
    {
        inputManager.SetValue(moveValue);
    }
    //摇杆结束操作事件
    public void ETJoystickEndHandler()
    {
        inputManager.SetValue(Vector2.zero);
    }
    //跳跃按钮点击事件
    public void Jump_BTNOnClick()
    {
        playerManager.PlayerJump();      
    }
    //攻击按钮点击事件
    public void Attack_BTNOnClick()
    {
        playerManager.PlayerAttack();    
    }

    public void Through_BTNOnClick()
    {
        // Clicks during cooldown are ignored; a click that goes through empties the fill image for
        // Update to refill and moves the player via gameManager.
        if (isClickThrough_BTN)
        {
            audioManager.PlaySFX("Portal-Sound");
            isClickThrough_BTN = false;
            Through_BTN.GetComponent<Image>().fillAmount = 0;
            gameManager.PlayerRandomPosition();
        }      
    }
    public void Unknow_BTNOnClick()
    { 
        
    }
    /// <summary>
    /// Hides pickup and eat and shows Discard_BTN in their place.
    /// </summary>
    public void Pickup_BTNOnClick()
    {
        audioManager.PlaySFX("Player-Food-Pickup");
        playerManager.PlayerPickup();
        SetPickup_BTNState(false) ;
        SetEat_SliderState(false);
        SetDiscard_BTNState(true);
    }

    public void Discard_BTNOnClick()
    {
        audioManager.PlaySFX("Player-Food-Drop");
        playerManager.PlayerDiscard();
        SetDiscard_BTNState(false);
    }

    public void Exit_BTNOnClick()
    {
        PlayerOnClickAudio();
        // Freezing game time also halts the Update-driven cooldown and eat progress, since
        // Time.deltaTime is 0 while timeScale is 0.
        Time.timeScale = 0;
        AdvertisingSystem.ADShowNative();
        uiManager.PushPanel<PausePanelView>("PausePanelView");
    }
    //属性操作方法
    public void SetSliderValue(string sliderName, float value)
    {
        // Dispatches on the slider name; unknown names are ignored.
        switch (sliderName)
        {
            case "HP":
                HP_Slider.value = value;
                // The low-HP ad runs only while the ad panel's hpLowEnable flag is set.
                // GameOverView sets it to true when returning to the menu.
                if (value<=0.5f&&UIAdPanelScirpt.Instance.hpLowEnable)
                {
                    UIAdPanelScirpt.Instance.HPLow();
                }
                break;
            case "Stamina":
                Stamina_Slider.value = value;
                break;
            case "VP":
                VP_Slider.value = value;
                // At or below 0.3, VPLow runs only when vpLowCount is 0 or 13. vpLowCount grows
                // by one for each VP update received in that range and starts again after 13.
                if (value <= 0.3f)
                {
                    if (vpLowCount == 0 || vpLowCount == 13)
                    {
                        UIAdPanelScirpt.Instance.VPLow();
                        if (vpLowCount == 13)
                        {
                            vpLowCount = 0;
                        }
                    }
                    vpLowCount++;
                }
                break;
            case "Thirsty":
                Thirsty_Slider.value = value;
                // Thirst works the same way with a 0.35 threshold, counts 0 or 12 (starting again
                // after 12), and its own counter thirstyLowCount.
                if (Thirsty_Slider.value <= 0.35f)
                {
                    if (thirstyLowCount == 0 || thirstyLowCount == 12)
                    {
                        UIAdPanelScirpt.Instance.ThirstyLow();
                        if (thirstyLowCount == 12)
                        {
                            thirstyLowCount = 0;
                        }
                    }
                    thirstyLowCount++;
                }
                break;
            case "Empirical":
                Empirical_Slider.value = value;
                break;
            case "Eat":
                Eat_Slider.value = value;
                break;
            default:  break;
        }
    }
    /// <summary>
    /// Neither counter is reset when the stat rises back above its threshold, so the cycle resumes
    /// where it left off; VPLow fires on the 1st, 14th and 27th low-VP updates and so on.
    /// </summary>
    private int vpLowCount;
    /// <summary>
    /// Same scheme for thirst: ThirstyLow fires on the 1st, 13th and 25th low-thirst updates.
    /// </summary>
    private int thirstyLowCount;
    /// <summary>
    /// Starts the eat hold; Update then fills Eat_Slider and finishes the meal unless PointerUp
    /// arrives first.
    /// </summary>
    public void Eat_BTNOnPointerDown(BaseEventData data)
    {
        audioManager.PlaySFX("Eat-Sound");
        playerManager.PlayerEating();
        isPressEatBtn = true;
    }
    public void Eat_BTNOnPointerUp(BaseEventData data)
    {
        // Releasing before completion discards all progress, so the button must be held
        // continuously.
        Eat_Slider.value = 0;
        playerManager.PlayerIdle();
        isPressEatBtn = false;
    }

    public void Drinking_BTNOnPointerDown(BaseEventData data)
    {
        audioManager.PlaySFX("Drink-Sound"); 
        playerManager.PlayerEating();
        isPressDrinkingBtn = true;
        // Pressing drink stops eat progress from advancing, though Eat_Slider keeps its value
        // until a pointer up zeroes it.
        isPressEatBtn = false;
    }
    public void Drinking_BTNPointerUp(BaseEventData data)
    {
        // Also zeroes Eat_Slider, clearing progress left by an eat hold that drinking interrupted.
        Eat_Slider.value = 0;
        playerManager.PlayerIdle();
        isPressDrinkingBtn = false;
    }

    public void SetRaycastBgState(bool state)
    {
        RayCastBg.SetActive(state);
    }

    /// <summary>
    /// Hides the pickup, discard, eat and drink controls; called from Start and after a finished
    /// meal.
    /// </summary>
    public void ButtonStateInit()
    {
        SetPickup_BTNState(false);
        SetDiscard_BTNState(false);
        SetEat_SliderState(false);
        SetDrinking_BTNState(false);
    }

    public void SetPickup_BTNState(bool State)
    {
        Pickup_BTN.gameObject.SetActive(State);
    }
    public void SetDiscard_BTNState(bool State)
    {
        Discard_BTN.gameObject.SetActive(State);
    }
    public void SetEat_SliderState(bool State)
    {
        Eat_Slider.gameObject.SetActive(State);
    }
    public void SetDrinking_BTNState(bool State)
    {
        Drinking_BTN.gameObject.SetActive(State);
    }
    #endregion
    //创建自己的事件类型
    public void AddTriggerEvent(GameObject obj, EventTriggerType eventID, UnityAction<BaseEventData> callback)
    {
        // obj must already carry an EventTrigger component; each call appends a new entry, so
        // adding the same callback twice makes it run twice.
        EventTrigger trigger = obj.GetComponent<EventTrigger>();
        //Entry就是一个事件类型和回调的封装
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = eventID;
        entry.callback.AddListener(callback);
        trigger.triggers.Add(entry);
    }
    public void OnDestroy()
    {
        // Unregisters the same message names that Awake registered.
        RemoveMessage(this, MessageList);

    }
}
