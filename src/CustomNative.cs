using System;
using UnityEngine;

public class CustomNative
{
    public static bool CheckURLScheme(String bundle)
    {
        bool installed = false;

        #if UNITY_ANDROID
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundle);

            installed = launchIntent != null;
        }
        catch (Exception)
        {
        }
        #endif

        return installed;
    }

    public static string GetLocale()
    {
        string locale = "en-US";
        #if UNITY_ANDROID
        AndroidJavaClass localeClass = new AndroidJavaClass("java/util/Locale");

        AndroidJavaObject defaultLocale = localeClass.CallStatic<AndroidJavaObject>("getDefault");

        locale = defaultLocale.Call<string>("toString");
        #endif

        return locale;
     }
    }
