using Client.ByAndroid.Message;
using Client.Util;

/// <summary>
/// The host reports a brightness change; the message only asks BrightnessSlider to refresh.
/// </summary>
public class BrightnessCallback : UnityEngine.AndroidJavaProxy
{
    public BrightnessCallback()
        : base("com.mi.lanvarel.vr.bridgeforunity.callback.IBrightnessCallback")
    {
    }

    public void brightnessChanged(int brightness)
    {
        LogUtil.LogWithPrefix("brightnessChanged brightness:" + brightness, "Tamsin: ");
        MessageQueue.Enqueue(new BaseMessage("setBrightnessCallback", brightness.ToString(), null));
    }
}
