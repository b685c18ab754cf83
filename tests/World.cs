using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh world for each test: the singletons that outlive a world are cleared, no saved data,
/// the example's scene, and a second of frames so that the main menu is up.
/// </summary>
public static class Fresh
{
    public static void World()
    {
        typeof(MainFacade).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PlayerDataManager.Instance = null;
        UIAdPanelScirpt.Instance = null;
        HedgehogTeam.EasyTouch.EasyTouch.current = null;
        File.Delete(PlayerPrefs.path);
        UnityEngine.World.New();
        Scene.Build();
        UnityEngine.World.RunFrames(UnityEngine.World.FramesPerSecond);
    }

    public static T Manager<T>(string name) where T : class => MainFacade.Instance.GetManager<T>(name);
}
