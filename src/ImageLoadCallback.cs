/*
 * Receives image-load results from Java and queues each one as an imageLoadedCompleted message,
 * keyed by the image uri and carrying the Java data object.
 */
using Client.ByAndroid.Message;
using Client.Util;
using UnityEngine;

public class ImageLoadCallback : AndroidJavaProxy
{
    public ImageLoadCallback():
    base("com.mi.lanvarel.vr.bridgeforunity.callback.IImageLoadCallback")
    {
    }

    public void imageLoadedCompleted(string uri, AndroidJavaObject dataObj)
    {
        LogUtil.LogWithPrefix("imageLoadedCompleted uri: " + uri, "Tamsin: ");
        MessageQueue.Enqueue(new BaseMessage("imageLoadedCompleted", uri, dataObj));
    }
}
