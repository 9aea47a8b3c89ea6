/*
 * Waits one frame at a time until the item factory and commodity data both report loaded, then
 * initialises the main UI board.
 */
using UnityEngine;
using System.Collections;

public class MainSceneController : MonoBehaviour {
    public MainUIController mainUiCtrller;

    public static MainSceneController Instance;

    public GameObject boxMask;

    // Use this for initialization
    void Awake () {
        if (Instance != null) {
            DestroyImmediate(Instance);
        }
        else {
            Instance = this;
        }
    }
	
	void Start () {
        StartCoroutine(InitScene());
    }

    IEnumerator InitScene() {
        yield return new WaitForSeconds(0);
        // No timeout; InitUIBoard runs only once both flags are true.
        while (!NBItemFactory.Instance.loadFinished ||
            !NBCommodityData.s_Instance.loaded) {
            yield return new WaitForSeconds(0);
        }
        mainUiCtrller.InitUIBoard();
    }

    void Update () {
	    
	}
}
