/*
 * Turns the Java scan-finished callback into a localVideoScanCompleted message with an empty key
 * and no data object.
 */
using Client.ByAndroid.Message;
using Client.Util;

public class LocalVideoScanCallback : UnityEngine.AndroidJavaProxy
{
    public LocalVideoScanCallback()
        : base("com.mi.lanvarel.vr.bridgeforunity.callback.ILocalVideoScanCallback")
    {
    }

    public void localVideoScanCompleted()
    {
        LogUtil.LogWithPrefix("localVideoScanCompleted", "Tamsin: ");
        MessageQueue.Enqueue(new BaseMessage("localVideoScanCompleted", string.Empty, null));
    }
}
