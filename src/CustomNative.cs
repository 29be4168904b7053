using System;
using UnityEngine;

public class CustomNative
{
    public static bool CheckURLScheme(String bundle)
    {
        bool installed = false;

        #if UNITY_ANDROID
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundle);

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
        AndroidJavaClass cls_Local = new AndroidJavaClass("java/util/Locale");

        AndroidJavaObject obj_Local = cls_Local.CallStatic<AndroidJavaObject>("getDefault");

        locale = obj_Local.Call<string>("toString");
        #endif

        return locale;
     }
    }
