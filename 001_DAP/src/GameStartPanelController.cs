/*
 * Drives the start panel: the normal-game button loads the level scene and, once BD.Instance is
 * non-null, calls its LevelStart; the challenge buttons scale the challenge selection panel in and
 * out.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class GameStartPanelController : MonoBehaviour {
    //挑战模式修行部分
    public GameObject challengSelectPanel;

    // Use this for initialization
    void Start () {
        // Starts at zero scale so the first open grows from nothing.
        challengSelectPanel.transform.localScale = Vector3.zero;
    }
	
	// Update is called once per frame
	void Update () {

    }

    public void Init() {
    }

    #region Class Method
    public void OnClickNormalGameBtn() {
        NBSceneLoader.Instance.LoadScene("sc_Level", () => { return BD.Instance != null; }, () => { BD.Instance.LevelStart(); });
    }

    public void OnClickChallengGameBtn() {
        challengSelectPanel.SetActive(true);
        challengSelectPanel.transform.DOScale(1, 0.4f).SetEase(Ease.OutBack).OnComplete(delegate {
        });
    }

    public void OnCloseChallengPanelBtn() {
        challengSelectPanel.transform.DOScale(0f, 0.4f).SetEase(Ease.InBack).OnComplete(delegate {
            // Deactivated only after the shrink finishes, so the close animation stays visible.
            challengSelectPanel.SetActive(false);
        });
    }
    #endregion
}
