/*
 * Drives the guide HUD. When opened it shows the level, skill count and score, and each frame it
 * animates the score display toward BubbleManager's score. The back bar jumps to the new fraction
 * of targetScore at once. The front bar and text wait 1.5 seconds, count up, and then snap to the
 * exact score once they reach it.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GuideUIController : NBUIBox
{

    public GameObject uiBox;

    float scoreWaitTick = 0f;


    float playerScore;

    public Text levelTxt;
    public Text scoreTxt;
    public Text skillCount;

    public GameObject fakeItemBox;

    public GameObject itembox;
    public GameObject skillBox;
    public GameObject scoreBox;


    public Text guideTitle;

    /// <summary>
    /// Score at which both bars are full; it is the divisor for every fill ratio.
    /// </summary>
    public int targetScore = 0;


    public Image scoreBar;

    public Image scoreBackBar;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        UpdateScore();

    }


    public override void ShowBox()
    {
        ResetUI();

        levelTxt.text = "Level - " + BD.NowLevel.id.ToString();

        skillCount.text = BD.Instance.SkillCount.ToString();
        scoreTxt.text = BD.Instance.CurrentScore.ToString();

        uiBox.SetActive(true);

    }

    public override void HideBox()
    {
        uiBox.SetActive(false);
    }



    public void ResetGuideUI()
    {
        playerScore = 0;
        scoreTxt.text = playerScore.ToString();

        scoreBar.fillAmount = 0;
        scoreBackBar.fillAmount = 0;

        scoreWaitTick = 0f;
    }


    void UpdateScore()
    {
        if (playerScore < BubbleManager.Instance.score)
        {
            // Example: with targetScore 1000 and a score of 400, the back bar goes to 0.4 at once;
            // the clamp holds it at 1 past the target.
            scoreBackBar.fillAmount = Mathf.Clamp((float)BubbleManager.Instance.score / targetScore,0f,1f);

            scoreWaitTick += Time.deltaTime;
            if (scoreWaitTick > 1.5f)
            {
                // Adds fixedDeltaTime*1000 per rendered frame, e.g. 20 with a 0.02 step, so it can
                // pass the real score; the else branch then snaps it back.
                playerScore += Time.fixedDeltaTime * 1000f;

                {
                    if (scoreBar != null)
                    {
                        scoreBar.fillAmount = playerScore / targetScore;

                    }
                    if (scoreTxt != null)
                    {
                        scoreTxt.text = playerScore.ToString();


                    }

                }

            }
        }
        else
        {
            // The tick check means the snap happens only after a count-up, and resetting the tick
            // restarts the 1.5-second delay for the next score increase.
            if (scoreWaitTick > 1.5f)
            {
                playerScore = BubbleManager.Instance.score;
                scoreWaitTick = 0f;

                if (scoreBar != null)
                {
                    scoreBar.fillAmount = playerScore / targetScore;

                }
                if (scoreTxt != null)
                {
                    scoreTxt.text = playerScore.ToString();


                }

            }
        }
    }

    public void UpdateSkillCount(int _count)
    {
        skillCount.text = _count.ToString();
    }


}
