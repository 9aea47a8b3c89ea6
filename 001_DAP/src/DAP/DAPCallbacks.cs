/*
 * Declares delegate types for ad callbacks: exit, interstitial and video ads each get success
 * callbacks and an error callback that receives an int error code. Two internal interfaces create
 * a bridge from a JSON config string, and one also loads a notification by an int id.
 */
namespace DAP
{
    public delegate void ADActionCall();

    public delegate void InterADActionCall();

    public delegate void DAPExitAdBridgeCallback();

    public delegate void DAPExitAdErrorCallback(int errorCode);

    public delegate void DAPInterstitialAdBridgeCallback();

    internal delegate void DAPInterstitialAdBridgeErrorExternalCallback(int errorCode);

    internal delegate void DAPInterstitialAdBridgeExternalCallback();

    public delegate void DAPInterstitialAdErrorCallback(int errorCode);

    /// <summary>
    /// The two flags report separately whether the view counted as successful and whether the
    /// call-to-action was clicked; NotificationCallback has the same shape.
    /// </summary>
    public delegate void DAPVideoAdEndCallback(bool isSuccessfulView, bool isCallToActionClicked);

    public delegate void DAPVideoAdErrorCallback(int errorCode);

    public delegate void DAPVideoAdPlayableCallback();

    public delegate void DAPVideoAdStartCallback();

    public delegate void NotificationCallback(bool isSuccessfulView, bool isCallToActionClicked);

    internal interface IDuAdNetworkBridge
    {
        void Create(string configJson);

        void LoadNotification(int sid);
    }

    internal interface IDuVideoAdSDKBridge
    {
        void create(string configJson);
    }
}
