/*
 * Sets up the main menu once data is ready: caches the save data, initialises whichever of the
 * start panel, bag panel and shop exist, and writes the coin count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainUIController : MonoBehaviour {
    public bool online = false;

    //-------------------
    public Text coinTxt;

    public GameObject startGamePanel;
    public GameObject playBagPanel;
    //-------------------

    private NBSaving saveData;

    private void Start() {

    }

    void Update() {

    }

    public void InitUIBoard() {
        saveData = NBGameDataController.Instance.saveData;

        if (startGamePanel != null) {
            startGamePanel.GetComponent<GameStartPanelController>().Init();
        }
        if (playBagPanel != null) {
            playBagPanel.GetComponent<PlayBagUiController>().Init();
        }
        if (ShopController.Instance != null) {
            ShopController.Instance.InitShop();
        }

        // For 120 coins this reads " x 120"; this class sets it only here.
        coinTxt.text = " x " + saveData.Coin;
    }
}
