/*
 * Queues a networkChange message whose key packs both network flags into one number.
 */
using Client.ByAndroid.Message;
using Client.Util;

/// <summary>
/// 网络状态回调
/// </summary>
public class NetworkChangeCallback : UnityEngine.AndroidJavaProxy
{
    public NetworkChangeCallback()
        : base("com.mi.lanvarel.vr.bridgeforunity.callback.INetworkChangeCallback")
    {
    }

    /// <summary>
    /// 网络状态改变
    /// </summary>
    /// <param name="isConnected">是否可用</param>
    /// <param name="isWifi">是否wifi</param>
    public void networkChange(bool isConnected, bool isWifi)
    {
        LogUtil.LogWithPrefix(string.Format("networkChange isConnected:{0}, isWifi:{1}", isConnected.ToString(), isWifi.ToString()), "Tamsin: ");
        // Connected adds 2 and wifi adds 1, so "0" means neither, "2" connected without wifi, "3"
        // connected over wifi, and "1" wifi reported while not connected.
        int key = 0;
        if (isConnected)
        {
            key += 2;
        }
        if (isWifi)
        {
            key += 1;
        }
        MessageQueue.Enqueue(new BaseMessage("networkChange", key.ToString(), null));
    }
}
