/*
 * Builds item and treasure box views from prefabs. The first factory's Awake sets Instance, and
 * the static makers read their prefabs from it, so no maker may run before that Awake. A bubble
 * item copy gets only its id here; its count, name and icon come later from SetBubbleItemInfo. A
 * treasure box copy is filled from its row of the box table, and each of its animation frames is
 * looked up by name.
 */
using NL.CMData;
using UnityEngine;

/// <summary>
/// Makes the bag's item and treasure box views from their prefabs and the item and box tables.
/// </summary>
public class NBItemFactory : MonoBehaviour
{
    public static NBItemFactory Instance;

    public NBBubbleItem bubbleItemPrefab;
    public NBTreasureBoxItem treasureBoxPrefab;

    private void Awake()
    {
        // Only the first factory becomes Instance; a later one stays but is not read by the static
        // makers.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// True once the item and box tables have loaded.
    /// </summary>
    public bool loadFinished
    {
        get
        {
            // Each table must exist and report loaded; a missing table reads as not finished
            // instead of throwing.
            return NBItemData.s_Instance != null && NBItemData.s_Instance.loaded
                && NBTreasureBoxData.Instance != null && NBTreasureBoxData.Instance.loaded;
        }
    }

    public static GameObject GetABubbleItem(string _id)
    {
        NBBubbleItem item = Instantiate(Instance.bubbleItemPrefab);
        // int.Parse throws on an id that is not a whole number.
        item.id = int.Parse(_id);
        item.gameObject.SetActive(true);
        return item.gameObject;
    }

    public static GameObject GetATreasureBox(string _id)
    {
        NITreasureBox info = GetBoxRandomItemData(_id);
        NBTreasureBoxItem box = Instantiate(Instance.treasureBoxPrefab);
        box.gameObject.SetActive(true);
        box.InitTreasureBox(info.id, info.name, info.openTime, info.rewardItem, info.description);
        // animFrames lists sprite names separated by ';', e.g. "open1;open2" gives two frames,
        // looked up in that order.
        string[] frames = info.animFrames.Split(';');
        Sprite[] sprites = new Sprite[frames.Length];
        for (int i = 0; i < frames.Length; i++)
        {
            sprites[i] = NBTreasureBoxData.Instance.GetBoxIconSprite(frames[i]);
        }
        box.InitBoxImage(NBTreasureBoxData.Instance.GetBoxIconSprite(info.icon), sprites);
        return box.gameObject;
    }

    public static NITreasureBox GetBoxRandomItemData(string _id)
    {
        return NBTreasureBoxData.Instance.GetBoxInfoById(_id);
    }
}
