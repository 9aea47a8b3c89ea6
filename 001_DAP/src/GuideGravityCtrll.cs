/*
 * Watches the accelerometer for sudden jolts and calls the registered callback at most once every
 * two seconds, and also steers 2D physics gravity from the gyroscope's gravity vector. Both only
 * take effect after EnableGo, while Init and DisenableGo switch them off. ResetGravity restores
 * straight-down gravity.
 */
using UnityEngine;
using UnityEngine.Events;

public class GuideGravityCtrll : ISingleton<GuideGravityCtrll>
{
    [SerializeField]
    protected float m_checkValue = 0.8f;

    private Vector3 m_detalAcceleration;
    private Vector3 m_oldAcceleration;
    private Vector3 m_newAcceleration;

    private Gyroscope __GO;

    private bool _usingGO = false;

    private float __lastVib = 0f;

    UnityAction onYY = null;

    private void Start()
    {
		__GO = Input.gyro;
		__GO.enabled = SystemInfo.supportsGyroscope;
    }


    public void Init()
    {
        _usingGO = false;
    }


    public void EnableGo()
    {
        _usingGO = true;
    }

    public void DisenableGo()
    {
        _usingGO = false;
    }

    public void SetOnYY(UnityAction _onYY)
    {
        onYY = _onYY;
    }
    private void Update()
    {
        Vector3 acc = CheckVibrate();
        if (Time.time - __lastVib > 2f)
        {
            // The G key forces a shake vector of magnitude about 3.46, well above the 0.3
            // threshold.
            if (Input.GetKeyDown(KeyCode.G))
            {
                acc = Vector3.one * 2;
            }
            if (acc.magnitude > 0.3f && _usingGO)
            {
                __lastVib = Time.time;
                if (onYY != null)
                {
                    onYY();
                }
            }
        }

        if (_usingGO )
        {
            if (null != __GO)
            {
                if (__GO.enabled)
                {
                    Vector3 gr = __GO.gravity;
                    // Only x and y are used, scaled to length 1000, so a gyro gravity of (0.6,
                    // -0.8, z) gives (600, -800) however strongly the device is tilted.
                    Physics2D.gravity = new Vector2(gr.x, gr.y).normalized * 1000;
                }
            }
        }

    }
    

    private Vector3 CheckVibrate()
    {

        m_newAcceleration = Input.acceleration;

        // CheckVibrate runs every frame, so this is the change since the previous frame.
        m_detalAcceleration = m_newAcceleration - m_oldAcceleration;

        m_oldAcceleration = m_newAcceleration;

        // Only a rise above m_checkValue on some axis counts; a drop of any size returns zero.
        if (m_detalAcceleration.x > m_checkValue || m_detalAcceleration.y > m_checkValue || m_detalAcceleration.z > m_checkValue)
        {
            return m_detalAcceleration;

        }

        return Vector3.zero;
    }

    public void ResetGravity()
    {
        Physics2D.gravity = Vector2.down * 980;
    }
}
