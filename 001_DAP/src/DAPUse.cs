/*
 * Demo buttons for the ads. Each Play method checks DAPCenter's ad before playing it and chains
 * end, click and error handlers, while Update copies the counters into uiText every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DAP;
using UnityEngine.SceneManagement;
public class DAPUse : MonoBehaviour
{
    public int BannerClick;
    public int VideoEnd;
    public int InterClick;
    public int InterErr;

    public Text uiText;
    private void Update()
    {
        if (uiText != null)
        {
            uiText.text = string.Format("Bn:{0}   MV:{1}   In:{2}   InErr:{3}", BannerClick, VideoEnd, InterClick, InterErr);
        }
    }

    public void PlayBanner()
    {
    }

    public void PlayVideo()
    {
        // Plays only an already loaded video, and VideoEnd rises once per end callback.
        if (DAPCenter.VIDEO != null && DAPCenter.VIDEO.Loaded)
            DAPCenter.VIDEO.Play().WaitForEnd(() => { VideoEnd++; });
    }

    public void PlayInter()
    {
        DAPLog.Add("PlayInter...");
        if (DAPCenter.INTER != null && DAPCenter.INTER.isCouldPlay)
        {
            DAPCenter.INTER.Play().
                WaitForEnd(() =>
                {
                    DAPLog.Add("Inter End");
                }).
                WaitForClick(() =>
                {
                    DAPLog.Add("Inter Click");
                }).
                WaitForError(() =>
                {
                    DAPLog.Add("Inter Error");
                });
        }
    }

    // 在你想弹出插页广告的地方调用以下方法
    public void PlayInterExsample()
    {
        // GetCount advances the counter on every call, even when nothing is shown. With interval
        // 3, the ad shows on the first, fourth and seventh calls after protection ends. It never
        // shows during protection, because GetCount returns -1 then.
        if (DAPCenter.INTER != null && DAPCenter.INTER.GetCount() == 1)
        {
            DAPCenter.INTER.SetLoadSuccess();
            DAPCenter.INTER.Play().WaitForClick(() =>
            {
                DAPLog.Add("interAD wait for click");
            }).WaitForError(() =>
            {
                DAPLog.Add("interAD wait for error");
            }).WaitForEnd(() =>
            {
                DAPLog.Add("interAD wait for end");
            });
        }
        else
        {
            DAPLog.Add("interAD is null or not right count");
        }
    }
}
