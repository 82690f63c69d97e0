/*
 * Contract for receiving messages that Android sends back as a BaseMessage.
 */
using Client.ByAndroid.Message;

namespace Client.ByAndroid.Handler
{
    /// <summary>
    /// 用于处理Android发来的消息
    /// </summary>
    public interface IHandler
    {
        void OnAndroidCallBack(BaseMessage message);
    }
}
