/*
 * Models saved treasure boxes and the on-screen box that counts down, thaws and opens them.
 * NBBoxGroup keeps the boxes in a list and turns them to and from "id,openTime,isOpen;" records.
 * NBTreasureBoxItem binds to one NBBox and drives its isOpen code (1 counting down, 2 thawed, 3
 * bubble cleared, other values frozen) from openTime, saving through NBGameDataController after
 * state changes. Clicking an opened box removes it from the bag, grants random reward items and
 * plays an opening animation. NBUseItem maps item ids to board actions.
 */
using UnityEngine;
using System.Collections;
using NL.CMData;
using System.Collections.Generic;
using System;
using DG.Tweening;
using SELSATIX;
using UnityEngine.UI;

/// <summary>
/// One saved box: its type id, the thaw start time taken from Common.GetNowTime, and the isOpen
/// state code.
/// </summary>
public class NBBox : IFRoot {
    public int boxId;
    public int openTime;
    public int isOpen;

    public NBBox(int _id, int _openTime, int _isOpen) {
        this.boxId = _id;
        this.openTime = _openTime;
        this.isOpen = _isOpen;
    }
}

public class NBBoxGroup {
    protected List<NBBox> m_boxes = new List<NBBox>();

    public int Count {
        get { return m_boxes.Count; }
    }

    public void Clear() {
        m_boxes.Clear();
    }


    public void AddBox(NBBox _box) {
        m_boxes.Add(_box);
    }

    public void AddBox(int _id, int _openTime, int _isOpen) {
        NBBox copyItem = new NBBox(_id, _openTime, _isOpen);
        m_boxes.Add(copyItem);
    }

    /// <summary>
    /// Finds _box by reference and sets state 1 with the given start time; a box not in the group
    /// is only logged.
    /// </summary>
    public void MeltBox(NBBox _box, int _openTime) {
        NBBox meltItem = null;
        foreach (NBBox box in m_boxes) {
            if (box == _box) {
                meltItem = box;
            }
        }
        if (meltItem == null) {
            Debug.Log("无法在结构中找到此宝箱");
            return;
        }
        meltItem.openTime = _openTime;
        meltItem.isOpen = 1;
    }

    public void RemoveBox(NBBox _box) {
        for (int i = 0; i < m_boxes.Count; i++) {
            if (m_boxes[i] == _box) {
                // Remove drops the first equal element, which is this one, and the break stops
                // after one removal.
                m_boxes.Remove(m_boxes[i]);
                break;
            }
        }
    }

    public void RemoveBox(int _index) {
        if (_index >= 0 && _index < m_boxes.Count) {
            m_boxes.RemoveAt(_index);
        }
    }

    /// <summary>
    /// A new array each call, but the NBBox objects are shared, so changes to them change the
    /// group.
    /// </summary>
    public NBBox[] AsArray {
        get { return m_boxes.ToArray(); }
    }

    public override string ToString() {
        string str = string.Empty;
        foreach (NBBox box in m_boxes) {
            // Example: boxes (5,1000,1) and (7,0,0) give "5,1000,1;7,0,0;", the format
            // CreateByString reads back.
            str += string.Format("{0},{1},{2};", box.boxId, box.openTime, box.isOpen);
        }
        return str;
    }

    /// <summary>
    /// 根据从服务器端拿到的字符串生成自身结构。
    /// 格式为分号加逗号。
    /// </summary>
    /// <param name="_boxGroup"></param>
    /// <returns></returns>
    public static NBBoxGroup CreateByString(string _boxGroup) {
        NBBoxGroup returnBoxGroup = new NBBoxGroup();
        if (string.IsNullOrEmpty(_boxGroup)) {
            return returnBoxGroup;
        }
        string[] boxStrings = _boxGroup.Split(';');
        for (int i = 0; i < boxStrings.Length; i++) {
            // Skips the empty piece left after the trailing semicolon.
            if(string.IsNullOrEmpty(boxStrings[i])) {
                continue;
            }

            string[] boxString = boxStrings[i].Split(',');

            int boxId = -1;
            int openTime = 0;
            int isOpen = 0;
            // A malformed record stops parsing: boxes read before it are kept, later ones are
            // dropped.
            if (boxString.Length != 3) {
                Debug.Log("宝箱组字串异常" + boxString.Length);
                break;
            }
            // A failed TryParse writes 0, not -1, so the -1 check below only catches a literal
            // "-1" id.
            int.TryParse(boxString[0], out boxId);
            int.TryParse(boxString[1], out openTime);
            int.TryParse(boxString[2], out isOpen);

            if (boxId != -1) {                
                returnBoxGroup.AddBox(boxId, openTime, isOpen);
            }
        }
        return returnBoxGroup;
    }
}

/// <summary>
/// 宝箱对象
/// </summary>
public class NBTreasureBoxItem : MonoBehaviour {
    /// <summary>
    /// Box type id, also the reward table key when the box is opened.
    /// </summary>
    public int id;
    public string itemName;
    /// <summary>
    /// Seconds left in the thaw; a float so Update can subtract frame time.
    /// </summary>
    public float countDownTime;
    public GameObject iconImag;
    public Text countDownText;
    /// <summary>
    /// Seconds a thaw takes, compared against differences of Common.GetNowTime values.
    /// </summary>
    public int openTimeRequired;

    public bool isOpening;
    public string rewardItem;
    public string description;
    public GameObject frezzeBubble;

    private Button btnComp;
    public Sprite[] animOpenFrame;
    public GameObject boxEffect;
    public float animTime = 2.5f;
    public float finalScale = 2.5f;
    /// <summary>
    /// Seconds each opening frame stays on screen; animTime is the rise duration and finalScale the
    /// scale reached by its end.
    /// </summary>
    public float frameInterval = 0.4f;

    /// <summary>
    /// Thaw choices for thawBox: the full timer, half the timer already spent, or immediately.
    /// </summary>
    public enum openType
    {
        otNormal,
        otHalf,
        otNow,
    }

    private NBBox dataInstance;
    /// <summary>
    /// isOpen means thawed; isPlayAnim means the bubble was already cleared (state 3).
    /// </summary>
    private bool isOpen;
    private bool isPlayAnim;

    void Start () {
        btnComp = GetComponent<Button>();
    }

    /// <summary>
    /// 初始化宝箱
    /// 谨记：settonum类型方法只在新宝箱生成时使用，此方法使初始宝箱信息。
    /// </summary>
    public void InitTreasureBox(string _id, string _itemName, string _openTime, string _rewardItem, string _description) {
        // int.Parse throws on a non-numeric id or time string.
        id = int.Parse(_id);
        itemName = _itemName;
        openTimeRequired = int.Parse(_openTime);
        rewardItem = _rewardItem;
        description = _description;
        frezzeBubble.SetActive(true);
        isOpen = false;
        isOpening = false;
        isPlayAnim = false;
    }

    public void InitBoxImage(Sprite _iconImage, params Sprite[] _animFrame) {
        if (_iconImage != null) {
            iconImag.GetComponent<Image>().sprite = _iconImage;
        }
        // Reallocates only when the length differs, then copies every frame in.
        if (animOpenFrame == null || animOpenFrame.Length != _animFrame.Length) {
            animOpenFrame = new Sprite[_animFrame.Length];
        }
        for (int i = 0; i < _animFrame.Length; i++) {
            animOpenFrame[i] = _animFrame[i];
        }
    }
    
    /// <summary>
    /// 设置箱子信息
    /// 谨记：setbox方法只会在使用我的宝箱时初始化情况下调用，防止，故写在他处。
    /// </summary>
    /// <param name="_boxDataQuote"></param>
    public void SetBoxInfo(NBBox _boxDataQuote) {
        dataInstance = _boxDataQuote;
        int opened = _boxDataQuote.isOpen;
        int openTime = _boxDataQuote.openTime;

        if (opened == 1) {
            //查看宝箱是否已经解冻
            if ((Common.GetNowTime() - openTime) > openTimeRequired) {
                isOpen = true;
                _boxDataQuote.isOpen = 2;
                if (NBGameDataController.Instance != null) {
                    NBGameDataController.Save();
                }
            } else {
                countDownTime = openTimeRequired - (Common.GetNowTime() - openTime);
                countDownText.gameObject.SetActive(true);
                isOpening = true;
            }
        }

        // Tests the value read before the upgrade above, so a box just moved from 1 to 2 is not
        // handled twice.
        if(opened == 2) {
            isOpen = true;
        }
        if(opened == 3) {
            isOpen = true;
            isPlayAnim = true;
        }
    }

    // Update is called once per frame
    void Update() {
        //宝箱倒计时
        if (isOpening) {
            // Example: 3725 seconds shows as 01:02:05.
            int _remain = (int)countDownTime;
            int secRemain = _remain % 60;
            int minRemain = (_remain / 60) % 60;
            int hourRemain = _remain / 3600;
            countDownText.text = string.Format("{0:D2}:{1:D2}:{2:d2}", hourRemain, minRemain, secRemain);

            countDownTime -= Time.deltaTime;
            // At zero the box becomes state 2 and the countdown stops; the text keeps its last
            // value.
            if (countDownTime <= 0) {
                //完成后设置双参数
                isOpen = true;
                isOpening = false;
                dataInstance.isOpen = 2;
                if (NBGameDataController.Instance != null) {
                    NBGameDataController.Save();
                }
            }
        }
    }

    void OnApplicationFocus(bool focus) {
        //重新读取宝箱时间
        if (focus && dataInstance != null) {
            // Recomputed from wall-clock time because frame time stops while the app is unfocused;
            // a negative result makes a running countdown finish on the next Update.
            countDownTime = openTimeRequired - (Common.GetNowTime() - dataInstance.openTime);
        }
    }

    public void OnClickBox() {
        Debug.Log("打开宝箱");
        StartCoroutine(OpenBoxAnim());
    }

    public void OnClickBubble() {
        if (isOpening) {
            return;
        }
        // A frozen box passes itself to the thaw dialog.
        if (!isOpen) {
            ThawBox.Insctance.ShowThawBox(this);
        }
        // A thawed box that still has its bubble loses it, gets its button enabled and is saved as
        // state 3.
        if (isOpen && !isPlayAnim) {
            frezzeBubble.SetActive(false);
            btnComp.enabled = true;
            dataInstance.isOpen = 3;
            NBGameDataController.Save();
        }
    }

    /// <summary>
    /// 冰封解冻。
    /// </summary>
    /// <param name="_type"></param>
    public void thawBox(openType _type) {
        switch (_type) {
            case openType.otNormal:
                isOpening = true;
                int nowTime = Common.GetNowTime();
                dataInstance.openTime = nowTime;
                dataInstance.isOpen = 1;
                countDownTime = openTimeRequired;
                countDownText.gameObject.SetActive(true);
                break;
            case openType.otHalf:
                isOpening = true;
                nowTime = Common.GetNowTime();
                // Backdates the start by half the required time, so a reload also shows half
                // remaining; e.g. required 600 at now 5000 stores 4700 with 300 left.
                dataInstance.openTime = nowTime - openTimeRequired/2;
                dataInstance.isOpen = 1;
                countDownTime = openTimeRequired/2;
                countDownText.gameObject.SetActive(true);
                break;
            case openType.otNow:
                // No timer at all; the bubble still has to be clicked to reach state 3.
                isOpen = true;
                dataInstance.isOpen = 2;
                break;
        }
        NBGameDataController.Save();
    }

    IEnumerator OpenBoxAnim() {
        BDItem[] rewardItems = new BDItem[0];
        if (NBGameDataController.Instance != null) {
            // The box is removed from the saved bag and the rewards are granted before any
            // animation plays.
            NBGameDataController.BoxBag.RemoveBox(dataInstance);
            rewardItems = Common.RandomSomeItem(NBItemFactory.GetBoxRandomItemData(id.ToString()));
            Debug.Log("嘗試獲取物品");
            PlayBagUiController.Instance.AddItem(rewardItems);
        }
        //先压层级，避免动画播放完穿帮
        PlayBagUiController.Instance.RemoveBox(this);

        Transform icon = iconImag.transform.parent;
        BoxAnimMask.Instance.mask.SetActive(true);
        // Moves the icon's holder under the mask so it shows above the bag; it is destroyed
        // separately at the end.
        icon.transform.SetParent(BoxAnimMask.Instance.mask.transform);
        btnComp.enabled = false;

        //以中间点移动
        Vector3 targetPos = icon.parent.InverseTransformPoint(icon.transform.TransformPoint(Vector3.up * 1.5f));
        targetPos.z = 0;
        float distance = (targetPos - icon.localPosition).magnitude;
        // Speed that makes the move last animTime seconds; scaleValue likewise reaches finalScale
        // over the same time.
        distance /= animTime;

        float scaleCoefficient = 1f;
        float scaleValue = (finalScale - 1f) / animTime;
        while (icon.localPosition != targetPos) {
            icon.localPosition = Vector3.MoveTowards(icon.localPosition, targetPos, distance * Time.deltaTime);
            scaleCoefficient += scaleValue * Time.deltaTime;
            icon.transform.localScale = Vector3.one * scaleCoefficient;

            // A click skips the rest of the move; the lines after the loop snap to the final
            // position and scale.
            if (Input.GetMouseButtonDown(0)) {
                break;
            }
            yield return new WaitForSeconds(0);
        }
        icon.transform.localScale = Vector3.one * finalScale;
        icon.localPosition = targetPos;

        yield return new WaitForSeconds(0.3f);

        //Loop frame
        float frameTicker = 0;
        float waitTime = 0.2f;
        int frameIndex = 0;
        while(frameIndex< animOpenFrame.Length) {
            // The first frame appears only after frameInterval has passed.
            if (frameTicker > frameInterval) {
                iconImag.GetComponent<Image>().sprite = animOpenFrame[frameIndex];
                frameIndex++;
                frameTicker = 0;
            }
            frameTicker += Time.deltaTime;
            if (Input.GetMouseButtonDown(0)) {
                waitTime = 0;
                break;
            }
            yield return new WaitForSeconds(0);
        }
        // Shows the last frame even when a click cut the loop short, and a skip also drops the 0.2
        // second wait.
        iconImag.GetComponent<Image>().sprite = animOpenFrame[animOpenFrame.Length - 1];
        yield return new WaitForSeconds(waitTime);

        boxEffect.SetActive(true);
        yield return new WaitForSeconds(0.2f);

        //item显示动画
        BoxAnimMask.Instance.ShowItemYouGot(0.3f, 0f, rewardItems);

        //等待动画完成
        yield return new WaitForSeconds(0.35f);
        // Waits for HideBoxReward's completion to set isClose back to true.
        while (!BoxAnimMask.Instance.isClose) {
            yield return new WaitForSeconds(0);
        }
        Destroy(icon.gameObject);
        Destroy(gameObject);
    }
}

/// <summary>
/// Item ids as strings: "1" clears all bubbles, "2" refreshes them, "3" and unknown ids do nothing.
/// </summary>
public static class NBUseItem {
    /// <summary>
    /// 使用道具方法
    /// </summary>
    /// <param name="_id"></param>
    public static void Use(string _id) {
        switch (_id) {
            case "1":
                UseItemCleanAll();
                break;
            case "2":
                UseItemRefreshAll();
                break;
            case "3":
                break;
        }
    }
        
    private static void UseItemCleanAll() {
        // Only where a scene holds the board.
        if (BubbleManager.Instance != null) {
            BubbleManager.Instance.CleanAllBubble();
        }
    }

    private static void UseItemRefreshAll() {
        if (BubbleManager.Instance != null) {
            BubbleManager.Instance.ReFreshAll(0, null);
        }
    }
}
