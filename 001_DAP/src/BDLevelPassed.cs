/*
 * Shows or hides the passed-effect sprite, doing nothing when it is unset.
 */
using UnityEngine;

public class BDLevelPassed : MonoBehaviour {

    public NSprite EFF_PassedSP;

    protected void DELevelPassed()
    {
        if (this.EFF_PassedSP != null)
            this.EFF_PassedSP.gameObject.SetActive(true);
    }

    protected void DELevelBegin()
    {
        if (this.EFF_PassedSP != null)
            this.EFF_PassedSP.gameObject.SetActive(false);
    }
}
