// Stand-in for the DAP ad SDK (namespaces DAPVideo and DAPInterstitial), which can't be had here.
// Lives in stubs/AdSdk. No ad service is rebuilt and nothing goes on the network: a load reports
// ready, a video play reports start and then end (viewed), a show reports present and then dismissed.
// The callbacks run later, from the registered GameObject's frames, never inside the call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DAPVideo
{
    public class VideoAd
    {
        public Action VideoAdPlayable, VideoAdStart;
        public Action<int> VideoAdError;
        public Action<bool, bool> VideoAdEnd; // isSuccessfulView, isCallToActionClicked
        AdSdkStandIn.AdCallbacks runner;

        public VideoAd(int pid) { }

        public void RigisterGameObject(GameObject go) { runner = AdSdkStandIn.AdCallbacks.On(go); }

        public void LoadAd() { runner.Later(0f, () => VideoAdPlayable?.Invoke()); }

        // Start next frame, end one second later.
        public void PlayAdVideo()
        {
            runner.Later(0f, () => VideoAdStart?.Invoke());
            runner.Later(1f, () => VideoAdEnd?.Invoke(true, false));
        }
    }
}

namespace DAPInterstitial
{
    public class InterstitialAd
    {
        public Action InterstitialAdReceive, InterstitialAdClicked, InterstitialAdDismissed, InterstitialAdPresent;
        public Action<int> InterstitialAdError;
        AdSdkStandIn.AdCallbacks runner;

        public InterstitialAd(int pid) { }

        public void RigisterGameObject(GameObject go) { runner = AdSdkStandIn.AdCallbacks.On(go); }

        public void FillAd() { }

        public void LoadAd() { runner.Later(0f, () => InterstitialAdReceive?.Invoke()); }

        // Present next frame, dismissed the frame after.
        public void ShowAd()
        {
            runner.Later(0f, () =>
            {
                InterstitialAdPresent?.Invoke();
                runner.Later(0f, () => InterstitialAdDismissed?.Invoke());
            });
        }
    }
}

namespace AdSdkStandIn
{
    // Runs queued callbacks on a later frame: when Time.time has passed the time of the call by
    // more than zero and by at least the wait.
    internal sealed class AdCallbacks : MonoBehaviour
    {
        sealed class Pending { public float from, wait; public Action run; }
        readonly List<Pending> queue = new List<Pending>();

        internal static AdCallbacks On(GameObject go)
        {
            AdCallbacks c = go.GetComponent<AdCallbacks>();
            if (c == null) c = go.AddComponent<AdCallbacks>();
            return c;
        }

        internal void Later(float wait, Action run) { queue.Add(new Pending { from = Time.time, wait = wait, run = run }); }

        void Update()
        {
            foreach (Pending p in queue.ToArray())
                if (Time.time > p.from && Time.time - p.from >= p.wait) { queue.Remove(p); p.run(); }
        }
    }
}
