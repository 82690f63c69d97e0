/*
 * Receives download events from Java through an AndroidJavaProxy for the named Java interface and
 * turns each event into a queued message carrying the event name, key and Java data object. Unity
 * routes Java calls to these handlers by method name, so each name must match the interface's
 * method exactly.
 */
using Client.ByAndroid.Message;
using Client.Util;
using UnityEngine;

namespace Client.ByAndroid.CallBack
{
    public class DownloadCallback : AndroidJavaProxy
    {
        public DownloadCallback():
        base("com.mi.lanvarel.vr.bridgeforunity.callback.IDownloadListLoadCallback")
        {
        }

        public void videoDownloadListLoadedCompleted(string key, AndroidJavaObject data)
        {
            LogUtil.LogWithPrefix("videoDownloadListLoadedCompleted", "Tamsin: ");
            MessageQueue.Enqueue(new BaseMessage("videoDownloadListLoadedCompleted", key, data));
        }

        public void queryDownloadDetailInfoCompleted(string key, AndroidJavaObject data)
        {
            LogUtil.LogWithPrefix("queryDownloadDetailInfoCompleted", "Tamsin: ");
            MessageQueue.Enqueue(new BaseMessage("queryDownloadDetailInfoCompleted", key, data));
        }

        public void downloadVideoResult(string key, AndroidJavaObject data, string failureMsg)
        {
            LogUtil.LogWithPrefix("downloadVideoResult", "Tamsin: ");
            // Unlike the list and detail events, this result also carries failureMsg, so it is
            // wrapped in DownloadMessge rather than BaseMessage.
            MessageQueue.Enqueue(new DownloadMessge("downloadVideoResult", key, data, failureMsg));
        }

        public void downloadAppResult(string key, AndroidJavaObject data, string failureMsg)
        {
            LogUtil.LogWithPrefix("downloadAppResult", "Tamsin: ");
        }
    }
}
