/*
 * Runs a four-phase in-game tutorial as Unity coroutines. Start reads the saved phase from the
 * PlayerPrefs key "GuideLevel", and StartGuide launches the matching Guide_N coroutine. Each phase
 * clears the board through BubbleManager, waits for that clean to finish, and lays out bubbles
 * with Fresh. It then alternates typed tip lines on guideTip with waits for one specific player
 * action, keeping BubbleManager.isCanClick false except where that action needs it.
 * HighLightBubble and ClickTargetBubble let Guide_1 require a click on one chosen bubble group. At
 * the end each phase increments and saves the level and shows GuideCompleteBox, so the next start
 * runs the following phase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 引导
/// </summary>
public class GuideController : ISingleton<GuideController> {

    /// <summary>
    /// UI controller whose boxes, title, level text, target score and skill count each phase resets
    /// and toggles before and during its steps.
    /// </summary>
    public GuideUIController guideUi;
    /// <summary>
    /// Overlay shown while tip text plays and hidden whenever the player must act on the board;
    /// phases move it last in sibling order when they show it.
    /// </summary>
    public GameObject bubbleMask;
    /// <summary>
    /// Overlay shown from the board reset until the new layout has been on screen for three
    /// seconds.
    /// </summary>
    public GameObject uiMask;
    /// <summary>
    /// Overlay used only by Guide_4: shown over the item bar during text and hidden from inside
    /// each item button's click listener.
    /// </summary>
    public GameObject itemMask;
    /// <summary>
    /// Typewriter tip box. SetInfo loads a line, Write starts it, and isWritting stays true while
    /// typing, which every message loop polls before its pause.
    /// </summary>
    public NBTip guideTip;

    /// <summary>
    /// Phone animation shown in Guide_2 while the player uses the gravity control.
    /// </summary>
    public GameObject goTip;
    /// <summary>
    /// Shake animation shown in Guide_3 until the shake callback has run.
    /// </summary>
    public GameObject waveTip;
    /// <summary>
    /// Animated pointer that Guide_4 moves onto each item button in turn.
    /// </summary>
    public GameObject handTip;
    /// <summary>
    /// Item buttons in the order Guide_4 teaches them; it uses indices 0 to 3, so at least four
    /// must be assigned.
    /// </summary>
    public Button[] allItem;

    /// <summary>
    /// Camera used to turn the mouse position into a world point for the bubble raycast.
    /// </summary>
    public Camera paopoacamera;
    /// <summary>
    /// Layers the click raycast tests, so only colliders on these layers can count as a bubble hit.
    /// </summary>
    public LayerMask targetLayer;

    /// <summary>
    /// Current phase, loaded from PlayerPrefs in Start and incremented and saved when a phase
    /// completes.
    /// </summary>
    int guideLevel;
    /// <summary>
    /// Bubble layout passed to BubbleManager.Fresh for Guide_1, with Fresh's second argument false.
    /// </summary>
    int[] allid = new int[] {
        2,2,2,2,2,2,2,2,2,2,2,2,2,2,2,2,
        1,
        3,
        5,5,5,5,5,
        6,
        4,
        3,
        2,
        5,
        1,2,3,4,
        1,2,3,
        1,2,3,
        1,
        1,1,
        2,
        4,4,4,
        3,
        2,
        1
    };
    /// <summary>
    /// 引导-2-1
    /// </summary>
    int[] allId2_2 = new int[] {
        2,2,
        1,1,
        3,3,
        4,4,
        
        2,
        1,
        3,
        4,

        0,0,0,0
    };
    /// <summary>
    /// 引导-2-2
    /// </summary>
    int[] allId2 = new int[] {
        2,2,
        0,0,
        0,0,
        2,2
    };
    /// <summary>
    /// 引导-3
    /// </summary>
    int[] allId3 = new int[]
    {
        2,2,
        1,1,
        3,3,
        4,4,

        2,2,
        1,1,
        3,3,
        4,4,

        2,2,
        1,1,
        3,3,
        4,4
    };
    // Use this for initialization
    void Start () {
        AudioManager.Instance.PlayRandomMusic(false,1.0f);

        // The gravity controller is initialised before any phase runs, since each phase calls its
        // DisenableGo and ResetGravity.
        ISingleton<GuideGravityCtrll>.Instance.Init();
        // A missing key yields 1, so a first run starts at Guide_1. Once the stored value reaches
        // 5, no case in StartGuide matches and no phase starts.
        guideLevel = PlayerPrefs.GetInt("GuideLevel",1);
        StartGuide(guideLevel);
    }

    /// <summary>
    /// 开始引导
    /// </summary>
    /// <param name="_phase"></param>
    public void StartGuide(int _phase)
    {
        // Stops any running phase first, ending its pending waits, so an earlier phase cannot keep
        // driving the shared masks, tip box and isCanClick flag alongside the new one.
        base.StopAllCoroutines();
        // Values outside 1 to 4 match no case, which leaves the guide idle after the stop.
        switch (_phase)
        {
            case 1:
                StartCoroutine(Guide_1()); //基础消除
                break;
            case 2:
                StartCoroutine(Guide_2()); //重力
                break;
            case 3:
                StartCoroutine(Guide_3()); //震动
                break;
            case 4:
                StartCoroutine(Guide_4()); //道具
                break;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            Physics2D.gravity = new Vector2(200, -200);
        }
    }



    //如何消除一个泡泡
    IEnumerator Guide_1()
    {
        // Each phase opens with this reset: hide the tips and boxes, set the target score, reset
        // the UI and empty the tip text before the board is cleared.
        goTip.SetActive(false);
        waveTip.SetActive(false);
        guideUi.skillBox.SetActive(false);
        guideUi.itembox.SetActive(false);

        guideUi.guideTitle.gameObject.SetActive(false);

        // Target score for this phase is 1500; here it is only handed to the UI.
        guideUi.targetScore = 1500;

        guideUi.ResetGuideUI();
        guideUi.uiBox.SetActive(false);

        guideTip.EmptyText();

        //清除
        BubbleManager.Instance.score = 0;
        // The loop below polls IsCleaning about once per frame, so the new layout is not placed
        // while the clean is still reported as running.
        BubbleManager.Instance.CleanGame();

        while (BubbleManager.Instance.IsCleaning)
        {
            yield return new WaitForSeconds(0);
        }

        guideUi.guideTitle.text = "Guide - 1";
        guideUi.guideTitle.gameObject.SetActive(true);
        uiMask.SetActive(true);

        // DisenableGo and ResetGravity put the gravity controller back to its off state before the
        // layout is created.
        ISingleton<GuideGravityCtrll>.Instance.DisenableGo();
        ISingleton<GuideGravityCtrll>.Instance.ResetGravity();
        yield return new WaitForSeconds(2);
        // Fresh with false builds the Guide_1 layout from allid.
        BubbleManager.Instance.Fresh(allid,false);
        guideUi.uiBox.SetActive(true);
        guideUi.levelTxt.text = "Guide - 1";
        guideUi.levelTxt.gameObject.SetActive(true);
        guideUi.fakeItemBox.SetActive(true);
        guideUi.scoreBox.SetActive(true);

        // The new layout stays under uiMask for three seconds before bubbleMask takes over.
        yield return new WaitForSeconds(3);
        uiMask.SetActive(false);
        bubbleMask.SetActive(true);
        bubbleMask.transform.SetAsLastSibling();
        // From here on, bubbles are cleaned only through ClickTargetBubble, which sets this flag
        // true just before cleaning.
        BubbleManager.Instance.isCanClick = false;

        List<BubbleUnit> bbList = null;

        //Slow 查找可消除的泡泡
        for (int i = 0; i < GuideText.guide_1P1Txt.Length; i++)
        {
            // The target group is chosen while the fourth tip line is shown. If the text has fewer
            // than four lines, bbList stays null and the click loop below picks the group instead.
            if (i == 3)
            {
                bbList = HighLightBubble(3, 3);
            }

            // Each tip line is typed, then there is a 0.1 s wait, a wait until typing ends, a 0.4
            // s pause, and a hold of up to 2.5 s that any mouse press ends early; unclicked, a
            // line lasts its typing time plus about 3 s.
            guideTip.SetInfo(GuideText.guide_1P1Txt[i], 2);
            guideTip.Write();

            yield return new WaitForSeconds(0.1f);

            while (guideTip.isWritting)
            {
                yield return new WaitForSeconds(0);
            }
            float interval = 0;

            yield return new WaitForSeconds(0.4f);

            // interval accumulates Time.deltaTime, and a click jumps it to 2.5 to end the hold at
            // once.
            while (interval < 2.5f)
            {
                interval += Time.deltaTime;
                if (Input.GetMouseButtonDown(0))
                {
                    interval = 2.5f;
                }
                yield return new WaitForSeconds(0);
            }
        }

        // Polls every frame until a click lands on a bubble of the highlighted group of exactly
        // three; clicks anywhere else are ignored.
        bool isOk = false;
        while (!isOk)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector2 clickPos = paopoacamera.ScreenToWorldPoint(Input.mousePosition);
                Debug.Log(clickPos);
                // The ray starts at the clicked world point with length 1 and is filtered by
                // targetLayer; its collider is what ClickTargetBubble compares.
                RaycastHit2D tmpRay = Physics2D.Raycast(clickPos, clickPos, 1, targetLayer);

                // While no group has been found, the highlight is retried on each click.
                if (bbList == null)
                {
                    Debug.LogError("Can't Find Target Bubble");
                    bbList = HighLightBubble(3, 3);
                }
                if (ClickTargetBubble(bbList, tmpRay))
                {
                    isOk = true;
                }
            }
            yield return new WaitForSeconds(0);
        }

        guideTip.EmptyText();
        // The mask is lifted for 2.5 s after the clean before the next text block begins.
        bubbleMask.SetActive(false);
        yield return new WaitForSeconds(2.5f);
        bubbleMask.SetActive(true);

        for (int i = 0; i < GuideText.guide_1P2Txt.Length; i++)
        {
            guideTip.SetInfo(GuideText.guide_1P2Txt[i], 2);
            guideTip.Write();

            yield return new WaitForSeconds(0.1f);

            while (guideTip.isWritting)
            {
                yield return new WaitForSeconds(0);
            }
            float interval = 0;

            yield return new WaitForSeconds(0.4f);

            while (interval < 2.5f)
            {
                interval += Time.deltaTime;
                if (Input.GetMouseButtonDown(0))
                {
                    interval = 2.5f;
                }
                yield return new WaitForSeconds(0);
            }
        }


        BubbleManager.Instance.isCanClick = false;
        // Second exercise: the first group of five to eight bubbles found scanning from the end of
        // the bubble list.
        bbList = HighLightBubble(5, 8);
        isOk = false;
        while (!isOk)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector2 clickPos = paopoacamera.ScreenToWorldPoint(Input.mousePosition);
                Debug.Log(clickPos);
                RaycastHit2D tmpRay = Physics2D.Raycast(clickPos, clickPos, 1, targetLayer);

                if (bbList == null)
                {
                    Debug.LogError("Can't Find Target Bubble");
                    bbList = HighLightBubble(5, 8);
                }
                if (ClickTargetBubble(bbList, tmpRay))
                {
                    isOk = true;
                }
            }
            yield return new WaitForSeconds(0);
        }

        guideTip.EmptyText();
        bubbleMask.SetActive(false);
        yield return new WaitForSeconds(2.5f);
        bubbleMask.SetActive(true);

        for (int i = 0; i < GuideText.guide_1P3Txt.Length; i++)
        {
            guideTip.SetInfo(GuideText.guide_1P3Txt[i], 2);
            guideTip.Write();

            yield return new WaitForSeconds(0.1f);

            while (guideTip.isWritting)
            {
                yield return new WaitForSeconds(0);
            }
            float interval = 0;

            yield return new WaitForSeconds(0.4f);

            while (interval < 2.5f)
            {
                interval += Time.deltaTime;
                if (Input.GetMouseButtonDown(0))
                {
                    interval = 2.5f;
                }
                yield return new WaitForSeconds(0);
            }
        }

        BubbleManager.Instance.isCanClick = false;
        // Final exercise in this phase targets a group of 10 to 40 bubbles.
        bbList = HighLightBubble(10, 40);
        isOk = false;
        while (!isOk)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector2 clickPos = paopoacamera.ScreenToWorldPoint(Input.mousePosition);
                Debug.Log(clickPos);
                RaycastHit2D tmpRay = Physics2D.Raycast(clickPos, clickPos, 1, targetLayer);

                if (bbList == null)
                {
                    Debug.LogError("Can't Find Target Bubble");
                    bbList = HighLightBubble(10, 40);
                }
                if (ClickTargetBubble(bbList, tmpRay))
                {
                    isOk = true;
                }
            }
            yield return new WaitForSeconds(0);
        }

        guideTip.EmptyText();
        bubbleMask.SetActive(false);
        yield return new WaitForSeconds(4);

        // The saved phase is advanced so the next start moves on, then the success sound plays and
        // the completion box is shown.
        guideLevel++;
        PlayerPrefs.SetInt("GuideLevel", guideLevel);
        PlayerPrefs.Save();

        AudioManager.Instance.Play("Success");
        ISingleton<GuideCompleteBox>.Instance.ShowBox();
    }
    //重力
    IEnumerator Guide_2()
    {
        goTip.SetActive(false);
        waveTip.SetActive(false);
        guideUi.skillBox.SetActive(false);
        guideUi.itembox.SetActive(false);

        guideUi.guideTitle.gameObject.SetActive(false);
        // Target score for this phase is 120.
        guideUi.targetScore = 120;

        guideUi.ResetGuideUI();
        guideUi.uiBox.SetActive(false);
        guideTip.EmptyText();
        //清除
        BubbleManager.Instance.score = 0;
        BubbleManager.Instance.CleanGame();

        while (BubbleManager.Instance.IsCleaning)
        {
            yield return new WaitForSeconds(0);
        }

        guideUi.guideTitle.text = "Guide - 2";
        guideUi.guideTitle.gameObject.SetActive(true);
        uiMask.SetActive(true);
        ISingleton<GuideGravityCtrll>.Instance.DisenableGo();

        ISingleton<GuideGravityCtrll>.Instance.ResetGravity();
        yield return new WaitForSeconds(2);
        // The first gravity layout comes from allId2 with Fresh's second argument true; allId2_2
        // is used later in this phase for the refill.
        BubbleManager.Instance.Fresh(allId2, true);
        guideUi.uiBox.SetActive(true);
        guideUi.levelTxt.text = "Guide - 2";
        guideUi.levelTxt.gameObject.SetActive(true);
        guideUi.fakeItemBox.SetActive(true);
        guideUi.scoreBox.SetActive(true);
        
        yield return new WaitForSeconds(3);
        uiMask.SetActive(false);
        bubbleMask.SetActive(true);
        bubbleMask.transform.SetAsLastSibling();


        BubbleManager.Instance.isCanClick = false;

        List<BubbleUnit> bbList = null;
        
        for (int i = 0; i < GuideText.guide_2P1Txt.Length; i++)
        {
            guideTip.SetInfo(GuideText.guide_2P1Txt[i], 2);
            guideTip.Write();

            yield return new WaitForSeconds(0.1f);

            while (guideTip.isWritting)
            {
                yield return new WaitForSeconds(0);
            }
            float interval = 0;

            yield return new WaitForSeconds(0.4f);

            while (interval < 2.5f)
            {
                interval += Time.deltaTime;
                if (Input.GetMouseButtonDown(0))
                {
                    interval = 2.5f;
                }
                yield return new WaitForSeconds(0);
            }
        }

        bubbleMask.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        // The phone animation starts, and 0.3 s later EnableGo hands the gravity control to the
        // player.
        goTip.SetActive(true);

        goTip.GetComponent<PhoneTipControll>().startPlay = true;

        yield return new WaitForSeconds(0.3f);
        ISingleton<GuideGravityCtrll>.Instance.EnableGo();

        //判定同色泡泡达到四个
        bool isOk = false;
        // Tracks the first bubble in the list. The step ends only when its linked group has
        // exactly four members, so a group of three or five keeps the loop running.
        BubbleUnit tmpBubble = BubbleManager.Instance.bubbleList[0];
        if (tmpBubble == null)
        {
            Debug.LogError("引导第二关的泡泡失踪了");
        }
        while (!isOk)
        {
            List<BubbleUnit> tmpList = BubbleManager.Instance.GetLinkBubble(tmpBubble);

            if (tmpList.Count == 4)
            {
                isOk = true;
            }
            yield return new WaitForSeconds(0);
        }

        // Gravity control is switched off once the four-group forms, before the text resumes.
        ISingleton<GuideGravityCtrll>.Instance.DisenableGo();
        yield return new WaitForSeconds(0.2f);
        goTip.SetActive(false);

        bubbleMask.SetActive(true);

        //大文字 - 2
        for (int i = 0; i < GuideText.guide_2P2Txt.Length; i++)
        {
            guideTip.SetInfo(GuideText.guide_2P2Txt[i], 2);
            guideTip.Write();

            yield return new WaitForSeconds(0.1f);

            while (guideTip.isWritting)
            {
                yield return new WaitForSeconds(0);
            }
            float interval = 0;

            yield return new WaitForSeconds(0.4f);

            while (interval < 2.5f)
            {
                interval += Time.deltaTime;
                if (Input.GetMouseButtonDown(0))
                {
                    interval = 2.5f;
                }
                yield return new WaitForSeconds(0);
            }
        }

        bubbleMask.SetActive(false);
        // Free clicking is allowed; the phase waits until BubbleManager's list is empty and then
        // half a second more.
        BubbleManager.Instance.isCanClick = true;

        while (BubbleManager.Instance.bubbleList.Count != 0)
        {
            yield return new WaitForSeconds(0);
        }
        yield return new WaitForSeconds(0.5f);

        BubbleManager.Instance.isCanClick = false;
        bubbleMask.SetActive(true);

        //大文字 - 2
        for (int i = 0; i < GuideText.guide_2P3Txt.Length; i++)
        {
            guideTip.SetInfo(GuideText.guide_2P3Txt[i], 2);
            guideTip.Write();

            yield return new WaitForSeconds(0.1f);

            while (guideTip.isWritting)
            {
                yield return new WaitForSeconds(0);
            }
            float interval = 0;

            yield return new WaitForSeconds(0.4f);

            while (interval < 2.5f)
            {
                interval += Time.deltaTime;
                if (Input.GetMouseButtonDown(0))
                {
                    interval = 2.5f;
                }
                yield return new WaitForSeconds(0);
            }
        }

        // Gravity is reset and the board refilled from allId2_2 with gravity control on, and the
        // phase again waits for an empty board before completing.
        ISingleton<GuideGravityCtrll>.Instance.ResetGravity();

        //从新摆放
        BubbleManager.Instance.Fresh(allId2_2, true);
        guideTip.EmptyText();
        ISingleton<GuideGravityCtrll>.Instance.EnableGo();

        bubbleMask.SetActive(false);
        BubbleManager.Instance.isCanClick = true;

        while (BubbleManager.Instance.bubbleList.Count != 0)
        {
            yield return new WaitForSeconds(0);
        }

        yield return new WaitForSeconds(0.5f);

        // The phase is advanced and saved in the same way as at the end of Guide_1.
        guideLevel++;
        PlayerPrefs.SetInt("GuideLevel", guideLevel);
        PlayerPrefs.Save();

        AudioManager.Instance.Play("Success");
        ISingleton<GuideCompleteBox>.Instance.ShowBox();
    }
    //震动
    IEnumerator Guide_3()
    {
        goTip.SetActive(false);
        waveTip.SetActive(false);
        guideUi.skillBox.SetActive(false);
        guideUi.itembox.SetActive(false);

        guideUi.guideTitle.gameObject.SetActive(false);
        // This target of 2000 matches the score check that ends the phase.
        guideUi.targetScore = 2000;

        guideUi.ResetGuideUI();
        guideUi.uiBox.SetActive(false);
        guideTip.EmptyText();
        //清除
        BubbleManager.Instance.score = 0;
        BubbleManager.Instance.CleanGame();

        while (BubbleManager.Instance.IsCleaning)
        {
            yield return new WaitForSeconds(0);
        }


        guideUi.guideTitle.text = "Guide - 3";
        guideUi.guideTitle.gameObject.SetActive(true);
        uiMask.SetActive(true);
        ISingleton<GuideGravityCtrll>.Instance.DisenableGo();
        ISingleton<GuideGravityCtrll>.Instance.ResetGravity();
        yield return new WaitForSeconds(2);
        // Layout comes from allId3 with Fresh's second argument true.
        BubbleManager.Instance.Fresh(allId3, true);
        guideUi.uiBox.SetActive(true);
        guideUi.levelTxt.text = "Guide - 3";
        guideUi.levelTxt.gameObject.SetActive(true);
        guideUi.fakeItemBox.SetActive(true);
        guideUi.scoreBox.SetActive(true);

        yield return new WaitForSeconds(3);
        uiMask.SetActive(false);
        bubbleMask.SetActive(true);
        bubbleMask.transform.SetAsLastSibling();

        BubbleManager.Instance.isCanClick = false;
        List<BubbleUnit> bbList = null;

        // Shake count shown in the skill box. It starts at 99 and drops by one each time the shake
        // callback adds bubbles.
        int skillCount = 99;

        for (int i = 0; i < GuideText.guide_3P1Txt.Length; i++)
        {
            guideTip.SetInfo(GuideText.guide_3P1Txt[i], 2);
            guideTip.Write();

            yield return new WaitForSeconds(0.1f);

            while (guideTip.isWritting)
            {
                yield return new WaitForSeconds(0);
            }
            float interval = 0;

            yield return new WaitForSeconds(0.4f);

            while (interval < 2.5f)
            {
                interval += Time.deltaTime;
                if (Input.GetMouseButtonDown(0))
                {
                    interval = 2.5f;
                }
                yield return new WaitForSeconds(0);
            }
        }

        bubbleMask.SetActive(false);
        BubbleManager.Instance.isCanClick = true;
        // Free clicking until at most 14 bubbles remain; for example, the loop exits as soon as
        // the count falls from 15 to 14 or lower.
        while (BubbleManager.Instance.bubbleList.Count > 14)
        {
            yield return new WaitForSeconds(0);
        }
        yield return new WaitForSeconds(0.5f);

        bubbleMask.SetActive(true);
        BubbleManager.Instance.isCanClick = false;

        for (int i = 0; i < GuideText.guide_3P2Txt.Length; i++)
        {
            guideTip.SetInfo(GuideText.guide_3P2Txt[i], 2);
            guideTip.Write();

            yield return new WaitForSeconds(0.1f);

            while (guideTip.isWritting)
            {
                yield return new WaitForSeconds(0);
            }
            float interval = 0;

            yield return new WaitForSeconds(0.4f);

            while (interval < 2.5f)
            {
                interval += Time.deltaTime;
                if (Input.GetMouseButtonDown(0))
                {
                    interval = 2.5f;
                }
                yield return new WaitForSeconds(0);
            }
        }

        guideUi.skillBox.SetActive(true);
        guideUi.UpdateSkillCount(skillCount);

        bubbleMask.SetActive(false);
        waveTip.SetActive(true);
        waveTip.GetComponent<WaveEffect>().isStartShake = true;

        bool isYY = false;

        ISingleton<GuideGravityCtrll>.Instance.EnableGo();
        // SetOnYY registers the shake callback. It always sets isYY but tops the board up to 50
        // only when fewer are present: with 12 bubbles it adds 38 and the count shown drops from
        // 99 to 98, while at 50 or more nothing is added.
        ISingleton<GuideGravityCtrll>.Instance.SetOnYY(() =>
        {
            isYY = true;
            if (BubbleManager.Instance.bubbleList.Count < 50)
            {
                BubbleManager.Instance.AddBubble(50 - BubbleManager.Instance.bubbleList.Count);
                guideUi.UpdateSkillCount(--skillCount);
            }
        });

        //添加摇一摇功能.泡泡增加到50个.
        while (!isYY)
        {
            yield return new WaitForSeconds(0);
        }
        // The shake prompt is hidden once the callback has reported a shake.
        waveTip.SetActive(false);

        //摇完之后.让泡泡掉落下去.
        ISingleton<GuideGravityCtrll>.Instance.DisenableGo();
        // After gravity control is off and gravity reset, 4.5 s pass before the next text block.
        ISingleton<GuideGravityCtrll>.Instance.ResetGravity();

        yield return new WaitForSeconds(4.5f);

        bubbleMask.SetActive(true);
        bubbleMask.transform.SetAsLastSibling();

        for (int i = 0; i < GuideText.guide_3P3Txt.Length; i++)
        {
            guideTip.SetInfo(GuideText.guide_3P3Txt[i], 2);
            guideTip.Write();

            yield return new WaitForSeconds(0.1f);

            while (guideTip.isWritting)
            {
                yield return new WaitForSeconds(0);
            }
            float interval = 0;

            yield return new WaitForSeconds(0.4f);

            while (interval < 2.5f)
            {
                interval += Time.deltaTime;
                if (Input.GetMouseButtonDown(0))
                {
                    interval = 2.5f;
                }
                yield return new WaitForSeconds(0);
            }
        }

        yield return new WaitForSeconds(.2f);
        BubbleManager.Instance.isCanClick = true;
        bubbleMask.SetActive(false);
        // Clicks and gravity control are turned on together, and the phase ends only once
        // BubbleManager.score reaches 2000.
        ISingleton<GuideGravityCtrll>.Instance.EnableGo();

        while (BubbleManager.Instance.score < 2000)
        {
            yield return new WaitForSeconds(0);
        }

        guideTip.EmptyText();
        yield return new WaitForSeconds(0.5f);

        guideLevel++;
        PlayerPrefs.SetInt("GuideLevel", guideLevel);
        PlayerPrefs.Save();

        AudioManager.Instance.Play("Success");
        ISingleton<GuideCompleteBox>.Instance.ShowBox();
    }
    //道具
    IEnumerator Guide_4()
    {
        // itemMask is hidden during the reset and shown again once the layout appears.
        itemMask.SetActive(false);
        goTip.SetActive(false);
        waveTip.SetActive(false);
        guideUi.skillBox.SetActive(false);
        guideUi.itembox.SetActive(false);

        guideUi.guideTitle.gameObject.SetActive(false);
        guideUi.targetScore = 3000;
        guideUi.ResetGuideUI();
        guideUi.uiBox.SetActive(false);
        guideTip.EmptyText();
        //清除
        BubbleManager.Instance.score = 0;
        BubbleManager.Instance.CleanGame();

        while (BubbleManager.Instance.IsCleaning)
        {
            yield return new WaitForSeconds(0);
        }


        guideUi.guideTitle.text = "Guide - 4";
        guideUi.guideTitle.gameObject.SetActive(true);
        uiMask.SetActive(true);

        ISingleton<GuideGravityCtrll>.Instance.DisenableGo();
        ISingleton<GuideGravityCtrll>.Instance.ResetGravity();
        yield return new WaitForSeconds(2);
        // This phase uses the Fresh overload that takes a number, passing 56 and false, instead of
        // a layout array.
        BubbleManager.Instance.Fresh(56, false);
        guideUi.uiBox.SetActive(true);
        uiMask.SetActive(false);
        itemMask.SetActive(true);
        guideUi.levelTxt.text = "Guide - 4";
        guideUi.levelTxt.gameObject.SetActive(true);
        guideUi.itembox.SetActive(true);

        // Each item button is disabled so that only the one being taught can be pressed; each
        // round enables one button and disables it again after the click.
        for (int i = 0; i < allItem.Length; i++)
        {
            allItem[i].enabled = false;
        }

        guideUi.scoreBox.SetActive(true);

        yield return new WaitForSeconds(3);
        uiMask.SetActive(false);
        BubbleManager.Instance.isCanClick = false;
        List<BubbleUnit> bbList = null;


        for (int i = 0; i < GuideText.guide_4P1Txt.Length; i++)
        {
            guideTip.SetInfo(GuideText.guide_4P1Txt[i], 2);
            guideTip.Write();

            yield return new WaitForSeconds(0.1f);

            while (guideTip.isWritting)
            {
                yield return new WaitForSeconds(0);
            }
            float interval = 0;

            yield return new WaitForSeconds(0.4f);

            while (interval < 2.5f)
            {
                interval += Time.deltaTime;
                if (Input.GetMouseButtonDown(0))
                {
                    interval = 2.5f;
                }
                yield return new WaitForSeconds(0);
            }
        }



        bool isClicked = false;
        // Round for item 0: the button is enabled and moved last in sibling order, and the
        // animated hand is placed on it.
        allItem[0].enabled = true;
        allItem[0].transform.SetAsLastSibling();

        handTip.SetActive(true);

        handTip.GetComponent<HandEffect>().startPlay = true;
        handTip.transform.position = allItem[0].transform.position;
        // The listener sets isClicked and hides the tip, mask and hand. All four rounds' listeners
        // share this one isClicked local, which is reset before each round, and earlier buttons
        // stay disabled, so only the current button ends the wait.
        allItem[0].onClick.AddListener(delegate ()
        {
            isClicked = true;
            guideTip.EmptyText();
            itemMask.SetActive(false);
            handTip.SetActive(false);
            handTip.GetComponent<HandEffect>().startPlay = false;
        });

        while (!isClicked)
        {
            yield return new WaitForSeconds(0);
        }
        allItem[0].enabled = false;

        // After the click, waits until BubbleManager.isCanClick turns true, which this coroutine
        // never sets, then clears it so the board stays locked during the next text.
        while (!BubbleManager.Instance.isCanClick)
        {
            yield return new WaitForSeconds(0);
        }
        BubbleManager.Instance.isCanClick = false;

        yield return new WaitForSeconds(2.5f);
        // The mask is moved last again so it comes after the button that was raised in this round.
        itemMask.transform.SetAsLastSibling();
        itemMask.SetActive(true);

        for (int i = 0; i < GuideText.guide_4P2Txt.Length; i++)
        {
            guideTip.SetInfo(GuideText.guide_4P2Txt[i], 2);
            guideTip.Write();

            yield return new WaitForSeconds(0.1f);

            while (guideTip.isWritting)
            {
                yield return new WaitForSeconds(0);
            }
            float interval = 0;

            yield return new WaitForSeconds(0.4f);

            while (interval < 2.5f)
            {
                interval += Time.deltaTime;
                if (Input.GetMouseButtonDown(0))
                {
                    interval = 2.5f;
                }
                yield return new WaitForSeconds(0);
            }
        }

        isClicked = false;
        // Same round for item 1, followed by a 1.5 s pause before the next text.
        allItem[1].enabled = true;
        allItem[1].transform.SetAsLastSibling();

        handTip.SetActive(true);
        handTip.GetComponent<HandEffect>().startPlay = true;
        handTip.transform.position = allItem[1].transform.position;
        allItem[1].onClick.AddListener(delegate ()
        {
            isClicked = true;
            guideTip.EmptyText();
            itemMask.SetActive(false);
            handTip.SetActive(false);
            handTip.GetComponent<HandEffect>().startPlay = false;
        });

        while (!isClicked)
        {
            yield return new WaitForSeconds(0);
        }
        allItem[1].enabled = false;

        while (!BubbleManager.Instance.isCanClick)
        {
            yield return new WaitForSeconds(0);
        }

        BubbleManager.Instance.isCanClick = false;
        yield return new WaitForSeconds(1.5f);
        itemMask.transform.SetAsLastSibling();
        itemMask.SetActive(true);

        for (int i = 0; i < GuideText.guide_4P3Txt.Length; i++)
        {
            guideTip.SetInfo(GuideText.guide_4P3Txt[i], 2);
            guideTip.Write();

            yield return new WaitForSeconds(0.1f);

            while (guideTip.isWritting)
            {
                yield return new WaitForSeconds(0);
            }
            float interval = 0;

            yield return new WaitForSeconds(0.4f);

            while (interval < 2.5f)
            {
                interval += Time.deltaTime;
                if (Input.GetMouseButtonDown(0))
                {
                    interval = 2.5f;
                }
                yield return new WaitForSeconds(0);
            }
        }


        //Next
        isClicked = false;
        // Same round for item 2, followed by a 2 s pause.
        allItem[2].enabled = true;
        allItem[2].transform.SetAsLastSibling();

        handTip.SetActive(true);
        handTip.GetComponent<HandEffect>().startPlay = true;
        handTip.transform.position = allItem[2].transform.position;
        allItem[2].onClick.AddListener(delegate ()
        {
            isClicked = true;
            guideTip.EmptyText();
            itemMask.SetActive(false);
            handTip.SetActive(false);
            handTip.GetComponent<HandEffect>().startPlay = false;
        });

        while (!isClicked)
        {
            yield return new WaitForSeconds(0);
        }
        allItem[2].enabled = false;

        while (!BubbleManager.Instance.isCanClick)
        {
            yield return new WaitForSeconds(0);
        }

        BubbleManager.Instance.isCanClick = false;
        yield return new WaitForSeconds(2f);
        itemMask.transform.SetAsLastSibling();
        itemMask.SetActive(true);

        for (int i = 0; i < GuideText.guide_4P4Txt.Length; i++)
        {
            guideTip.SetInfo(GuideText.guide_4P4Txt[i], 2);
            guideTip.Write();

            yield return new WaitForSeconds(0.1f);

            while (guideTip.isWritting)
            {
                yield return new WaitForSeconds(0);
            }
            float interval = 0;

            yield return new WaitForSeconds(0.4f);

            while (interval < 2.5f)
            {
                interval += Time.deltaTime;
                if (Input.GetMouseButtonDown(0))
                {
                    interval = 2.5f;
                }
                yield return new WaitForSeconds(0);
            }
        }

        //Next

        isClicked = false;
        // Item 3 is the last round; after it and a 2.5 s pause the phase completes with no further
        // text.
        allItem[3].enabled = true;
        allItem[3].transform.SetAsLastSibling();

        handTip.SetActive(true);
        handTip.GetComponent<HandEffect>().startPlay = true;
        handTip.transform.position = allItem[3].transform.position;
        allItem[3].onClick.AddListener(delegate ()
        {
            isClicked = true;
            guideTip.EmptyText();
            itemMask.SetActive(false);
            handTip.SetActive(false);
            handTip.GetComponent<HandEffect>().startPlay = false;
        });

        while (!isClicked)
        {
            yield return new WaitForSeconds(0);
        }
        allItem[3].enabled = false;

        while (!BubbleManager.Instance.isCanClick)
        {
            yield return new WaitForSeconds(0);
        }
        BubbleManager.Instance.isCanClick = false;
        yield return new WaitForSeconds(2.5f);

        // Saves one more than the current level. Starting from 4 this stores 5, which StartGuide
        // has no case for.
        guideLevel++;
        PlayerPrefs.SetInt("GuideLevel", guideLevel);
        PlayerPrefs.Save();

        AudioManager.Instance.Play("Success");
        ISingleton<GuideCompleteBox>.Instance.ShowBox();
    }

    /// <summary>
    /// 高亮一个泡泡
    /// </summary>
    /// <param name="_min"></param>
    /// <param name="_max"></param>
    List<BubbleUnit> HighLightBubble(int _min, int _max)
    {
        // Walks bubbleList from the last entry back and stops at the first bubble whose linked
        // group size lies in [_min, _max]. For example, with (5, 8) a group of 4 is skipped and a
        // group of 6 is taken.
        List<BubbleUnit> tmpAllBubble = BubbleManager.Instance.bubbleList;
        List<BubbleUnit> tmpList = null;
        for (int i = tmpAllBubble.Count - 1; i >= 0; i--)
        {
            tmpList = BubbleManager.Instance.GetLinkBubble(tmpAllBubble[i]);
            if (tmpList.Count >= _min && tmpList.Count <= _max)
            {
                break;
            }
            // Reset on each miss, so a failed final check leaves null rather than a group outside
            // the range.
            tmpList = null;
        }
        if (tmpList != null)
        {
            // Each group member is moved last in sibling order and marked canClean. Null is
            // returned when no group fits, and the click loops handle that by retrying.
            for (int i = 0; i < tmpList.Count; i++)
            {
                tmpList[i].transform.SetAsLastSibling();
                tmpList[i].canClean = true;
            }
        }
        return tmpList;
    }

    /// <summary>
    /// 点击泡泡
    /// </summary>
    private bool ClickTargetBubble(List<BubbleUnit> _list, RaycastHit2D _ray)
    {
        // Returns true only when the raycast hit one of the highlighted bubbles; that bubble is
        // cleaned and clicking is re-enabled first so the manager accepts the clean. An empty or
        // missing collider hit, or no highlighted group, returns false so the caller keeps waiting
        // for another click.
        if (_ray.collider == null || _list == null)
        {
            return false;
        }
        Debug.Log(_ray.transform.name);
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i] == _ray.collider.GetComponent<BubbleUnit>())
            {
                Debug.Log("开始消除");
                // The calling phase sets isCanClick false again before its next highlighted
                // exercise, so this opening lasts only for this clean.
                BubbleManager.Instance.isCanClick = true;
                _list[i].CleanSelf();
                return true;
            }
        }
        return false;
    }

    public void ShowSuccess()
    {
    }
}
