/*
 * Shows a reward popup of item icons over a mask and hides it again, reusing one icon object per
 * item id. ShowItemYouGot gets or builds each icon through GetAItemIcon, parents it to the reward
 * grid and bounces the window in. HideBoxReward shrinks the window, moves every pooled icon back
 * under poolTran, sets isClose and refreshes the player's item bag. Other code polls isClose to
 * learn when the popup has been dismissed.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class BoxAnimMask : MonoBehaviour {

    public static BoxAnimMask Instance;

    public GameObject mask;

    public GameObject rewardWindow;
    public Transform rewardGrid;

    public GameObject iconPrefab;
    public Transform poolTran;

    /// <summary>
    /// Keyed by item id; entries are only ever added, so the pool grows by one icon per distinct id
    /// shown.
    /// </summary>
    private Dictionary<int, GameObject> iconPool;

    public bool isClose = true;

	void Awake () {
        if(Instance != null) {
            // A duplicate destroys only this component, not its GameObject, and still creates its
            // own pool below.
            DestroyImmediate(this);
        }
        else {
            Instance = this;
        }
        iconPool = new Dictionary<int, GameObject>();
    }
	
    public void ShowItemYouGot(float _time, float _delay, params BDItem[] _items) {
        if(_items != null) {
            for (int i = 0; i < _items.Length; i++) {
                Transform icon = GetAItemIcon(_items[i].itemid, _items[i].count).transform;
                icon.SetParent(rewardGrid);
                icon.position = Vector3.zero;
                icon.localScale = Vector3.one;
            }
        }

        mask.SetActive(true);
        rewardWindow.SetActive(true);
        rewardWindow.transform.localScale = Vector3.zero;
        rewardWindow.transform.SetAsLastSibling();
        rewardWindow.transform.DOScale(1, _time).SetEase(Ease.OutBounce).SetDelay(_delay);

        isClose = false;
    }

    public void HideBoxReward(float _time) {
        rewardWindow.transform.DOScale(0f, _time).SetEase(Ease.InBack).OnComplete(
            delegate {
                foreach (var item in iconPool) {
                    item.Value.transform.SetParent(poolTran);
                }
                mask.SetActive(false);
                rewardWindow.SetActive(false);
                isClose = true;
                //刷新包裹
                PlayBagUiController.Instance.UpdateItemBag();
            }
        );
    }

    public GameObject GetAItemIcon(int _id, int _count) {
        NBItemInfo info = NBItemData.s_Instance.GetItemInfoById(_id.ToString());
        GameObject anIcon;
        // A reused icon only gets its count changed; its sprites and name stay from when it was
        // first built.
        if (iconPool.ContainsKey(_id)) {
            anIcon = iconPool[_id];
            anIcon.GetComponent<GetItemIcon>().SetCount(_count);
        }
        else {
            anIcon = Instantiate(iconPrefab);
            Sprite mainSprite = NBItemData.GetItemSprite(info.mainIcon);
            Sprite backSprite = NBItemData.GetItemSprite(info.backIcon);
            Sprite maskSprite = NBItemData.GetItemSprite(info.maskIcon);

            anIcon.GetComponent<GetItemIcon>().SetIconInfo(mainSprite, backSprite, maskSprite, info.name, _count.ToString());
            iconPool.Add(_id, anIcon);
        }
        return anIcon;
    }

    public void OnClickIKnow() {
        HideBoxReward(0.3f);
    }
}
