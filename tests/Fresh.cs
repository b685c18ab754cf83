using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh world for each test: the singletons that outlive a world are cleared, no saved data
/// (unless kept), the example's scene, and a second of frames so that the main menu is up.
/// </summary>
public static class Fresh
{
    public static void World(bool keepPrefs = false)
    {
        typeof(MainFacade).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PlayerDataManager.Instance = null;
        UIAdPanelScirpt.Instance = null;
        HedgehogTeam.EasyTouch.EasyTouch.current = null;
        if (!keepPrefs) File.Delete(PlayerPrefs.path);
        UnityEngine.World.New();
        Scene.Build();
        UnityEngine.World.RunFrames(UnityEngine.World.FramesPerSecond);
    }

    /// <summary>A fresh world, a new game, and the camera intro over: Battle.</summary>
    public static void Battle()
    {
        World();
        Do("click MainMenuView/MainMenuPanel/Start_BTN", "wait 4.5");
        Assert.Equal(GameState.Battle, Game.gameState);
    }

    /// <summary>Writes the PlayerPrefs file with this player data text; Saved reads it back.</summary>
    public static void Save(string json) => File.WriteAllText(PlayerPrefs.path, JsonSerializer.Serialize(new Dictionary<string, string> { [PlayerDataManager.svarPrefsName] = json }));
    public static PlayerData Saved() => JsonUtility.FromJson<PlayerData>(JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(PlayerPrefs.path))[PlayerDataManager.svarPrefsName]);

    public static T Manager<T>(string name) where T : class => MainFacade.Instance.GetManager<T>(name);
    public static GameManager Game => Manager<GameManager>("GameManager");
    public static PlayerManager Player => Manager<PlayerManager>("PlayerManager");
    public static PlayerDataManager Data => Manager<PlayerDataManager>("PlayerDataManager");
    public static CameraManager Cam => Manager<CameraManager>("CameraManager");
    public static UIManager UI => Manager<UIManager>("UIManager");
    public static APanelViewBase Top => UI.panelStack.Peek();
    public static GamaPanelView Panel => (GamaPanelView)UI.panelDict["GamePanelView"];
    public static UIAdPanelScirpt Ad => UIAdPanelScirpt.Instance;
    public static string PlayerState => Player.playFSMSystem.currentState.GetType().Name;
    public static GameObject Go(string path) => Host.Resolve(path);
    public static T Get<T>(string path) => Go(path).GetComponent<T>();

    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Do(line);
    }

    /// <summary>Runs the lines and returns what they printed on stdout.</summary>
    public static string Out(params string[] lines) => Out(() => Do(lines));

    public static string Out(Action act)
    {
        TextWriter old = Console.Out;
        var sw = new StringWriter();
        Console.SetOut(sw);
        try { act(); } finally { Console.SetOut(old); }
        return sw.ToString();
    }

    /// <summary>Waits frame by frame until the condition holds (at most 10 s).</summary>
    public static void Until(Func<bool> cond)
    {
        for (int i = 0; i < 300 && !cond(); i++) UnityEngine.World.RunFrames(1);
        Assert.True(cond());
    }

    public static string EnemyState(EnemyManager e) => Host.EnemyState(e);
}
