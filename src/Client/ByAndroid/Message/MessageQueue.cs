/*
 * Carries messages from the Android side into Unity's main loop. BaseMessage and its subclasses
 * hold a type name, a key and a Java payload, and go into MessageQueue. ShortMessage subclasses
 * carry small player events and go into ShortMessageQueue; both queues are guarded by locks.
 * MessageQueueCoroutine drains both queues from Update. Each frame it takes at most one content
 * message and routes it by type string to models, the handler registry, the sprite manager or the
 * player, then runs up to five short messages.
 */
using Client.ByAndroid.Bridge;
using Client.ByAndroid.Data;
using Client.Controller;
using Client.UI;
using Client.UI.Common;
using Client.UI.Extension;
using Client.UI.Message;
using Client.UI.Model;
using Client.Util;
using System;
using System.Collections.Generic;
using Unique;
using UnityEngine;

namespace Client.ByAndroid.Message
{
    #region BaseMessage
    public class BaseMessage
    {
        public BaseMessage(string messageType,string key, AndroidJavaObject data)
        {
            this.MessageType = messageType;
            this.Key = key;
            this.Data = data;
        }
        /// <summary>
        /// What Key holds depends on the type: a handler key, an image key, toast text or network
        /// flags, as read in _HandleMessage.
        /// </summary>
        public string MessageType;
        public string Key;
        public AndroidJavaObject Data;
    }
    #endregion
    #region MoreDataMessage
    public class MoreDataMessage : BaseMessage
    {
        public MoreDataMessage(string messageType, string key, AndroidJavaObject data, bool hasMore)
            :base(messageType, key, data)
        {
            this.HasMore = hasMore;
        }
        /// <summary>
        /// Whether further pages remain after this one; the more-data handler forwards it with the
        /// content.
        /// </summary>
        public bool HasMore;
    }
    #endregion
    #region DownloadMessge
    public class DownloadMessge : BaseMessage
    {
        public DownloadMessge(string messageType, string key, AndroidJavaObject data, string failureMsg)
            : base(messageType, key, data)
        {
            this.FailureMsg = failureMsg;
        }
        /// <summary>
        /// Text shown as a toast when a download result arrives with no data.
        /// </summary>
        public string FailureMsg;
    }
    #endregion
    #region MessageQueue
    public class MessageQueue
    {
        private static Queue<BaseMessage> _contentMessageQueue = new Queue<BaseMessage>();
        /// <summary>
        /// Each operation locks the queue object, so enqueues from other threads and the reads in
        /// Update happen one at a time.
        /// </summary>
        public static void Enqueue(BaseMessage message)
        {
            lock (_contentMessageQueue)
            {
                _contentMessageQueue.Enqueue(message);
            }
        }
        /// <summary>
        /// Queue.Dequeue throws on an empty queue, so callers check HasNewContentMessage first, as
        /// Update does.
        /// </summary>
        public static BaseMessage Dequeue()
        {
            lock (_contentMessageQueue)
            {
                return _contentMessageQueue.Dequeue();
            }
        }
        public static bool HasNewContentMessage()
        {
            lock (_contentMessageQueue)
            {
                return _contentMessageQueue.Count > 0;
            }
        }
    }
    #endregion
    #region MessageQueueCoroutine
    public class MessageQueueCoroutine : MonoBehaviour
    {
        #region MessageType
        const int SHORT_MESSAGE_HANDLE = 5;
        #endregion
        void Awake()
        {
            // Keeps this drainer alive across scene loads so queued messages are still handled.
            DontDestroyOnLoad(this.gameObject);
        }
        void Update()
        {
            // Only one content message is handled per frame, so a burst of N messages takes N
            // frames to clear.
            if (MessageQueue.HasNewContentMessage())
            {
                _HandleMessage(MessageQueue.Dequeue());
            }
            // Each pass checks the queue again, so a frame runs between zero and five short
            // messages. After a reload clears the queue, the remaining passes find nothing.
            for (int i = 0; i < SHORT_MESSAGE_HANDLE; ++i)
            {
                if (ShortMessageQueue.HasNewMessage())
                {
                    ShortMessage message = ShortMessageQueue.Dequeue();
                    if (null != message)
                    {
                        message.DoHandle();
                    }
                }
            }
        }
        private static Dictionary<string, int> s_messageTypeMap;
        private static Action s_messageHandler;
        /// <summary>
        /// Type strings not listed below fall through the switch and are dropped.
        /// </summary>
        private void _HandleMessage(BaseMessage baseMessage)
        {
            if (null == baseMessage)
            {
                return;
            }
            switch (baseMessage.MessageType)
            {
                case "localVideo3DMainTabLoadedCompleted":
                case "remoteVideo3DMainTabLoadedCompleted":
                {
                    // Main-tab content replaces the launcher menu's data only when it reports
                    // itself valid; otherwise it is discarded.
                    VideoMainList3DContent content = new VideoMainList3DContent(baseMessage.Data);
                    if (null != content && content.IsValid)
                    {
                        Singleton<LauncherMenuModel>.Instance.ResetData(content);

                    }
                }
                break;
                case "localVideo3DModuleLoadedCompleted":
                case "remoteVideo3DModuleLoadedCompleted":
                case "remoteVideo3DMoreListLoadedCompleted":
                // These are replies to earlier requests, so they go to the handler registered
                // under the message's key, which is then removed.
                MessageHandlerKeyManger.Instance.HandleMessage(baseMessage.Key, baseMessage);
                break;
                case "imageLoadedCompleted":
                // Key tells the sprite manager which thumbnail request this texture data answers.
                SpriteManager.Instance.OnTextureThumbnailCallBack(baseMessage.Key, baseMessage.Data);
                break;
                case "videoDownloadListLoadedCompleted":
                {
                    DownloadListModel.Instance.SetData(baseMessage.Data);
                }
                break;
                case "queryDownloadDetailInfoCompleted":
                {
                    DownloadListModel.Instance.OnSynchronizeDownloadingInfo(baseMessage.Data);
                }
                break;
                case "downloadVideoResult":
                // A null payload means failure: the failure text is queued as a toast, and the
                // null payload is still passed on to the download list.
                DownloadMessge message = baseMessage as DownloadMessge;
                if (null != message && null == baseMessage.Data)
                {
                    UIToastQueue.Enqueue(message.FailureMsg);
                }
                DownloadListModel.Instance.OnReceiveDownloadRequest(baseMessage.Data);
                break;
                case "GetVideoStreamUrl":
                ApplicationModel.OnPlayOnlineVideo(baseMessage.Data);
                break;
                case "localVideoLoadCompleted":
                ApplicationModel.OnGetLocalVideoListData(baseMessage.Data);
                break;
                case "localVideoInfoChanged":
                ApplicationModel.OnLocalVideoInfoChanged(baseMessage.Data);
                break;
                case "localVideoScanCompleted":
                {
                    // 扫描完成, 重新拉取数据
                    UnityAndroidBridge.StartLoadLocalVideo();
                }break;
                case "showToast":
                // For this type the toast text travels in Key, not in Data.
                UIToastQueue.Enqueue(baseMessage.Key);
                break;
                case "setBrightnessCallback":
                if (null != BrightnessSlider.Instance)
                {
                    BrightnessSlider.Instance.Refresh();
                }
                break;
                case "networkChange":
                int networkFlags;
                // Key holds NetworkChangeCallback's bits: 0x02 means connected, 0x01 means WiFi. A
                // value that does not parse is ignored.
                if (int.TryParse(baseMessage.Key, out networkFlags))
                {
                    // For example, Key "3" means connected over WiFi, "2" means connected on
                    // another network and "0" means disconnected.
                    bool isConnected = (networkFlags & 0x02) != 0;
                    bool isWifi = (networkFlags & 0x01) != 0;
                    // Losing the network pauses only a stream that is playing; local files play on.
                    if (!isConnected)// wifi网络不可用
                    {
                        if(null != MediaPlayerCtrl.Instance 
                            && ApplicationModel.isUrl(ApplicationModel.videoPath)
                            && MediaPlayerCtrl.Instance.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
                        {
                            MediaPlayerCtrl.Instance.Pause();
                            if(null != MessageBoxUI.Instance)
                            {
                                MessageBoxUI.Instance.ShowConfirmStyle(
                                    "当前网络已断开",
                                    string.Empty, null);
                            }
                        }
                    }else if(!isWifi)
                    {
                        // On a non-WiFi network, a playing stream is paused only when the non-WiFi
                        // reminder is on; otherwise it keeps playing.
                        if(null != MediaPlayerCtrl.Instance
                            &&ApplicationModel.isUrl(ApplicationModel.videoPath)
                            && MediaPlayerCtrl.Instance.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING
                            && UnityAndroidBridge.IsRemindNotWifiNetwork())
                        {
                            MediaPlayerCtrl.Instance.Pause();
                            if(null != MessageBoxUI.Instance)
                            {
                                MessageBoxUI.Instance.ShowOKCancelStyle(
                                    "当前处于非WiFi网络", 
                                    "是否继续播放",
                                    delegate
                                    {
                                        // The state is checked again when OK is pressed, so
                                        // playback resumes only if a URL video is still paused at
                                        // that moment.
                                        if (null != MediaPlayerCtrl.Instance
                                            && ApplicationModel.isUrl(ApplicationModel.videoPath)
                                            && MediaPlayerCtrl.Instance.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED)
                                        {
                                            MediaPlayerCtrl.Instance.Play();
                                        }
                                    },
                                    null
                                );
                            }
                        }
                    }
                }
                break;
            }
        }
    }
    #endregion

    #region ShortMessage
    /// <summary>
    /// Base for player events. DoHandle runs the subclass's _Handler, and the base version does
    /// nothing.
    /// </summary>
    public class ShortMessage
    {
        #region Constructor
        public ShortMessage(string messageType)
        {
            MessageType = messageType;
        }
        #endregion
        #region Public Interface
        public void DoHandle()
        {
            _Handler();
        }
        #endregion
        #region Virtual Function
        protected virtual void _Handler()
        {
        }
        #endregion
        #region field
        public string MessageType;
        #endregion
    }
    #region MediaBufferingShortMessage
    public class MediaBufferingShortMessage : ShortMessage
    {
        /// <summary>
        /// Percent is passed to the player controller unchanged.
        /// </summary>
        public MediaBufferingShortMessage(string messageType, int percent)
            : base(messageType)
        {
            this.Percent = percent;
        }
        protected override void _Handler()
        {
            LogUtil.LogWithPrefix("PlayerControlCallback onBufferingUpdate percent=" + this.Percent, "Obdator: ");
            if (null == MediaPlayerCtrl.Instance)
            {
                return;
            }
            MediaPlayerCtrl.Instance.SetPercent(this.Percent);
        }
        public int Percent;
    }
    #endregion
    #region MediaPlayShortMessage
    public class MediaPlayShortMessage : ShortMessage
    {
        public MediaPlayShortMessage(string messageType)
            : base(messageType)
        {
        }
        protected override void _Handler()
        {
            if (null == MediaPlayerCtrl.Instance)
            {
                return;
            }
            // A play event only clears the player's buffering flag.
            MediaPlayerCtrl.Instance.IsBuffering = false;
        }
    }
    #endregion
    #region MediaSeekCompleteMessage
    public class MediaSeekCompleteMessage : ShortMessage
    {
        public MediaSeekCompleteMessage(string messageType)
            : base(messageType)
        {
        }
        protected override void _Handler()
        {
            LogUtil.LogWithPrefix("~~~~~~~~~~~~~~~MediaSeekCompleteMessage Handler~~~~~~~~~~~~~~", "Obdator: ");
            if (null != MovieProgressControl.Instance)
            {
                MovieProgressControl.Instance.UpdateProgress();
            }
        }
    }
    #endregion
    public class MediaNotSeekableMessage : ShortMessage
    {
        public MediaNotSeekableMessage(string messageType)
            : base(messageType)
        {
        }
        protected override void _Handler()
        {
            LogUtil.LogWithPrefix("~~~~~~~~~~~~~~~MediaNotSeekableMessage~~~~~~~~~~~~~~", "Obdator: ");
            if (null != MediaPlayerCtrl.Instance)
            {
                // A not-seekable report that follows a seek flagged as manual only clears that
                // flag. Any other report shows a toast saying a live stream cannot jump.
                if (MediaPlayerCtrl.Instance.manualSeek)
                {
                    MediaPlayerCtrl.Instance.manualSeek = false;
                }
                else
                {
                    UIToastQueue.Enqueue("视频直播无法执行跳转操作");
                }
            }
        }
    }
    #region MediaReloadMessage
    public class MediaReloadMessage : ShortMessage
    {
        #region Constructor
        public MediaReloadMessage(string messageType)
            : base(messageType)
        {
        }
        #endregion
        #region Implement
        protected override void _Handler()
        {
            LogUtil.LogWithPrefix("~~~~~~~~~~~~~~~MediaReloadMessage Handler~~~~~~~~~~~~~~", "Obdator: ");
            if (null != MediaPlayerCtrl.Instance)
            {
                MediaPlayerCtrl.Instance.Reload();
            }
            // Clearing after the reload drops short events queued before it, so they are not
            // applied to the reloaded player in later frames.
            ShortMessageQueue.Clear();
        }
        #endregion
    }
    #endregion
    #region ShortMessageQueue
    public class ShortMessageQueue
    {
        private static Queue<ShortMessage> _messageQueue = new Queue<ShortMessage>();
        public static void Enqueue(ShortMessage message)
        {
            lock (_messageQueue)
            {
                _messageQueue.Enqueue(message);
            }
        }
        public static ShortMessage Dequeue()
        {
            lock (_messageQueue)
            {
                return _messageQueue.Dequeue();
            }
        }
        public static bool HasNewMessage()
        {
            lock (_messageQueue)
            {
                return _messageQueue.Count > 0;
            }
        }
        /// <summary>
        /// Called by MediaReloadMessage from inside the Update loop; the loop's later HasNewMessage
        /// checks then see an empty queue.
        /// </summary>
        public static void Clear()
        {
            lock (_messageQueue)
            {
                _messageQueue.Clear();
            }
        }
    }
    #endregion
    #endregion
}
