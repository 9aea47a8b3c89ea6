using UnityEngine;
using UnityEngine.Events;

namespace DAP
{
    /// <summary>
    /// Base of the ad wrappers: loading, playing, and the end, click and error callbacks of the
    /// current play, set on what Play returns.
    /// </summary>
    public class DAPAD : MonoBehaviour
    {
        public int PID;
        public bool Loaded;

        private UnityAction mOnEnd;
        private UnityAction mOnClick;
        private UnityAction mOnError;

        /// <summary>
        /// The SDK starts once the owner has set the placement id.
        /// </summary>
        private void Start()
        {
            Init();
        }

        protected virtual void Init()
        {
        }

        public void Load()
        {
            Loaded = false;
            OnLoad();
        }

        protected virtual void OnLoad()
        {
            DAPLog.Add("Load...", this);
        }

        protected virtual void OnLoadOK()
        {
            Loaded = true;
        }

        protected void OnLoadErr(int _code)
        {
            Loaded = false;
            DAPLog.Add("LoadErr:" + _code, true, this);
            if (mOnError != null)
                mOnError();
        }

        public void SetLoadSuccess()
        {
            Loaded = true;
        }

        /// <summary>
        /// Plays a loaded ad; without one the play is reported as an error.
        /// </summary>
        public DAPAD Play()
        {
            mOnEnd = null;
            mOnClick = null;
            mOnError = null;
            if (Loaded)
                OnPlay();
            else
                DAPLog.Add("Play: not loaded", true, this);
            return this;
        }

        protected virtual void OnPlay()
        {
            Loaded = false;
        }

        protected void OnADEnd()
        {
            if (mOnEnd != null)
                mOnEnd();
        }

        protected void OnADClick()
        {
            if (mOnClick != null)
                mOnClick();
        }

        public DAPAD WaitForEnd(UnityAction _onEnd)
        {
            mOnEnd = _onEnd;
            return this;
        }

        public DAPAD WaitForClick(UnityAction _onClick)
        {
            mOnClick = _onClick;
            return this;
        }

        public DAPAD WaitForError(UnityAction _onError)
        {
            mOnError = _onError;
            return this;
        }
    }
}
