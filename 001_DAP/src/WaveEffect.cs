/*
 * Once isStartShake is set, shakes waveIcon over and over with DOTween. Each shake waits 0.5
 * seconds, runs for 0.5 seconds, and keeps local y and z at zero so only x moves.
 */
using UnityEngine;
using DG.Tweening;

public class WaveEffect : MonoBehaviour
{
    public Transform waveIcon;
    public bool isStartShake = false;
    bool isShake = false;

    float xXx;
    private void Start()
    {
        xXx = waveIcon.position.x + 5;
    }

    void Update()
    {
        if (!isStartShake)
            return;

        // isShake keeps Update from starting a new tween each frame; it is cleared only when the
        // current shake completes.
        if (!isShake)
        {
            isShake = true;
            waveIcon.DOShakePosition(0.5f, 12, 14, 90, false).SetDelay(0.5f).OnUpdate(() =>
            {
                waveIcon.localPosition = new Vector3(waveIcon.localPosition.x, 0, 0);
            }).OnComplete(() =>
            {
                isShake = false;
            });
        }
    }
    
}
