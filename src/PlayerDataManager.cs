/*
 * Keeps the player's live gauges (HP, Stamina, VP, Thirsty) in fields, and keeps the persistent
 * stats in a PlayerData object saved as JSON under one PlayerPrefs key. Each gauge change clamps
 * the value, then sends SetSliderValue through the facade with the gauge as a fraction of its
 * maximum. Each decrease ends in PlayerDeath, which hands a zero value on to playerManager. While
 * SetInGame(true) holds, Environmental drains VP and Thirsty once a second. Experience sets the
 * level, and adventure points buy strength, attack and stamina upgrade levels whose cost doubles
 * per level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerDataManager : MangerBase
{
    public const string svarPrefsName = "PLAYERPREFS_PLAYERDATA";

    public PlayerData playerData;

    // 是否已经开始游戏
    private bool isInGame;

    public float HP;
    public float Stamina;
    public float VP;
    public float Thirsty;
    public float Empirical;
    public static PlayerDataManager Instance;

    /// <summary>
    /// InitPlayerData runs before Instance is set, and only the first instance to wake becomes
    /// Instance; a later one still loads its own data.
    /// </summary>
    public void Awake()
    {
        InitPlayerData();
        if (Instance == null)
        {
            Instance = this;
        }
    }
    public void Start()
    {
        // Environmental is found by its string name, so renaming that method stops the
        // once-a-second drain without any compile error.
        InvokeRepeating("Environmental", 1, 1);
    }
    /// <summary>
    /// 环境对角色的影响
    /// </summary>
    public void Environmental()
    {
        // With default maxima of 100, VP and Thirsty start at 80. Thirsty falls 1.4 per tick and
        // reaches 0 on the 58th tick (80 - 58 x 1.4 is below 0, then clamped). VP reaches 0 on the
        // 80th tick. Each Sub call then triggers PlayerDeath.
        if (isInGame == true)
        {
            SubVP(1);
            SubThirsty(1.4f);
        }
    }
    public void SetInGame(bool state)
    {
        this.isInGame = state;
    }
    //初始化玩家数据
    public void InitPlayerData()
    {
        // Loading happens only when no PlayerData is present. A missing key, an empty string or a
        // null result from JsonUtility all fall back to a fresh PlayerData with constructor
        // defaults.
        if (playerData == null)
        {
            if (PlayerPrefs.HasKey(svarPrefsName))
            {
                string json = PlayerPrefs.GetString(svarPrefsName);
                if (!string.IsNullOrEmpty(json))
                {
                    playerData = JsonUtility.FromJson<PlayerData>(json);
                    if (playerData != null)
                    {
                        return;
                    }
                }
            }
            playerData = new PlayerData();
            return;
        }
    }

    /// <summary>
    /// 保存玩家数据
    /// </summary>
    public void SavePlayerData()
    {
        // Only PlayerData is stored. The live gauge fields of this class are not part of it, and
        // InitPlayerProperty sets them again.
        string playerDataJsonString = JsonUtility.ToJson(playerData);

        PlayerPrefs.SetString(svarPrefsName, playerDataJsonString);
    }

    public void OnApplicationQuit()
    {
        SavePlayerData();
    }

    /// <summary>
    /// 初始化玩家属性
    /// </summary>
    public void InitPlayerProperty()
    {
        StartCoroutine(InitProperty());
    }

    IEnumerator InitProperty()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // HP and Stamina start full, while VP and Thirsty start at 80% of their maxima, e.g. 80 of
        // 100. This happens only after three frames have ended.
        HP = playerData.hp_Max;
        Stamina = playerData.stamina_Max;
        VP = playerData.vp_Max * 0.800f;
        Thirsty = playerData.thirsty_Max * 0.800f;

        SetSliderValue("HP", HP / playerData.hp_Max);
        SetSliderValue("Stamina", Stamina / playerData.stamina_Max);
        SetSliderValue("VP", VP / playerData.vp_Max);
        SetSliderValue("Thirsty", Thirsty / playerData.thirsty_Max);
        // The Empirical slider shows progress toward the cap of leve x 1000: 1500 experience at
        // level 2 gives 1500 / 2000 = 0.75. The text puts the cap first, as 2000/1500.
        SetSliderValue("Empirical", playerData.empirical / (playerData.leve * 1000));

        string text = (playerData.leve * 1000).ToString() + "/" + playerData.empirical.ToString();
        facade.SendMessageCommand(GamaPanelViewNotiConst.SetEmpiricalText, playerData.leve.ToString(), text);
    }

    /// <summary>
    /// Every gauge update in this class goes through here, naming the slider HP, Stamina, VP,
    /// Thirsty or Empirical.
    /// </summary>
    public void SetSliderValue(string sliderName, float value)
    {
        facade.SendMessageCommand(GamaPanelViewNotiConst.SetSliderValue, sliderName, value);
    }

    /// <summary>
    /// Refills HP to its maximum, unlike the Add methods that take a value, which add and then
    /// clamp.
    /// </summary>
    public void AddHP()
    {
        HP = playerData.hp_Max;
        SetSliderValue("HP", HP / playerData.hp_Max);
    }

    /// <summary>
    /// Defaults to 10 damage. HP is clamped at 0 before the slider update, and PlayerDeath acts
    /// once HP is 0.
    /// </summary>
    public void SubHP(float Value = 10)
    {
        HP -= Value;
        if (HP < 0)
        {
            HP = 0;
        }
        SetSliderValue("HP", HP / playerData.hp_Max);
        PlayerDeath(HP);
    }

    /// <summary>
    /// Adds to the live Stamina gauge. The parameterless AddStamina further down instead buys a
    /// stamina upgrade level.
    /// </summary>
    public void AddStamina(float Value)
    {
        Stamina += Value;
        if (Stamina > playerData.stamina_Max)
        {
            Stamina = playerData.stamina_Max;
        }
        SetSliderValue("Stamina", Stamina / playerData.stamina_Max);
    }

    public void SubStamina(float Value)
    {
        Stamina -= Value;
        if (Stamina < 0)
        {
            Stamina = 0;
        }
        SetSliderValue("Stamina", Stamina / playerData.stamina_Max);
        PlayerDeath(Stamina);
    }

    public void AddVP(float Value)
    {
        VP += Value;
        if (VP > playerData.vp_Max)
        {
            VP = playerData.vp_Max;
        }
        SetSliderValue("VP", VP / playerData.vp_Max);
    }

    public void AddVP()
    {
        VP = playerData.vp_Max;
        SetSliderValue("VP", VP / playerData.vp_Max);
    }

    public void SubVP(float Value)
    {
        VP -= Value;
        if (VP < 0)
        {
            VP = 0;
        }
        SetSliderValue("VP", VP / playerData.vp_Max);
        PlayerDeath(VP);
    }

    public void AddThirsty(float Value)
    {
        Thirsty += Value;
        if (Thirsty > playerData.thirsty_Max)
        {
            Thirsty = playerData.thirsty_Max;
        }
        SetSliderValue("Thirsty", Thirsty / playerData.thirsty_Max);
    }

    /// <summary>
    /// Sets Thirsty to its maximum; PlayerManager.PlayerEatDone calls this after eating.
    /// </summary>
    public void AddThirsty()
    {
        Thirsty = playerData.thirsty_Max;
        SetSliderValue("Thirsty", Thirsty / playerData.thirsty_Max);
    }

    /// <summary>
    /// As with the other Sub methods, PlayerDeath runs after every call, so it repeats each tick
    /// once Thirsty sits at 0. PlayerManager ignores the repeats once the player is in the death
    /// state.
    /// </summary>
    public void SubThirsty(float Value)
    {
        Thirsty -= Value;
        if (Thirsty < 0)
        {
            Thirsty = 0;
        }
        SetSliderValue("Thirsty", Thirsty / playerData.thirsty_Max);
        PlayerDeath(Thirsty);
    }

    /// <summary>
    /// Saving happens before the addition, so stored data holds the previous experience until a
    /// later save. The level is recomputed as ceil(empirical / 1000). For example, 900 plus 200
    /// gives 1100 and level 2, so the level-up sound plays and the upgrade panel opens. Exactly
    /// 1000 is still level 1.
    /// </summary>
    public void AddEmpirical(float value)
    {
        SavePlayerData();
        playerData.empirical += value;
        float tempLevel = playerData.leve;
        playerData.leve = (int)Math.Ceiling(playerData.empirical / 1000.0f);

        /// 升级 
        if (playerData.leve > tempLevel)
        {
            audioManager.PlaySFX("Level-Up");
            UIAdPanelScirpt.Instance.UpgradePanel.SetActive(true);
        }

        SetSliderValue("Empirical", playerData.empirical / (playerData.leve * 1000));


        string text = (playerData.leve * 1000).ToString() + "/" + playerData.empirical.ToString();
        facade.SendMessageCommand(GamaPanelViewNotiConst.SetEmpiricalText, playerData.leve.ToString(),text );
    }

    public void PlayerDeath(float value)
    {
        if (value <= 0)
        {
            playerManager.PlayerDeath();
        }
    }

    /// <summary>
    /// Damage is attack plus strength, which is 20 with the defaults. The strengthUI and attackUI
    /// levels bought below are not read here.
    /// </summary>
    public float GetDamage()
    {
        return playerData.attack + playerData.strength;
    }

    /// <summary>
    /// Saving happens first, so the added points are stored only on a later save.
    /// </summary>
    public void AddAdventurePoints(float value)
    {
        SavePlayerData();
        playerData.adventurePoints += value;
    }
    public float GetAdventurePoints()
    {
        return playerData.adventurePoints;
    }
//==================================================================================================
/// 强化相关
//==================================================================================================
///
    public float GetStrengthRatio()
    {
        // Upgrade progress as a fraction of the cap, e.g. 2 of 8 gives 0.25.
        return playerData.strengthUI / playerData.strengthUI_Max;
    }

    public float GetAttackRatio()
    {
        return playerData.attackUI / playerData.attackUI_Max;
    }

    /// <summary>
    /// Reads staminaUI against staminaPowerUI_Max, the same cap that the parameterless AddStamina
    /// checks.
    /// </summary>
    public float GetStaminaRatio()
    {
        return playerData.staminaUI / playerData.staminaPowerUI_Max;
    }

    /// <summary>
    /// The cost doubles per level: level 0 costs 2^1 x 100 = 200, level 1 costs 400 and level 7
    /// costs 25600.
    /// </summary>
    public int GetStrengthPoints()
    {
        return (int)Math.Pow(2, playerData.strengthUI + 1) * 100;
    }

    public int GetAttackPoints()
    {
        return (int)Math.Pow(2, playerData.attackUI + 1) * 100;
    }

    public int GetStaminaPoints()
    {
        return (int)Math.Pow(2, playerData.staminaUI + 1) * 100;
    }

    /// <summary>
    /// Data is saved before the purchase, so the spent points and new level are stored only on a
    /// later save. The funds check runs before the cap check, so a capped player without enough
    /// points sees the funds message.
    /// </summary>
    public void AddStrength()
    {
        SavePlayerData();
        if (GetAdventurePoints() < GetStrengthPoints())
        {
            Debug.Log("金钱不足！");
            // Pushing the hint panel first lets UIManager load it if needed before SetHitMessage
            // is sent.
            uiManager.PushPanel<HintPanelView>("HintPanelView");
            facade.SendMessageCommand(HintPanelViewNotiConst.SetHitMessage, "没有足够的冒险点数购买此道具！");
            return;
        }

        if (playerData.strengthUI == playerData.strengthUI_Max)
        {

            Debug.Log("已经达到上限！");
            uiManager.PushPanel<HintPanelView>("HintPanelView");
            facade.SendMessageCommand(HintPanelViewNotiConst.SetHitMessage, "已经达到上限！");
            return;
        }
        // The cost is read before the level rises: with 300 points at level 0, 200 is spent,
        // leaving 100 points and level 1.
        playerData.adventurePoints -= GetStrengthPoints();
        playerData.strengthUI += 1;
    }

    /// <summary>
    /// 添加攻击
    /// </summary>
    public void AddAttack()
    {
        // Same order and checks as AddStrength, using the attack cost and attackUI_Max.
        SavePlayerData();
        if (GetAdventurePoints() < GetAttackPoints())
        {
            Debug.Log("金钱不足！");
            uiManager.PushPanel<HintPanelView>("HintPanelView");
            facade.SendMessageCommand(HintPanelViewNotiConst.SetHitMessage, "没有足够的冒险点数购买此道具！");
            return;
        }
        if (playerData.attackUI == playerData.attackUI_Max)
        {
            Debug.Log("已经达到上限！");
            uiManager.PushPanel<HintPanelView>("HintPanelView");
            facade.SendMessageCommand(HintPanelViewNotiConst.SetHitMessage, "已经达到上限！");
            return;
        }
        playerData.adventurePoints -= GetAttackPoints();
        playerData.attackUI += 1;
    }
    /// <summary>
    /// 加体力
    /// </summary>
    public void AddStamina()
    {
        SavePlayerData();
        if (GetAdventurePoints() < GetStaminaPoints())
        {
            Debug.Log("金钱不足！");
            uiManager.PushPanel<HintPanelView>("HintPanelView");
            facade.SendMessageCommand(HintPanelViewNotiConst.SetHitMessage, "没有足够的冒险点数购买此道具！");
            return;
        }

        // Here the cap compared against staminaUI is staminaPowerUI_Max.
        if (playerData.staminaUI == playerData.staminaPowerUI_Max)
        {
            Debug.Log("已经达到上限！");
            uiManager.PushPanel<HintPanelView>("HintPanelView");
            facade.SendMessageCommand(HintPanelViewNotiConst.SetHitMessage, "已经达到上限！");
            return;
        }
        playerData.adventurePoints -= GetStaminaPoints();
        playerData.staminaUI += 1;
    }
//==================================================================================================
}

/// <summary>
/// 玩家储存数据
/// </summary>
[System.Serializable]
public class PlayerData
{
    public float hp_Max;  //  血量
    public float stamina_Max;  //  体力
    public float vp_Max;  //  精神
    public float thirsty_Max;  //  口渴

    public float adventurePoints;

    public int leve;  //  等级
    public float empirical;  //  经验

    public string name; //  角色名
    public int characterID;
    public int pattern;
    public int shriek;

    /// 面板数值系统 
    public float strengthUI_Max;
    public float attackUI_Max;
    public float staminaPowerUI_Max;

    public float strengthUI;  //  力量 
    public float attackUI;  //  攻击
    public float staminaUI;  //  体力

    /// 实际数值系统
    public float strength;  //  力量     数值     面板
    public float attack; // 攻击      数值     面板
    public float staminaPower;  //  体力     数值     面板

    // 设置
    public float volume;  // 音量
    public float sfx; // 音效

    public float score; // 分数   
    public float best; // 最佳   
    public float totalVictories; // 总胜利次数   统计合法

    /// <summary>
    /// These defaults apply when no saved JSON exists. Each gauge maximum is 100, the level starts
    /// at 1, and each upgrade track starts at 0 with a cap of 8. Base strength and attack are 10.
    /// </summary>
    public PlayerData()
    {
        hp_Max = 100;  //  血量
        stamina_Max = 100;  //  体力
        vp_Max = 100;  //  精神
        thirsty_Max = 100;  //  口渴

        adventurePoints = 0;  //  冒险点数

        leve = 1;  //  等级
        empirical = 0;  //  经验
        name = "";
        characterID = 0;
        pattern = 0;
        shriek = 0;
        strengthUI_Max = 8;  //  力量  --  攻击  --  体力

        attackUI_Max = 8;  //  力量  --  攻击  --  体力

        staminaPowerUI_Max = 8;

        strengthUI = 0;  //  力量 
        attackUI = 0;  //  攻击
        staminaPower = 0;  //  体力

        strength = 10;  //  力量 
        attack = 10;  //  攻击
        staminaPower = 100;  //  体力


        volume = 1;
        sfx = 1;

        score = 0;
        best = 0;
        totalVictories = 0;
    }
}
