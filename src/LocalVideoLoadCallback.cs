/*
 * Receives local video list events from Java and queues each as a message named after the event.
 * Neither event has a key, so an empty string is used and the Java data object is passed along.
 */
using Client.ByAndroid.Message;
using Client.Util;

public class LocalVideoLoadCallback : UnityEngine.AndroidJavaProxy
{
    public LocalVideoLoadCallback():
        base("com.mi.lanvarel.vr.bridgeforunity.callback.ILocalVideoLoadCallback")
    {
    }

    public void localVideoLoadCompleted(UnityEngine.AndroidJavaObject dataObj)
    {
        LogUtil.LogWithPrefix("localVideoLoadCompleted", "Tamsin: ");
        MessageQueue.Enqueue(new BaseMessage("localVideoLoadCompleted", string.Empty, dataObj));
    }

    public void localVideoInfoChanged(UnityEngine.AndroidJavaObject dataObj)
    {
        LogUtil.LogWithPrefix("localVideoInfoChanged", "Tamsin: ");
        MessageQueue.Enqueue(new BaseMessage("localVideoInfoChanged", string.Empty, dataObj));
    }
}
