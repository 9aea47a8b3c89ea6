/*
 * Keeps one data holder that persists across scenes. On Awake it loads the save, reads three
 * challenge data sets and seeds the box bag. Its static load, save and readiness helpers choose
 * between account and local storage by correctNet.
 */
using UnityEngine;
using UnityEngine.Events;

public class NBGameDataController : MonoBehaviour
{
    public bool correctNet;
    public NBSaving saveData;
    public ChallengeInfo challengInfo;
    public ChallengeData[] challengData;
    public static NBGameDataController Instance;
    public static BDItemGroup ItemBag { get { return Instance.saveData.bag; } }
    public static NBBoxGroup BoxBag { get { return Instance.saveData.boxBag; } }
    public string challengeInfoFile;

    private void Awake()
    {
        if (Instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }
        Instance = this;
        // A later duplicate destroys its whole GameObject, so this one stays the only Instance
        // across scene loads.
        DontDestroyOnLoad(this);
        saveData = GetComponent<NBSaving>();
        challengInfo = GetComponentInChildren<ChallengeInfo>();
        // LoadWeb runs LocalLoad first, so the bags checked below exist in both modes.
        Load(null,null);
        challengData = new ChallengeData[3];
        for (int i = 0; i < 3; i++)
        {
            challengData[i] = new ChallengeData();
            // The files are named from challengeInfoFile: "lvl" gives lvl_1, lvl_2 and lvl_3.
            challengData[i].Load(string.Format("{0}_{1}",challengeInfoFile,i+1));
        }

        // A start with no saved boxes fills the box bag with two fixed boxes; saved boxes stay.
        if (saveData.boxBag.Count == 0)
        {
            saveData.boxBag.AddBox(1, 0, 0);
            saveData.boxBag.AddBox(1, 0, 0);
        }
        saveData.LocalSave();
        Debug.Log(saveData.bag.ToString());
    }

    /// <summary>
    /// These static helpers go through Instance, so they work only after Awake has set it.
    /// </summary>
    public static void Load(UnityAction _onStart,UnityAction _onFinish)
    {
        if (Instance.correctNet)
            Instance.saveData.LoadWeb(_onStart).WaitLoad(_onFinish);
        else
        {
            Instance.saveData.LocalLoad();
        }
    }

    public static void Save(UnityAction _onStart = null, UnityAction _onFinish = null)
    {
        if (Instance.correctNet)
            Instance.saveData.Save(_onStart);
        else
        {
            Instance.saveData.LocalSave();
        }
    }

    /// <summary>
    /// Returns true only when the save has finished loading and the item, treasure box and
    /// commodity tables all exist and report loaded.
    /// </summary>
    public static bool LoadFinish()
    {
        if (!Instance.saveData.loadFinish)
            return false;
        if (NBItemData.s_Instance == null)
            return false;
        if (!NBItemData.s_Instance.loaded)
            return false;
        if (NBTreasureBoxData.Instance == null)
            return false;
        if (!NBTreasureBoxData.Instance.loaded)
            return false;
        if (NBCommodityData.s_Instance == null)
            return false;
        if (!NBCommodityData.s_Instance.loaded)
            return false;
        return true;
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
