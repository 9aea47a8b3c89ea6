/*
 * Video ad component built on DAPAD. Init creates a VideoAd for PID, wires its callbacks to the
 * base hooks and starts a load, and every finished view starts another load.
 */
using DAPVideo;
using System;

namespace DAP
{
    public class DAPVideo : DAPAD
    {
        VideoAd __VideoAd;

        private void OnGUI()
        {
        }

        protected override void Init()
        {
            base.Init();

            try
            {
                __VideoAd = new VideoAd(PID);
                __VideoAd.RigisterGameObject(this.gameObject);
                __VideoAd.VideoAdPlayable = OnLoadOK;
                __VideoAd.VideoAdError = OnLoadErr;
                __VideoAd.VideoAdStart = () =>
                {
                    DAPLog.Add("VideoAdStart:OK", false, this);
                };
                // OnADEnd fires only for a successful view and OnADClick only when the
                // call-to-action was clicked, so both can fire for one view. Load runs in every
                // case.
                __VideoAd.VideoAdEnd = (bool isSuccessfulView, bool isCallToActionClicked) =>
                {
                    string _log = string.Format("VEnd...isSuccess:{0}...isCallTo:{1}...", isSuccessfulView, isCallToActionClicked);
                    DAPLog.Add(_log, this);
                    if (isSuccessfulView)
                    {
                        OnADEnd();
                    }
                    if (isCallToActionClicked)
                    {
                        OnADClick();
                    }
                    Load();
                };
                DAPLog.Add("new VideoAd(" + PID.ToString() + ")", this);

                Load();
            }
            catch (Exception E)
            {
                // Init failures are only logged in red, and __VideoAd may be left null, which
                // OnLoad and OnPlay check for.
                DAPLog.Add(E.Message, true, this);
            }
        }

        protected override void OnLoad()
        {
            base.OnLoad();
            if (__VideoAd != null)
            {
                __VideoAd.LoadAd();
            }
        }

        protected override void OnLoadOK()
        {
            base.OnLoadOK();
        }

        protected override void OnPlay()
        {
            if (__VideoAd == null)
                return;
            try
            {
                // base.OnPlay runs only after PlayAdVideo returns without throwing.
                __VideoAd.PlayAdVideo();
                base.OnPlay();
            }
            catch (Exception E)
            {
                DAPLog.Add(E.Message, true, this);
            }
        }
    }
}
