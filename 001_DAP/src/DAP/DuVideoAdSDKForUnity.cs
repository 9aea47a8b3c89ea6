using UnityEngine;
using System;
namespace DAP
{
    /// <summary>
    /// Static entry for starting the video SDK. Dispose holds nothing to release.
    /// </summary>
    public sealed class DuVideoAdSDKForUnity : IDisposable
    {
        /// <summary>
        /// 广告平台初始化
        /// </summary>
        public static void Init(string configJson)
        {
            // Skipped on the macOS editor, where no native SDK exists.
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                DuVideoAdSDKBridge.Instance.create(configJson);
            }
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="DuVideoAdSDKForUnity"/> is reclaimed by garbage collection.
        /// </summary>
        ~DuVideoAdSDKForUnity()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool iAmBeingCalledFromDisposeAndNotFinalize)
        {
        }
    }
}
