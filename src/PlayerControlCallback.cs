/*
 * Receives the host player's control events through a Java interface proxy. Each event becomes a
 * message object named after its callback method, and onBufferingUpdate also carries the buffering
 * percent. onReload writes a log line before it queues its message.
 */
using Client.ByAndroid.Message;
using Client.Util;

/// <summary>
/// Player events from the host, queued into ShortMessageQueue so they run on the main thread.
/// </summary>
public class PlayerControlCallback : UnityEngine.AndroidJavaProxy
{
    public PlayerControlCallback()
        : base("com.mi.lanvarel.vr.bridgeforunity.callback.IPlayerControlCallback")
    {
    }

    /// <summary>
    /// Java calls these methods by name, so renaming one silently drops that event.
    /// </summary>
    public void onBufferingUpdate(int percent)
    {
        ShortMessageQueue.Enqueue(new MediaBufferingShortMessage("onBufferingUpdate", percent));
    }

    public void onPlaying()
    {
        ShortMessageQueue.Enqueue(new MediaPlayShortMessage("onPlaying"));
    }

    public void onSeekComplete()
    {
        ShortMessageQueue.Enqueue(new MediaSeekCompleteMessage("onSeekComplete"));
    }

    public void onNotSeekable()
    {
        ShortMessageQueue.Enqueue(new MediaNotSeekableMessage("onNotSeekable"));
    }

    public void onReload()
    {
        LogUtil.LogWithPrefix("PlayerControlCallback onReload", "Obdator: ");
        ShortMessageQueue.Enqueue(new MediaReloadMessage("onReload"));
    }
}
