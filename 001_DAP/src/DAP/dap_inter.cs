/*
 * DAPInter creates an InterstitialAd and routes its callbacks into the DAPAD hooks. It tracks
 * whether a loaded ad is ready in isCouldPlay and rations showings with a counter that sits behind
 * a persisted newcomer protection count. DAPLog gathers messages from the ad classes into one
 * static string that OnGUI draws.
 */
using DAPInterstitial;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DAP
{
    public class DAPInter : DAPAD
    {
        public InterstitialAd __InterAD;
        public int interval;
        public int noobProtectCount = 0;
        int count;
        int noobCount = 0;

        DateTime loadBegine;
        DateTime loadEnd;
        public bool isCouldPlay = false;

        private void OnGUI()
        {
        }

        protected override void Init()
        {
            base.Init();
            try
            {
                __InterAD = new InterstitialAd(PID);
                __InterAD.RigisterGameObject(this.gameObject);
                DAPLog.Add("Rigister GameObject...");
                __InterAD.InterstitialAdReceive = OnLoadOK;
                __InterAD.InterstitialAdError = OnLoadErr;
                __InterAD.InterstitialAdClicked = OnADClick;
                __InterAD.InterstitialAdDismissed = () => { };
                // Presenting the ad counts as its end, and a new load starts at once. Dismissal
                // does nothing.
                __InterAD.InterstitialAdPresent = () =>
                {
                    OnADEnd();
                    Load();
                };
                __InterAD.FillAd();

                DAPLog.Add(String.Format("new InterstitialAd({0}) And Fill", PID), this);
                Load();
                // The protection count survives restarts through PlayerPrefs. It is read last, so
                // an exception earlier in Init leaves it at 0.
                noobCount = PlayerPrefs.GetInt("NoobCount", 0);
            }
            catch (Exception E)
            {
                DAPLog.Add(E.Message, true, this);
            }
        }

        protected override void OnLoad()
        {
            if (__InterAD == null)
                return;

            
            base.OnLoad();
            loadBegine = DateTime.UtcNow;
			// Cleared before each load request, so a stale ad isn't reported playable while the
			// next one loads.
			isCouldPlay = false;
            __InterAD.LoadAd();
        }

        protected override void OnLoadOK()
        {
            if (__InterAD == null)
                return;
            DAPLog.Add("LoadOK...");
			isCouldPlay = true;
            base.OnLoadOK();
            __InterAD.FillAd();

        }

        protected override void OnPlay()
        {
            // Shows the ad held by DAPCenter.INTER, so that static reference and its __InterAD
            // must already be set.
            DAPCenter.INTER.__InterAD.ShowAd();
        }
        private void AddCount()
        {
            // count cycles from 1 up to interval-1 and then back to 0. With interval 3, successive
            // calls give 1, 2, 0, 1. If interval is 0 or less, the reset never happens.
            count++;
            if (count == interval)
                count = 0;
        }

        public int GetCount()
        {
            // With noobProtectCount 2 and no saved value, the first two calls return -1 and save
            // 1, then 2. The third call starts the cycle.
            if (noobCount < noobProtectCount) //新手保护期  当不满足条件时 inter永远不会显示
            {
                noobCount += 1;
                PlayerPrefs.SetInt("NoobCount", noobCount);
                PlayerPrefs.Save();
                DAPLog.Add("noob protect , count is:" + noobCount);
                return -1;
            }
            AddCount();
            DAPLog.Add("count is :" + count);
            return count;
        }
    }

    public class DAPLog : MonoBehaviour
    {
        public int FontSize = 32;
        static string __LOG;
        public static void Add(string _log)
        {
            Add(_log, false, null);
        }

        public static void Add(string _log, object _from)
        {
            Add(_log, false, _from);
        }

        public static void Add(string _log, bool _err, object _from)
        {
            // Each entry becomes one rich-text line, red for errors and white otherwise. It is
            // stamped with Time.time to three decimals and with the sender's ToString, or "NULL".
            // The string keeps growing until Clear Log empties it.
            __LOG += string.Format("<color=#{1}>[{3:N3}][{0}]:\t  {2}</color> \n",
                (_from == null ? "NULL" : _from.ToString()), (_err ? "FF0000" : "FFFFFF"), _log, Time.time);
        }

        void OnGUI()
        {
            var _s = new GUIStyle();
            _s.normal.background = null;
            _s.fontSize = FontSize;
            GUI.Label(new Rect(20, 0, 200, 30), Application.identifier, _s);
            if (GUI.Button(new Rect(20, 40, 200, 40), "Clear Log"))
                __LOG = string.Empty;
            GUI.Label(new Rect(0, 100, Screen.width, Screen.height), __LOG, _s);
        }
    }
}
