/*
 * Receives content-loading notifications from Java through an AndroidJavaProxy bound to a Java
 * callback interface. Each method turns its call into a queued message named after the method,
 * passing the key and the Java data object through unchanged. Every method logs on entry and exit
 * around a single enqueue. The more-list method differs by using a message type that also records
 * whether more items exist.
 */
using Client.ByAndroid.Message;
using Client.Util;
using UnityEngine;

public class ContentLoadCallback : AndroidJavaProxy {

    private const string PREFIX = "Tovan: ";
    
	/// <summary>
	/// The base constructor names the Java interface this proxy implements, and Java calls reach
	/// these methods by matching their names, so renaming one breaks its dispatch.
	/// </summary>
	public ContentLoadCallback() : base("com.mi.dlabs.vr.bridgeforunity.callback.IContentLoadCallback")
    {
    }

    public void localVideo3DMainTabLoadedCompleted(string key, AndroidJavaObject data)
    {
        LogUtil.LogWithPrefix("localVideo3DMainTabLoadedCompleted start!", PREFIX);
        MessageQueue.Enqueue(new BaseMessage("localVideo3DMainTabLoadedCompleted", key, data));
        LogUtil.LogWithPrefix("localVideo3DMainTabLoadedCompleted end!", PREFIX);
    }
    
    public void remoteVideo3DMainTabLoadedCompleted(string key, AndroidJavaObject data)
    {
        LogUtil.LogWithPrefix("remoteVideo3DMainTabLoadedCompleted start", PREFIX);
        MessageQueue.Enqueue(new BaseMessage("remoteVideo3DMainTabLoadedCompleted", key, data));
        LogUtil.LogWithPrefix("remoteVideo3DMainTabLoadedCompleted end", PREFIX);
    }

    public void localVideo3DModuleLoadedCompleted(string key, AndroidJavaObject data)
    {
        LogUtil.LogWithPrefix("localVideo3DModuleLoadedCompleted start", PREFIX);
        MessageQueue.Enqueue(new BaseMessage("localVideo3DModuleLoadedCompleted", key, data));
        LogUtil.LogWithPrefix("localVideo3DModuleLoadedCompleted end", PREFIX);
    }
    
    public void remoteVideo3DModuleLoadedCompleted(string key, AndroidJavaObject data)
    {
        LogUtil.LogWithPrefix("remoteVideo3DModuleLoadedCompleted start", PREFIX);
        MessageQueue.Enqueue(new BaseMessage("remoteVideo3DModuleLoadedCompleted", key, data));
        LogUtil.LogWithPrefix("remoteVideo3DModuleLoadedCompleted end", PREFIX);
    }

    /// <summary>
    /// hasMore is logged and also stored in the MoreDataMessage, so the consumer gets it together
    /// with the data.
    /// </summary>
    public void remoteVideo3DMoreListLoadedCompleted(string key, AndroidJavaObject data, bool hasMore)
    {
        LogUtil.LogWithPrefix("remoteVideo3DMoreListLoadedCompleted start hasMore: " + hasMore, PREFIX);
        MessageQueue.Enqueue(new MoreDataMessage("remoteVideo3DMoreListLoadedCompleted", key, data, hasMore));
        LogUtil.LogWithPrefix("remoteVideo3DMoreListLoadedCompleted end", PREFIX);
    }

}
