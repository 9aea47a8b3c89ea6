/*
 * Turns device motion into 2D physics gravity. While playing, the gyroscope's gravity direction
 * sets Physics2D.gravity at magnitude 1000. A sharp jolt briefly replaces it with a strong push
 * and spends a skill charge through BD.SkillUse. ResetGravity restores a 980 downward pull after
 * 0.4 s.
 */
using UnityEngine;

public class BDInput : MonoBehaviour {

    Vector3 m_detalAcceleration;
    Vector3 m_oldAcceleration;
    Vector3 m_newAcceleration;

    [SerializeField]
    protected float m_checkValue = 0.8f;

    Gyroscope __GO = null;
    float __lastVib = 0;

    // Use this for initialization
    void Start () {
        __GO = Input.gyro;
        __GO.enabled = SystemInfo.supportsGyroscope;
    }

    private bool _usingGO = false;
    /// <summary>
    /// Holds off gyroscope steering for two seconds after a level starts.
    /// </summary>
    public void Init()
    {
        _usingGO = false;
        Invoke("OpenGO", 2);
    }

    void OpenGO()
    {
        _usingGO = true;
    }


    // Update is called once per frame
    void Update() {
        if (BD.GameState != BD.NBGameState.gsGaming && BD.GameState != BD.NBGameState.gsTimeFrezee)
            return;

        // Runs every frame, even during the cooldown, so the stored previous acceleration stays
        // current.
        Vector3 _vib = CheckVibrate();

        // Shakes are limited to one per second. The G key forces a shake of (2,2,2), whose
        // magnitude of about 3.46 passes the 0.3 test.
        if ((Time.time - __lastVib) > 1f)
        {
            if (Input.GetKeyDown(KeyCode.G))
                _vib = Vector3.one * 2f;

            if (_vib.magnitude > 0.3f)
            {
                __lastVib = Time.time;
                Shake(_vib);

                if (BD.Instance.SkillCount > 0)
                {
                    Debug.Log("使用技能");
                    BD.Instance.SkillUse();
                }
            }
        }

        if (_usingGO && __GO != null && __GO.enabled)
        {
            Vector3 _gravity = __GO.gravity;

            Physics2D.gravity = new Vector2(_gravity.x,_gravity.y).normalized * 1000;
        }

    }

    /// <summary>
    /// Frame-to-frame change in acceleration. It counts only when some axis rises by more than
    /// m_checkValue (0.8 by default); drops are ignored.
    /// </summary>
    Vector3 CheckVibrate()
    {
        m_newAcceleration = Input.acceleration;

        m_detalAcceleration = m_newAcceleration - m_oldAcceleration;
        m_oldAcceleration = m_newAcceleration;


        if (m_detalAcceleration.x > m_checkValue || m_detalAcceleration.y > m_checkValue || m_detalAcceleration.z > m_checkValue)
        {
            return m_detalAcceleration;
        }

        return Vector3.zero;
    }


    void Shake(Vector3 _vib)
    {
        // Cancels every pending Invoke on this component, including OpenGO and an earlier
        // ResetGravity, before scheduling a new reset.
        CancelInvoke();

        RandomGravity(_vib);
        Invoke("ResetGravity", 0.4f);
    }

    void RandomGravity(Vector3 _vib)
    {
        _usingGO = false;
        // Gyro steering is off until ResetGravity runs, so the jolt is not overwritten next frame.
        Physics2D.gravity = _vib * 9000;
        
    }

    public void ResetGravity()
    {
        _usingGO = true;
        Physics2D.gravity = Vector2.down * 980;
    }

}
