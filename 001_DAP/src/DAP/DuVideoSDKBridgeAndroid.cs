/*
 * Initializes the native video ad SDK on Android by getting the current activity from UnityPlayer
 * and taking its application context. That context and the config JSON are then passed to the
 * SDK's static init.
 */
using UnityEngine;

namespace DAP
{
    internal class DuVideoSDKBridgeAndroid : DuVideoAdSDKBridge
    {

        public DuVideoSDKBridgeAndroid()
        {
        }

        public override void create(string configJson)
        {
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject applicationContext = activity.Call<AndroidJavaObject>("getApplicationContext");
            AndroidJavaClass bridge_DuVideoAd = new AndroidJavaClass("com.duapps.ad.video.DuVideoAdSDK");
            bridge_DuVideoAd.CallStatic("init", applicationContext, configJson);
        }

    }
}
