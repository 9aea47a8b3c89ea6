/*
 * Shows a challenge level's cost and minimum reward, and on click pays the cost from the saved
 * coins, stores the chosen challenge data and loads the challenge scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChallengLevelSelectBtn : MonoBehaviour {
    public int level;
    public GameObject noMoneyTip;
    public Text costInfo;

    private ChallengeData challengeData;

	// Use this for initialization
	void Start () {
        // level is 1-based; a null entry falls back to the shared challenge info's level data.
        challengeData = NBGameDataController.Instance.challengData[level - 1];
        if (challengeData == null) {
            challengeData = NBGameDataController.Instance.challengInfo.leveldata;
        }
        costInfo.text = string.Format("Cost {0},MinReward {1}", challengeData.cost, challengeData.minReward);
	}

    /// <summary>
    /// 对应挑战模式关卡点击事件。
    /// 检查金额是否足够，如果不够，改写提示文字，弹出金额不足提示。
    /// </summary>
    public void OnClickLevelBtn() {
        Debug.Log("挑战模式价格" + challengeData.cost);
        int coin = NBGameDataController.Instance.saveData.Coin;
        if (coin < challengeData.cost) {
            // Turning the tip off and on again makes its enable logic run again even if it is
            // already showing.
            noMoneyTip.SetActive(false);
            noMoneyTip.SetActive(true);
            return;
        }

        NBGameDataController.Instance.saveData.Coin -= challengeData.cost;
        NBGameDataController.Instance.saveData.LocalSave();
        NBGameDataController.Instance.challengInfo.SetChallengeData(challengeData);
        SceneManager.LoadScene("sc_Challenge");
    }
}
