/*
 * Runs one timed bubble-clearing challenge: it reads per-type, per-phase clear targets from
 * ChallengeInfo, builds a shuffled queue of bubble IDs and feeds it to BubbleManager in batches.
 * Each clear is counted into phases until every phase is done or the time runs out. Offline, Start
 * sets up the phases and then runs a coroutine that shows the UI and fills the board before it
 * switches to the gaming state. The phase ratio from GradeJudgment decides the grade, and the
 * grade decides the coin reward and which result panel appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NBChallengeController : MonoBehaviour
{
    public enum NBState
    {
        nbsGamming,
        nbsPaused,
        nbsFinish
    }

    private ChallengeInfo info;
    public bool correctNet;
    public static NBSaving SAVING;
    public static BubbleManager BMANAGER;
    public static BDInput INPUT;
    public NBState state = NBState.nbsPaused;
    public static NBChallengeController Instance;

    public float LevelLife;
    public Transform BubbleAddPos;
    /// <summary>
    /// The int overload of Random.Range excludes its upper bound, so x runs from -220 to 219; y
    /// falls back to 250 when no BubbleAddPos is set.
    /// </summary>
    public static Vector3 BubbleBornPos
    {
        get
        {
            return new Vector3(Random.Range(-220, 220),
                Instance.BubbleAddPos == null ? 250 : Instance.BubbleAddPos.position.y,
                0);
        }
    }

    public ChallengeUIManager UIController;
    /// <summary>
    /// Per bubble type, the clears so far; -1 marks a type the level does not ask for.
    /// </summary>
    public int[] currentClearBubbleCount;
    public int bubbleTypeCount;
    private float timeUsed;

    private void Awake()
    {
        // DestroyImmediate(this) removes only this component; a duplicate stops there and leaves
        // the static SAVING and INPUT alone.
        if (Instance != null)
        {
            DestroyImmediate(this);
            return;
        }
        else
        {
            Instance = this;
        }

        // Save and level data come from the object tagged GameData when it exists, else from
        // components on this object.
        GameObject go = GameObject.FindWithTag("GameData");
        if (go != null)
        {
            SAVING = go.GetComponent<NBSaving>();
            info = go.GetComponentInChildren<ChallengeInfo>();
        }
        else
        {
            SAVING = GetComponent<NBSaving>();
            info = GetComponent<ChallengeInfo>();
        }

        if (info != null)
        {
            Debug.Log("loc");
            currentClearBubbleCount = new int[info.targetClearBubbleCount.Length];
            for (int i = 0; i < currentClearBubbleCount.Length; i++)
            {
                // A type takes part only when its first-phase target is above 0; bubbleTypeCount
                // ends as the number of such types.
                if (info.targetClearBubbleCount[i][0] > 0)
                {
                    currentClearBubbleCount[i] = 0;
                    bubbleTypeCount++;
                }
                else
                {
                    currentClearBubbleCount[i] = -1;
                }
            }
        }

        INPUT = GetComponent<BDInput>();
    }

    private void Start()
    {
        // Online, only the account load is started here; the level setup and the start coroutine
        // run only in the local branch.
        if (correctNet)
        {
            SAVING.LoadWeb(null).WaitLoad(() => { });
        }
        else
        {
            SAVING.LocalLoad();

            // InitChangeGame must come first, because the coroutine and FixedUpdate read the
            // m_currentPhase, m_maxPhase and LevelLife values it sets.
            if (info.loadSuccess)
            {
                InitChangeGame();
                StartCoroutine(CoroutineStartGame());
            }
            else
            {
                Debug.LogError("读取关卡文件失败");
            }
        }
    }

    void ResetGame()
    {
        state = NBState.nbsPaused;
        BubbleManager.Instance.isCanClick = false;
        UIController.challengePlayUi.ResetUI();
        UIController.challengePauseUi.ResetUI();
        UIController.challengeSuccessUi.ResetUI();
        UIController.challengeFailedUi.ResetUI();
        timeUsed = 0f;
    }

    /// <summary>
    /// Waits one frame and then about 6.5 seconds of staged UI before the timer runs; clicks stay
    /// off until the board is filled.
    /// </summary>
    IEnumerator CoroutineStartGame()
    {
        yield return 0;
        ResetGame();
        yield return new WaitForSeconds(3f);

        UIController.challengePlayUi.InitUiBox(info.targetClearBubbleCount, info.levelTime);
        UIController.challengePlayUi.UpdateTimeText(LevelLife);
        yield return new WaitForSeconds(1.5f);
        INPUT.Init();
        InitChangeBubble();
        yield return new WaitForSeconds(2f);
        BubbleManager.Instance.isCanClick = true;

        state = NBState.nbsGamming;
    }

    private void FixedUpdate()
    {
        if (state == NBState.nbsGamming)
        {
            LevelLife -= Time.fixedDeltaTime;
            timeUsed += Time.fixedDeltaTime;
            UIController.challengePlayUi.UpdateTimeText(LevelLife);

            FreshBubble();

            // Once every phase is done the countdown stops and LevelFinished is queued once, to
            // settle a second later.
            if (GradeJudgment() == 3)
            {
                state = NBState.nbsFinish;
                Invoke("LevelFinished", 1f);
            }

            else if (LevelLife < 0)
            {
                // Time ran out: LevelLife is clamped to 0 and the level settles at once with
                // whatever phases were reached.
                UIController.challengePlayUi.UpdateTimeText(LevelLife);
                LevelLife = 0f;
                LevelFinished();
            }
        }
    }

    #region bubbleInit

    /// <summary>
    /// m_maxPhase is phaseCount times the number of enabled types; m_currentPhase holds the number
    /// of finished phases per type.
    /// </summary>
    public int m_maxPhase = 0;
    public int[] m_currentPhase;
    /// <summary>
    /// Example: two enabled types with phaseCount 3 give an m_maxPhase of 6.
    /// </summary>
    void InitChangeGame()
    {
        for (int i = 0; i < info.targetClearBubbleCount.Length; i++)
        {
            if (info.targetClearBubbleCount[i][0] > 0)
            {
                m_maxPhase += info.phaseCount;
            }
        }
        m_currentPhase = new int[info.targetClearBubbleCount.Length];
        LevelLife = info.levelTime;
    }
    int[] m_allBubbleID;
    int m_currentFreshBubbleIndex = 0;
    /// <summary>
    /// Builds the bubble queue: enough bubbles of each enabled type to meet its last target,
    /// padding of random types, a shuffle, and then a first batch on the board.
    /// </summary>
    void InitChangeBubble()
    {
        int phaseTop = 0, bubbleArraySize = info.maxBubbleCount;
        for (int i = 0; i < info.targetClearBubbleCount.Length; i++)
        {
            if (info.targetClearBubbleCount[i][0] > 0)
            {
                phaseTop += info.targetClearBubbleCount[i][info.phaseCount - 1];
            }
        }
        // Targets above maxBubbleCount grow the queue by 20% of maxBubbleCount; e.g. targets of 60
        // and 70 with a maxBubbleCount of 100 give 130 + 20 = 150 slots.
        if (phaseTop > info.maxBubbleCount)
        {
            bubbleArraySize = phaseTop + (int)(info.maxBubbleCount * 0.2f);
        }

        m_allBubbleID = new int[bubbleArraySize];
        int tempI = 0;
        for (int i = 0; i < info.targetClearBubbleCount.Length; i++)
        {
            if (info.targetClearBubbleCount[i][0] <= 0)
                continue;
            else
            {
                for (int j = 0; j < info.targetClearBubbleCount[i][info.phaseCount - 1]; ++j)
                {
                    // Entries are the type index plus 1, so type 0 spawns as ID 1.
                    m_allBubbleID[tempI] = i + 1;
                    tempI++;
                }
            }
        }
        for (; tempI < bubbleArraySize; ++tempI)
        {
            // The padding draws IDs from 1 to 5, because the upper bound is exclusive.
            m_allBubbleID[tempI] = UnityEngine.Random.Range(1, 6);
        }
        // Each slot is swapped with a random slot, which mixes the target bubbles into the
        // padding.
        for (int indexI = 0; indexI < m_allBubbleID.Length; indexI++)
        {
            int rand = UnityEngine.Random.Range(0, m_allBubbleID.Length);
            if (rand == indexI)
                continue;
            else
            {
                int temp = m_allBubbleID[indexI];
                m_allBubbleID[indexI] = m_allBubbleID[rand];
                m_allBubbleID[rand] = temp;
            }
        }

        m_currentFreshBubbleIndex = 0;
        // The first batch holds at most 100 bubbles and spawns with no delay;
        // m_currentFreshBubbleIndex marks where FreshBubble continues.
        if (info.maxBubbleCount < 100)
        {
            BubbleManager.Instance.FreshBubble(m_allBubbleID, 0, info.maxBubbleCount, 0f);
            m_currentFreshBubbleIndex = info.maxBubbleCount;
        }
        else
        {
            BubbleManager.Instance.FreshBubble(m_allBubbleID, 0, 100, 0f);
            m_currentFreshBubbleIndex = 100;
        }
    }

    /// <summary>
    /// Tops up the board only when 40 or fewer bubbles remain and no refresh is running, filling to
    /// 100 without passing the end of the bubble queue.
    /// </summary>
    void FreshBubble()
    {
        int currentBubbleNumbers = BubbleManager.Instance.bubbleList.Count;
        if (currentBubbleNumbers > 40)
        {
            return;
        }
        if (m_currentFreshBubbleIndex >= m_allBubbleID.Length || BubbleManager.Instance.isFreshing)
        {
            return;
        }
        // Example: 30 bubbles on the board and 20 left in the queue give 70, which is cut to 20.
        int between = 100 - currentBubbleNumbers;
        int mlnumber = m_allBubbleID.Length - m_currentFreshBubbleIndex;
        if (between > mlnumber)
            between = mlnumber;
        BubbleManager.Instance.FreshBubble(m_allBubbleID, m_currentFreshBubbleIndex, between, 0.5f);
        m_currentFreshBubbleIndex += between;
    }

    #endregion

    public void ChallengePause()
    {
        state = NBState.nbsPaused;
        UIController.challengePauseUi.ShowPauseUI();
    }

    void UpdateTimeUi(float _time)
    {
    }

    /// <summary>
    /// Counts one clear of a type index; indexes out of range and disabled types are ignored.
    /// </summary>
    public void SetCurrentBubbleCount(int type)
    {

        if (type < 0 || type >= currentClearBubbleCount.Length)
            return;
        if (info.targetClearBubbleCount[type][0] <= 0)
        {
            return;
        }

        // The count keeps rising after the last phase, but the phase stops at phaseCount, so the
        // target array is never indexed past its end.
        currentClearBubbleCount[type]++;
        if (m_currentPhase[type] >= info.phaseCount)
            return;

        // At most one phase advances per call; e.g. targets of 5, 10 and 15 move the phase to 1, 2
        // and 3 on the 5th, 10th and 15th clear.
        if (currentClearBubbleCount[type] >= info.targetClearBubbleCount[type][m_currentPhase[type]])
        {
            m_currentPhase[type]++;
        }
    }

    public void LevelFinished()
    {
        state = NBState.nbsFinish;
        GameSettle();
    }

    /// <summary>
    /// Grades the share of phases done: 0 for none, 1 below half, 2 from half up to all, and 3 for
    /// all. For example, 3 of 6 phases gives 0.5 and grade 2. With no enabled type, 0/0 is NaN, no
    /// range matches, and -1 comes back.
    /// </summary>
    int GradeJudgment()
    {
        int total = 0;
        for (int i = 0; i < m_currentPhase.Length; i++)
        {
            if (info.targetClearBubbleCount[i][0] <= 0)
                continue;
            total += m_currentPhase[i];
        }
        float ration = (float)total / m_maxPhase;
        if (ration == 0f)
        {
            return 0;
        }
        if (ration > 0f && ration < 0.5f)
        {
            return 1;
        }
        if (ration >= 0.5f && ration < 1f)
        {
            return 2;
        }
        if (ration >= 1f)
        {
            return 3;
        }
        return -1;
    }

    void GameSettle()
    {
        int grade = GradeJudgment();
        if (grade == -1)
        {
            Debug.LogError("发生未知错误");
            return;
        }
        if (grade == 0)
        {
            GameFailed();
        }
        else
        {
            GameSuccess(grade);
        }
    }

    void GameFailed()
    {
        // A failed challenge still pays 500 coins, saved at once.
        int coin = 500;
        SAVING.Coin += coin;
        SAVING.LocalSave();
        UIController.challengeFailedUi.ShowFailedUi();
    }

    void GameSuccess(int _level)
    {
        // rewardCoin is indexed by grade minus 1, so it needs entries for grades 1 to 3; the time
        // used is truncated to whole seconds.
        int coin = info.rewardCoin[_level - 1];
        SAVING.Coin += coin;
        SAVING.LocalSave();
        UIController.challengeSuccessUi.ShowChallengeSuccessUI(_level, coin, (int)timeUsed);
    }
}
