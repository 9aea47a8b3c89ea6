/*
 * Shows the target object when this object's Toggle is on and hides it when off, moving the
 * target's first child back to its local origin on every show.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagTabController : MonoBehaviour {
    public GameObject target;
    public bool isVertical = true;

    /// <summary>
    /// 当标签被点击时，显示和关闭目标标签。
    /// </summary>
	public void OnClickToggle () {
        if (target == null) {
            return;
        }
        Toggle tabToggle = GetComponent<Toggle>();
        if (tabToggle.isOn) {
            target.SetActive(true);
            //目标激活时恢复位置。
            target.transform.GetChild(0).localPosition = Vector3.zero;
        }
        else {
            target.SetActive(false);
        }
	}
}
