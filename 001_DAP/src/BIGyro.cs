/*
 * Polls the device gyroscope every frame and feeds gravity, unbiased rotation rate or attitude to
 * whichever callbacks have been set. Where no gyroscope is supported, fixed values go out instead:
 * straight down, zero rotation and the identity rotation.
 */
using UnityEngine;
using UnityEngine.Events;

public class BIGyro : MonoBehaviour
{
    //屏幕方向控制
    Gyroscope __GO;
    UnityAction<Vector3> mUpdateGravity;
    UnityAction<Vector3> mUpdateRota;
    UnityAction<Quaternion> mUpdateQuaternion;
    void Start()
    {
        __GO = Input.gyro;
        // Enabled only where supported; Update reads this flag to choose between sensor readings
        // and the fixed values.
        __GO.enabled = SystemInfo.supportsGyroscope;
    }

    void Update()
    {
        if (mUpdateGravity != null)
        {
            if (!__GO.enabled)
            {
                mUpdateGravity(Vector3.down);
            }
            else
            {
                mUpdateGravity(__GO.gravity);
            }
        }
        if (mUpdateRota != null)
        {
            if (!__GO.enabled)
            {
                mUpdateRota(Vector3.zero);
            }
            else
            {
                mUpdateRota(__GO.rotationRateUnbiased); 
            }
        }
        if (mUpdateQuaternion != null)
        {
            if (!__GO.enabled)
            {
                mUpdateQuaternion(Quaternion.identity);
            }
            else
            {
                mUpdateQuaternion(__GO.attitude);
            }
        }

    }

    /// <summary>
    /// Each setter replaces the previous callback and returns this for chaining; setting null stops
    /// that output.
    /// </summary>
    public BIGyro SetUpdateGravity(UnityAction<Vector3> _callback)
    {
        mUpdateGravity = _callback;
        return this;
    }

    public BIGyro SetUpdateRota(UnityAction<Vector3> _callback)
    {
        mUpdateRota = _callback;
        return this;
    }

    public BIGyro SetUpdateQuater(UnityAction<Quaternion> _callback)
    {
        mUpdateQuaternion = _callback;
        return this;
    }
}
