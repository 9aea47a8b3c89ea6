/*
 * Passes ad setup and notification-ad loads from Unity to the Java SDK through JNI. Create gives
 * the SDK's static init the application context and the config JSON. LoadNotification asks for a
 * notification ad by slot id, with a new listener proxy on each call.
 */
using UnityEngine;

namespace DAP
{
    /// <summary>
    /// The ad network bridge on Android: hands the config and notification requests to the Java SDK.
    /// </summary>
    internal class DuAdNetworkBridgeAndroid : DuAdNetworkBridge
    {
        public override void Create(string configJson)
        {
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Init receives the application context rather than the activity.
            AndroidJavaObject applicationContext = activity.Call<AndroidJavaObject>("getApplicationContext");
            AndroidJavaClass bridge = new AndroidJavaClass("com.duapps.ad.base.DuAdNetwork");
            bridge.CallStatic("init", applicationContext, configJson);
        }

        public override void LoadNotification(int sid)
        {
            AndroidJavaClass bridge = new AndroidJavaClass("com.duapps.ad.base.DuAdNetwork");
            bridge.CallStatic("loadNotification", sid, new NotificationAdBridgeListenerProxy());
        }
    }
}
