using UnityEngine;

namespace DAP
{
    /// <summary>
    /// The game's ads: the rewarded video and the interstitial, made on first use on an object kept
    /// across scenes, and the stored counts of failures and rewarded views.
    /// </summary>
    public static class DAPCenter
    {
        private static DAPVideo s_Video;
        private static DAPInter s_Inter;

        public static DAPVideo VIDEO
        {
            get { Create(); return s_Video; }
        }

        public static DAPInter INTER
        {
            get { Create(); return s_Inter; }
        }

        public static int FreeADCount
        {
            get { Create(); return PlayerPrefs.GetInt("DAPRewardADCount", 0); }
        }

        public static int FaildADCount
        {
            get { Create(); return PlayerPrefs.GetInt("DAPFaildADCount", 0); }
        }

        public static void SetFaildADCount(int _count)
        {
            Create();
            PlayerPrefs.SetInt("DAPFaildADCount", _count);
        }

        public static void SetRewardADCount(int _count)
        {
            Create();
            PlayerPrefs.SetInt("DAPRewardADCount", _count);
        }

        static void Create()
        {
            if (s_Video != null)
                return;
            GameObject go = new GameObject("DAPCenter");
            Object.DontDestroyOnLoad(go);
            go.AddComponent<DAPLog>();
            s_Video = go.AddComponent<DAPVideo>();
            s_Inter = go.AddComponent<DAPInter>();
            s_Video.PID = 1;
            s_Inter.PID = 2;
        }
    }
}
