/*
 * Holds the single video SDK bridge, picked once by the static constructor. It is the Android
 * subclass on every platform but the macOS editor, and otherwise this class, whose create does
 * nothing.
 */
using UnityEngine;

namespace DAP
{
    internal class DuVideoAdSDKBridge : IDuVideoAdSDKBridge
    {
        public static readonly IDuVideoAdSDKBridge Instance;

        internal DuVideoAdSDKBridge()
        {

        }

        static DuVideoAdSDKBridge()
        {
            Instance = createInstance();
        }

        private static IDuVideoAdSDKBridge createInstance()
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                return new DuVideoSDKBridgeAndroid();
            }
            else
            {
                return new DuVideoAdSDKBridge();
            }
        }

        public virtual void create(string configJson)
        {

        }
    }
}
