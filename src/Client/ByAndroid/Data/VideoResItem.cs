/*
 * Wraps one video entry received from the Android side. The constructor copies its size, duration,
 * view and 3D type, extension and play-mode flags out of a Java object and logs each value. Play
 * uses bridge queries to choose between a local file, an online stream and a dialog. Download
 * hands the item to the bridge, and ToAndroidJavaObject builds a new Java object from the stored
 * fields so it can be passed back. The integer constants give the meaning of the ViewType and
 * ThreeDType values.
 */
using Client.ByAndroid.Bridge;
using Client.ByAndroid.Message;
using Client.UI;
using Client.UI.Common;
using Client.UI.Model;
using Client.Util;
using UnityEngine;

namespace Client.ByAndroid.Data
{
    #region VideoResItem
    public class VideoResItem : ContentItem
    {
        /// <summary>
        /// ViewType codes as returned by getViewType; -1 marks an unknown layout.
        /// </summary>
        public const int VIEW_TYPE_UNKNOW = -1;
        public const int VIEW_TYPE_ORDINARY = 0; // 普通界面
        public const int VIEW_TYPE_180 = 1;          // 半球界面
        public const int VIEW_TYPE_360 = 2;          // 全景界面
        /// <summary>
        /// ThreeDType codes for how a stereo frame is packed; 0 is a flat video.
        /// </summary>
        public const int THREE_D_TYPE_NONE = 0;         // 非3D效果
        public const int THREE_D_TYPE_LEFT_RIGHT = 1;   // 视频左右3D
        public const int THREE_D_TYPE_TOP_BOTTOM = 2;   // 视频上下3D

        /// <summary>
        /// The base constructor runs first with the same Java object. Every getter here is a JNI
        /// call by method name, so a renamed Java getter fails only when this constructor runs, not
        /// at compile time.
        /// </summary>
        public VideoResItem(AndroidJavaObject data)
            : base(data)
        {
            // 存量数据
            FileSize = data.Call<long>("getFileSize");
            LogUtil.LogWithPrefix("getFileSize:" + FileSize, "Obdator: ");
            // Duration is kept in milliseconds; ToAndroidJavaObject converts it to seconds on the
            // way out.
            Duration = data.Call<int>("getDurationInMillisecond");
            LogUtil.LogWithPrefix("getDurationInMillisecond:" + Duration, "Obdator: ");
            ViewType = data.Call<int>("getViewType");
            LogUtil.LogWithPrefix("getViewType:" + ViewType, "Obdator: ");
            ThreeDType = data.Call<int>("getThreeDType");
            LogUtil.LogWithPrefix("getThreeDType:" + ThreeDType, "Obdator: ");
            Extension = data.Call<string>("getExtension");
            LogUtil.LogWithPrefix("Extension" + Extension, "Obdator: ");
            IsOnlinePlayMode = data.Call<bool>("isOnLinePlayMode");
            LogUtil.LogWithPrefix("IsOnlinePlayMode:" + IsOnlinePlayMode, "Obdator: ");
            // 增量数据
            isDownloadPlayMode = data.Call<bool>("isDownloadPlayMode");
            LogUtil.LogWithPrefix("isDownloadPlayMode:" + isDownloadPlayMode, "Obdator: ");
        }
        /// <summary>
        /// Checks run in order. A local copy plays by path and returns. With no network, a confirm
        /// box is shown. On WiFi the stream starts at once. On any other network it also starts at
        /// once unless the non-WiFi reminder is on, in which case it starts only from a dialog's OK
        /// callback.
        /// </summary>
        public void Play()
        {
            LogUtil.LogWithPrefix("VideoResItem Play", "Obdator: ");
            if (UnityAndroidBridge.CheckVideoIsExisted(this))//如果已经存在,直接播放本地视频 
            {
                string path = UnityAndroidBridge.GetVideoLocalPath(this.ID, this.Extension);
                LogUtil.LogWithPrefix("GetVideoLocalPath: " + path, "Obdator: ");
                ApplicationModel.PlayVideo(path);
                return;
            }
            if (UnityAndroidBridge.HasNetwork())
            {
                if (UnityAndroidBridge.IsWifiNetwork())
                {
                    LogUtil.LogWithPrefix("PlayOnlineVideo ID: " + ID, "Obdator: ");
                    ApplicationModel.PlayOnlineVideo(this);
                }
                else
                {
                    if (!UnityAndroidBridge.IsRemindNotWifiNetwork())
                    {
                        LogUtil.LogWithPrefix("PlayOnlineVideo ID: " + ID, "Obdator: ");
                        ApplicationModel.PlayOnlineVideo(this);
                    }
                    else
                    {
                        MessageBoxUI.Instance.ShowOKCancelStyle(
                          "当前为非Wifi网络",
                          "是否继续播放视频", delegate
                          {
                              LogUtil.LogWithPrefix("PlayOnlineVideo ID: " + ID, "Obdator: ");
                              ApplicationModel.PlayOnlineVideo(this);
                          }, null);
                    }
                    return;
                }
            }
            else
            {
                MessageBoxUI.Instance.ShowConfirmStyle(
                  "当前无WiFi网络",
                  "无法播放视频", null);
            }
        }
        public void Download()
        {
            LogUtil.LogWithPrefix("VideoResItem Download", "Obdator: ");
            UnityAndroidBridge.DownloadVideo(this);
        }
        public bool IsExisted { get; set; }
        public override void OnClick()
        {

        }
        /// <summary>
        /// Creates a new Java object of the named class rather than reusing the one this item was
        /// built from.
        /// </summary>
        public AndroidJavaObject ToAndroidJavaObject()
        {
            AndroidJavaObject data = new AndroidJavaObject("com.mi.lanvarel.vr.vrbiz.data.VideoResItem");
            data.Call("setId", ID);
            data.Call("setName", Name);
            data.Call("setFileSize", FileSize);
            data.Call("setExtension", Extension);
            data.Call("setThumbnailUrl", ThumbnailUrl);
            // Integer division turns milliseconds into whole seconds and drops the remainder, so
            // 95500 becomes 95.
            data.Call("setDuration", Duration / 1000);
            data.Call("setThreeDType", ThreeDType);
            data.Call("setViewType", ViewType);
            return data;
        }
        public long FileSize { get; private set; }
        public int Duration { get; private set; }
        public int ViewType { get; private set; }
        public int ThreeDType { get; private set; }
        public string Extension { get; private set; }
        public bool IsOnlinePlayMode { get; private set; }
        public bool isDownloadPlayMode { get; private set; }
    }
    #endregion
}
