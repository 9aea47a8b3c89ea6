/*
 * Orients this object from the gyroscope. Start adds a BIGyro through BInput, which then delivers
 * the device attitude every frame.
 */
using UnityEngine;
using DG.Tweening;

public class BInout_TTTT : MonoBehaviour
{
    public Transform Focus;
    private Quaternion Q = new Quaternion(0, 0, 1, 0);
    // Use this for initialization
    void Start()
    {
        BInput.WaitGyroQuternion(gameObject, OnQuternion);
    }
    void OnGravity(Vector3 R)
    {
        Quaternion C = Quaternion.Euler(-1 * R.x, -1 * R.y, 0);
        transform.rotation *= C;
        transform.position = Focus.position + transform.forward * -10;
        transform.LookAt(Focus);
    }
    void OnQuternion(Quaternion _Q)
    {
        // Maps the attitude onto the object's axes, using the device's rotated up vector as the
        // object's forward.
        transform.forward = _Q * Vector3.up;
        transform.right = _Q * Vector3.right;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
