/*
 * Forwards stream URL results from Java as queued messages. The message is named GetVideoStreamUrl
 * rather than after the callback, so consumers must match on that name.
 */
using Client.ByAndroid.CallBack;
using Client.ByAndroid.Message;
using Client.Util;
using UnityEngine;

public class StreamUrlLoadCallback : AndroidJavaProxy
{
    public StreamUrlLoadCallback() :
    base("com.mi.lanvarel.vr.bridgeforunity.callback.IStreamUrlLoadCallback")
    {
    }

    public void streamUrlLoadedCompleted(string key, AndroidJavaObject dataObj)
    {
        LogUtil.LogWithPrefix("StreamUrlLoadCallback", "Tamsin: ");
        MessageQueue.Enqueue(new BaseMessage("GetVideoStreamUrl", key, dataObj));
    }
}
