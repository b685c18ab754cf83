/*
 * Static bridge from Unity to the current Android activity: each method looks up
 * UnityPlayer.currentActivity through JNI and invokes one Java method on it by name. All but
 * ADShowQuit first write their own name to the Unity log. ADShowAward is the only one that passes
 * an argument. The Java names mostly match the C# names, but ADShowCpVideoAd calls "ShowCpVideoAd"
 * and ADShowMoreExciting calls "MoreExciting". No state is kept between calls, so they can be made
 * in any order.
 */
using UnityEngine;

using System.Collections.Generic ;//引入命名空间，调用字典方法用的
using System;

public class AdvertisingSystem
{
    //测试
    public static void ADShowTable()
	{
		Debug.Log("ADShowTable");
		// Any exception from the class lookup, the activity fetch or the Java call is caught and
		// dropped. The caller gets no result and no error. Every method in this class follows the
		// same pattern.
		try
		{
			// The stacked using blocks release both JNI references when the call finishes,
			// including when it throws.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				jo.Call ("ADShowTable");
			}
		}
		catch (Exception e)	
		{
	
		}
	}

    //场景本地
	public static void ADShowSceneNative()
	{
		Debug.Log("ADShowSceneNative");
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				jo.Call ("ADShowSceneNative");
			}
		}
		catch (Exception e)	
		{
			
		}
	}

    //本地
	public static void ADShowNative()
	{
		Debug.Log("ADShowNative");
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				jo.Call ("ADShowNative");
			}
		}
		catch (Exception e)	
		{
			
		}
	}

    //视频
	public static void ADShowCpVideoAd(){
		Debug.Log("ADShowCpVideoAd");
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				jo.Call ("ShowCpVideoAd");
			}
		}
		catch (Exception e)	
		{
			
		}
	}

    //退出推荐应用
	public static void ADShowQuit()
	{
		// Unlike the other methods here, this one writes no log line before the call.
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				jo.Call ("ADShowQuit");
			}
		}
		catch (Exception e)	
		{
			
		}
	}

    //更多精彩
	public static void ADShowMoreExciting()
	{
		Debug.Log("ADShowMoreExciting");
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				jo.Call ("MoreExciting");
			}
		}
		catch (Exception e)	
		{

		}
	}

    public static void ADShowMobileType()
    {
        Debug.Log("ADShowMobileType");
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ADShowMobileType");
            }
        }
        catch (Exception e)
        {

        }
    }

	public static void ADShowAward(string award)
	{
		Debug.Log("ADShowAward:" + award);
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
                // award is passed through as a single Java string argument;
                // UIAdPanelScirpt.CloseHintPanel sends "1".
                jo.Call ("ADShowAward" ,award );
            }
		}
		catch (Exception e)	
		{
			
		}
	}

	public static void YinSiZhengCe()
	{
		Debug.Log("YinSiZhengCe");
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				jo.Call ("YinSiZhengCe");
			}
		}
		catch (Exception e)	
		{
			
		}
	}
}
