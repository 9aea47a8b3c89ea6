/*
 * Keeps the bag screen's item and box entries in step with the saved bags. Init creates empty
 * lookup collections, then fills both grids. UpdateItemBag and UpdateBubbleItem add an entry for a
 * new item id or update the count of an existing one, while UpdateBoxBag appends entries only for
 * saved boxes beyond those already shown. AddItem writes items into the saved item bag and saves
 * locally without refreshing the UI.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayBagUiController : MonoBehaviour {
    public GameObject firstTab;

    public Transform bubbleItemGrid;
    public Transform treasureBoxGrid;

    /// <summary>
    /// Keyed by item id; entries are never removed here, so an item missing from the bag keeps its
    /// old entry.
    /// </summary>
    private Dictionary<int, NBBubbleItem> bubbleItemGroup;
    public List<NBTreasureBoxItem> tboxItemGroup;

    public static PlayBagUiController Instance;

    private void Awake() {
        if (Instance != null) {
            // Destroys the whole duplicate object and returns before Instance is touched.
            DestroyImmediate(gameObject);
            return;
        }
        Instance = this;
    }

    private void Start() {
    }

    private void Update() {
    }

    /// <summary>
    /// 读取背包
    /// </summary>
    public void LoadBag() {
        //读取道具背包
        bubbleItemGroup = new Dictionary<int, NBBubbleItem>();

        //读取箱子背包
        tboxItemGroup = new List<NBTreasureBoxItem>();

        // UpdateItemBag needs the dictionary created above, so Init must run first.
        UpdateItemBag();
        UpdateBoxBag();
    }

    public void UpdateItemBag() {
        BDItem[] itemsQuote = NBGameDataController.ItemBag.AsArry;
        for (int i = 0; i < itemsQuote.Length; i++) {
            if (bubbleItemGroup.ContainsKey(itemsQuote[i].itemid)) {
                // An existing entry only gets its count replaced by the bag's total.
                bubbleItemGroup[itemsQuote[i].itemid].Count = itemsQuote[i].count;
            } else {
                GameObject tempGo = NBItemFactory.GetABubbleItem(itemsQuote[i].itemid.ToString());
                NBBubbleItem tempItem = tempGo.GetComponent<NBBubbleItem>();
                tempItem.SetBubbleItemInfo(itemsQuote[i].count, false, false, itemsQuote[i]);
                tempItem.transform.SetParent(bubbleItemGrid);
                tempItem.transform.localScale = Vector3.one;
                tempItem.transform.position = Vector3.zero;
                // Keyed by the new component's id, while the lookup above uses the bag item's id.
                bubbleItemGroup.Add(tempItem.id, tempItem);
            }
        }
    }

    public void UpdateBubbleItem(BDItem _item) {
        if (bubbleItemGroup.ContainsKey(_item.itemid)) {
            bubbleItemGroup[_item.itemid].Count = _item.count;
        }
        else {
            GameObject tempGo = NBItemFactory.GetABubbleItem(_item.itemid.ToString());
            NBBubbleItem tempItem = tempGo.GetComponent<NBBubbleItem>();
            tempItem.SetBubbleItemInfo(_item.count, false, false, _item);
            tempItem.transform.SetParent(bubbleItemGrid);
            tempItem.transform.localScale = Vector3.one;
            tempItem.transform.position = Vector3.zero;
            bubbleItemGroup.Add(tempItem.id, tempItem);
        }
    }

    /// <summary>
    /// 刷新宝箱背包
    /// </summary>
    public void UpdateBoxBag() {
        NBBox[] boxArry = NBGameDataController.Instance.saveData.boxBag.AsArray;
        //使用数量比较，解决一个一个箱子读取时，箱子多于存档时的问题
        //刷新
        //存档中多了箱子，添加箱子对象，并检索进去
        if (tboxItemGroup.Count < boxArry.Length) {
            for (int i = tboxItemGroup.Count; i < boxArry.Length; i++) {
                GameObject tempGo = NBItemFactory.GetATreasureBox(boxArry[i].boxId.ToString());
                NBTreasureBoxItem tempBox = tempGo.GetComponent<NBTreasureBoxItem>();

                // SetBoxInfo may move a finished thaw to state 2 and save right away.
                tempBox.SetBoxInfo(boxArry[i]);
                tempBox.transform.SetParent(treasureBoxGrid);
                tempBox.transform.localScale = Vector3.one;
                tempBox.transform.position = Vector3.zero;
                tboxItemGroup.Add(tempBox);
            }
        }
    }

    /// <summary>
    /// 从道具背包中删除箱子对象，并刷新列表
    /// 谨记：删除背包中对象并不是删除存档中的数据，此处删除对象后，进行重新生成列表
    /// 存档中的内容被删除物体就销毁。
    /// </summary>
    /// <param name="_box"></param>
    public void RemoveBox(NBTreasureBoxItem _box) {
        if (_box != null) {
            // Drops only the list entry, so the count comparison in UpdateBoxBag matches the saved
            // bag again; the box destroys its own GameObject.
            tboxItemGroup.Remove(_box);
        }
    }


    /// <summary>
    /// 添加背包中的道具。
    /// 修改内存中的存档，并保存本地存档。
    /// </summary>
    /// <param name="_items"></param>
    public void AddItem(params BDItem[] _items) {
        if (_items == null) {
            return;
        }
        for (int i = 0; i < _items.Length; i++) {
            NBGameDataController.ItemBag.AddItem(_items[i]);
        }
        // One local save after all items are added.
        NBGameDataController.Instance.saveData.LocalSave();
    }

    public void Init() {
        LoadBag();
    }
}
