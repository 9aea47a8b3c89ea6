/*
 * Static entry point for the notification ad network. InitDap and LoadNotificationAd forward to
 * one bridge chosen on first use: an Android bridge on every platform except the macOS editor, and
 * a do-nothing bridge there. Native results come back through NotificationAdBridgeListenerProxy,
 * which passes them to the static Callback.
 */
using UnityEngine;
using System;
namespace DAP
{
    public sealed class DuAdNetworkForUnity : IDisposable
    {
        public static NotificationCallback Callback;
        /// <summary>
        /// 广告平台初始化
        /// </summary>
        public static void InitDap(string configJson)
        {
            // In the macOS editor InitDap skips the bridge, but LoadNotificationAd still calls it
            // and reaches the empty base methods.
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                DuAdNetworkBridge.Instance.Create(configJson);
            }
        }

        public static void LoadNotificationAd(int sid)
        {
            DuAdNetworkBridge.Instance.LoadNotification(sid);
        }
        
        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="DuAdNetworkForUnity"/> is reclaimed by garbage collection.
        /// </summary>
        ~DuAdNetworkForUnity()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The body is empty, so Dispose only suppresses finalization and the finalizer does
        /// nothing.
        /// </summary>
        private void Dispose(bool iAmBeingCalledFromDisposeAndNotFinalize)
        {
        }
    }

    internal class DuAdNetworkBridge : IDuAdNetworkBridge
    {
        public static readonly IDuAdNetworkBridge Instance;

        internal DuAdNetworkBridge()
        {

        }

        /// <summary>
        /// The static constructor runs once, before Instance is first read, so the platform is
        /// checked a single time.
        /// </summary>
        static DuAdNetworkBridge()
        {
            Instance = createInstance();
        }

        private static IDuAdNetworkBridge createInstance()
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                return new DuAdNetworkBridgeAndroid();
            }
            else
            {
                return new DuAdNetworkBridge();
            }
        }

        public virtual void Create(string configJson)
        {

        }

        public virtual void LoadNotification(int sid)
        {

        }
    }

    internal class NotificationAdBridgeListenerProxy : AndroidJavaProxy
    {
        public NotificationAdBridgeListenerProxy() : 
            base("com.dianxinos.outerads.ad.notification.INotificationCallback") { }

        /// <summary>
        /// Called from Java through the proxied interface. It reads both flags from the result
        /// object and forwards them only if a Callback has been assigned.
        /// </summary>
        void result(AndroidJavaObject adResult)
        {
            bool isSuccessfulView = adResult.Call<bool>("isSuccessfulView");
            bool isCallToActionClicked = adResult.Call<bool>("isCallToActionClicked");
            if (DuAdNetworkForUnity.Callback != null)
            {
                DuAdNetworkForUnity.Callback(isSuccessfulView, isCallToActionClicked);
            }
        }

    }
    
}
