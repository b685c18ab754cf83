// Stand-in for the Android activity and its ad SDK, reached from AdvertisingSystem through
// AndroidJavaClass("com.unity3d.player.UnityPlayer").currentActivity: it shows no ad, it prints
// each call; a rewarded video reports back to the scene's UIAdPanel at once, and quitting quits.
using System;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

        /// <summary>Sends a message from the Java side to a scene object's behaviours.</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject.Find(objectName)?.SendMessage(methodName, message);
        }
    }

    public class UnityPlayerActivity
    {
        static void Print(string call) => Console.WriteLine("Activity: " + call);

        public void ADShowTable() => Print(nameof(ADShowTable));
        public void ADShowSceneNative() => Print(nameof(ADShowSceneNative));
        public void ADShowNative() => Print(nameof(ADShowNative));
        public void ShowCpVideoAd() => Print(nameof(ShowCpVideoAd));
        public void MoreExciting() => Print(nameof(MoreExciting));
        public void ADShowMobileType() => Print(nameof(ADShowMobileType));
        public void YinSiZhengCe() => Print(nameof(YinSiZhengCe));

        /// <summary>The video counts as watched: the reward goes back through Call_back.</summary>
        public void ADShowAward(string award)
        {
            Print(nameof(ADShowAward) + " " + award);
            UnityPlayer.UnitySendMessage("UIAdPanel", "Call_back", award);
        }

        public void ADShowQuit()
        {
            Print(nameof(ADShowQuit));
            Application.Quit();
        }
    }
}
