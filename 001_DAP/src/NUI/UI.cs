using UnityEngine;
using UnityEngine.UI;

namespace NUI
{
    /// <summary>
    /// The message window: a title, a text and the buttons of its model; a click closes it and
    /// reports the button.
    /// </summary>
    public class UIWindow : MonoBehaviour
    {
        public Text txTitle;
        public Text txText;
        public GameObject btOK;
        public GameObject btNo;
        public GameObject btCancel;

        private UIClosed mOnClosed;

        public void Show(string _title, string _text, UIButtonsModel _model)
        {
            mOnClosed = null;
            txTitle.text = _title;
            txText.text = _text;
            // The model's bits are Ok 1, No 2, Cancel 4.
            btOK.SetActive(((int)_model & 1) != 0);
            btNo.SetActive(((int)_model & 2) != 0);
            btCancel.SetActive(((int)_model & 4) != 0);
            gameObject.SetActive(true);
        }

        public UIWindow WaitClose(UIClosed _onClosed)
        {
            mOnClosed = _onClosed;
            return this;
        }

        public void OnClickOK()
        {
            Close(UIWindowResult.wrOK);
        }

        public void OnClickNo()
        {
            Close(UIWindowResult.wrNo);
        }

        public void OnClickCancel()
        {
            Close(UIWindowResult.wrCancel);
        }

        void Close(UIWindowResult _result)
        {
            gameObject.SetActive(false);
            if (mOnClosed != null)
            {
                mOnClosed(this, _result);
            }
        }
    }

    /// <summary>
    /// Opens the scene's message window.
    /// </summary>
    public static class UI
    {
        public static UIWindow ShowBox(string _title, string _text, UIButtonsModel _model)
        {
            UIWindow window = Object.FindObjectOfType<UIWindow>(true);
            window.Show(_title, _text, _model);
            return window;
        }
    }
}
