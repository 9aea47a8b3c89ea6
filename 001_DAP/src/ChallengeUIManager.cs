using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The challenge's four screens: play, pause, success and failed; each has a way home.
/// </summary>
public class ChallengeUIManager : MonoBehaviour
{
    public ChallengePlayUI challengePlayUi;
    public ChallengePauseUI challengePauseUi;
    public ChallengeSuccessUI challengeSuccessUi;
    public ChallengeFailedUI challengeFailedUi;

    public void OnClickHome()
    {
        SceneManager.LoadScene("MainScene");
    }
}
