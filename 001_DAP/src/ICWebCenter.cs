using SELSATIX.Web;
using UnityEngine;

/// <summary>
/// The web center: the device's account and the request settings; hands each request to its child
/// page of the same function.
/// </summary>
public class ICWebCenter : MonoBehaviour
{
    public static ICWebCenter CENTER;

    public string SP;
    public string KEY;
    public float MaxWait = 4.0f;
    public string ACC;
    public string NICKY;
    public string MZUserId;

    private void Awake()
    {
        if (CENTER != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        CENTER = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// A function no page serves reports failure to the requester.
    /// </summary>
    public static ICWebPage Request(ICWebRequester _req)
    {
        foreach (ICWebPage page in CENTER.GetComponentsInChildren<ICWebPage>(true))
        {
            if (page.Function == _req.Function)
            {
                page.PageOpen(_req);
                return page;
            }
        }
        BDebug.Log(BDebug.DebugType.dtError, 3, "[ICWebCenter ...NoPage]:" + _req.ToString(), CENTER.gameObject);
        if (_req.OnLoaded != null)
        {
            _req.OnLoaded.Invoke(string.Empty, new NWResult(1, "NoPage"));
        }
        return null;
    }
}
