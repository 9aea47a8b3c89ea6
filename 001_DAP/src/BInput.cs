/*
 * Calls one callback when a chosen input happens: a key press, a number of touches, a mouse click
 * or a pointer press on this object. The static Wait helpers add a new BInput or BIGyro to the
 * GameObject on every call and configure it. Several waits on one object are therefore separate
 * components.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class BInput : MonoBehaviour, IPointerDownHandler
{
    public delegate void BICallBack();
    UnityAction mOnInput;
    KeyCode mKey;
    int mTouchCount;
    bool mNeedPointEvent;

    void Update()
    {
        if (mKey != KeyCode.None)
        {
            if (Input.GetKeyDown(mKey))
            {
                CallBack();
            }
        }
        // Unlike the key check, this fires every frame for as long as at least mTouchCount fingers
        // are down.
        if (mTouchCount > 0)
        {
            if (Input.touchCount >= mTouchCount)
            {
                CallBack();
            }
        }
        // A single-touch wait also answers a press of any of the three mouse buttons.
        if (mTouchCount == 1)
        {
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
            {
                CallBack();
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Pointer presses count only after SetPress, and the object must still receive pointer
        // events through an EventSystem.
        if (!mNeedPointEvent)
        {
            return;
        }
        CallBack();
    }

    void CallBack()
    {
        if (mOnInput != null)
        {
            mOnInput();
        }
    }

    public BInput SetKey(KeyCode _Key, UnityAction _oninput)
    {
        // All setters share mOnInput, so on one component the last callback set serves every
        // trigger enabled on it.
        mOnInput = _oninput;
        mKey = _Key;
        return this;
    }

    public BInput SetTouch(int _touchCount, UnityAction _oninput)
    {
        mOnInput = _oninput;
        mTouchCount = _touchCount;
        return this;
    }

    public BInput SetPress(UnityAction _oninput)
    {
        mOnInput = _oninput;
        mNeedPointEvent = true;
        return this;
    }

    public static BInput WaitKey(GameObject _who, KeyCode _Key, UnityAction _oninput)
    {
        BInput _wait = _who.AddComponent<BInput>();
        return _wait.SetKey(_Key, _oninput);
    }

    public static BInput WaitTouch(GameObject _who, int _touchCount, UnityAction _oninput)
    {
        BInput _wait = _who.AddComponent<BInput>();
        return _wait.SetTouch(_touchCount, _oninput);
    }

    public static BInput WaitPress(GameObject _who, UnityAction _oninput)
    {
        BInput _wait = _who.AddComponent<BInput>();
        return _wait.SetPress(_oninput);
    }

    public static BIGyro WaitGyroUpdate(GameObject _who, UnityAction<Vector3> _callback)
    {
        BIGyro _wait = _who.AddComponent<BIGyro>();
        return _wait.SetUpdateGravity(_callback);
    }

    public static BIGyro WaitGyroRota(GameObject _who, UnityAction<Vector3> _callback)
    {
        BIGyro _wait = _who.AddComponent<BIGyro>();
        return _wait.SetUpdateRota(_callback);
    }

    public static BIGyro WaitGyroQuternion(GameObject _who, UnityAction<Quaternion> _callback)
    {
        BIGyro _wait = _who.AddComponent<BIGyro>();
        return _wait.SetUpdateQuater(_callback);
    }
}
