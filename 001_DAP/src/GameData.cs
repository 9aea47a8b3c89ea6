/// <summary>
/// Cross-scene game data, held by the one NBGameDataController: the save, the level and tip tables,
/// and the count of retries since the last interstitial.
/// </summary>
public static class GameData
{
    public static int ADInterval = 0;

    /// <summary>
    /// Null (Unity null) when no data controller is loaded.
    /// </summary>
    public static NBGameDataController Instacne
    {
        get { return NBGameDataController.Instance; }
    }

    public static NBSaving SaveData
    {
        get { return Instacne.saveData; }
    }

    public static BDLevel LevelData
    {
        get { return Instacne.GetComponentInChildren<BDLevel>(true); }
    }

    public static BDTip Tip
    {
        get { return Instacne.GetComponentInChildren<BDTip>(true); }
    }
}
