/*
 * Plays a tilt tutorial: it fades in, fills the arrows, tilts the phone 25°, slides the ball to
 * its target, holds and fades out. Pressing P sets startPlay. After that, Update restarts the
 * coroutine each time it ends, so the animation loops for as long as startPlay stays true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhoneTipControll : MonoBehaviour {
    public Image upArrow;
    public Image botArrow;
    public Image phone;
    public Transform ball;
    public Vector3 ballTargetPos;

    private Vector2 ballOldPos;

    private CanvasGroup canvasc;
    public bool startPlay;
    private bool isPlaying;

    // Use this for initialization
    void Start () {
        ballOldPos = ball.position;
        canvasc = GetComponent<CanvasGroup>();
        isPlaying = false;
        canvasc.alpha = 0;
    }
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyDown(KeyCode.P))
	    {
	        startPlay = true;
	    }

	    if (startPlay == false) return;
	    if (isPlaying == false)
	    {
	        PlayTipAnim();
	    }
	}

    private void PlayTipAnim()
    {
        StartCoroutine(TipAnim());
    }

    /// <summary>
    /// Every step runs about one second at the frame rate: fade, fill, 25° turn at 25°/s, and a
    /// ball move at its full distance per second. A 1.5 s hold comes before the fade-out.
    /// </summary>
    private IEnumerator TipAnim()
    {
        isPlaying = true;
        canvasc.alpha = 0;
        upArrow.fillAmount = 0;
        botArrow.fillAmount = 0;
        phone.transform.rotation = Quaternion.identity;
        ball.position = ballOldPos;

        float atime = 0;
        while (atime < 1)
        {
            atime += Time.deltaTime;
            canvasc.alpha = atime;
            yield return new WaitForSeconds(0.0f);
        }

        float fill = 0;
        while (fill < 1)
        {
            fill += Time.deltaTime;
            upArrow.fillAmount = fill;
            botArrow.fillAmount = fill;
            yield return new WaitForSeconds(0.0f);
        }
        upArrow.fillAmount = 1;
        botArrow.fillAmount = 1;

        float zRotate = 0;
        // The angle is counted separately from the transform, so the loop ends near −25° even
        // though the last frame can overshoot slightly.
        while (zRotate > -25)
        {
            zRotate += -Time.deltaTime*25;
            phone.transform.Rotate(0, 0, -Time.deltaTime*25);
            yield return new WaitForSeconds(0.0f);
        }

        var distance = Vector2.Distance(ball.transform.localPosition, ballTargetPos);

        while (ball.transform.localPosition != ballTargetPos)
        {
            ball.transform.localPosition = Vector3.MoveTowards(ball.transform.localPosition, ballTargetPos, distance * Time.deltaTime);

            yield return new WaitForSeconds(0.0f);
        }

        yield return new WaitForSeconds(1.5f);

        atime = 1;
        while (atime > 0)
        {
            atime -= Time.deltaTime;
            canvasc.alpha = atime;
            yield return new WaitForSeconds(0.0f);
        }

        isPlaying = false;
    }


}
