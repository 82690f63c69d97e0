/*
 * Wraps calls to the app's Java bridge class, one static method per Java call, grouped as device
 * state, statistics, content, local video and downloads. Device getters and the download queries
 * CheckVideoIsExisted and GetVideoLocalPath return the Java result at once; the remaining calls
 * return nothing and their results arrive later through callbacks. The module and more-list
 * requests first register a handler with MessageHandlerKeyManger and pass its key, so the reply
 * can be routed back to that handler. The local video calls raise
 * ApplicationModel.isLoadingLocalVideoData before calling Java.
 */
using System.Collections.Generic;
using Client.ByAndroid.Data;
using Client.ByAndroid.Handler;
using Client.ByAndroid.Message;
using UnityEngine;

namespace Client.ByAndroid.Bridge
{
    /// <summary>
    /// Calls the app's Java bridge class. Requests that expect data get their reply later through
    /// the callbacks CallByAndroid registered; module requests pass the key of the handler that
    /// will take the reply.
    /// </summary>
    public static class UnityAndroidBridge
    {
        /// <summary>
        /// Fully qualified Java class name used for every static call below.
        /// </summary>
        private const string BRIDGE_CLASS = "com.mi.lanvarel.vr.bridgeforunity.bridge.UnityBridge";

        private static AndroidJavaClass _GetBridge()
        {
            // Each call builds a new AndroidJavaClass for the bridge rather than keeping one.
            return new AndroidJavaClass(BRIDGE_CLASS);
        }

        #region Device
        public static bool HasNetwork()
        {
            return _GetBridge().CallStatic<bool>("hasNetwork");
        }

        public static bool IsWifiNetwork()
        {
            return _GetBridge().CallStatic<bool>("isWifiNetwork");
        }

        public static int getWIFIRssiGrade()
        {
            return _GetBridge().CallStatic<int>("getWifiRssiGrade");
        }

        public static bool IsRemindNotWifiNetwork()
        {
            return _GetBridge().CallStatic<bool>("isRemindNotWifiNetwork");
        }

        public static bool IsShowVideoRateDialog()
        {
            return _GetBridge().CallStatic<bool>("isShowVideoRateDialog");
        }

        public static int getCurrentAvaliableBattery()
        {
            return _GetBridge().CallStatic<int>("getCurrentAvailableBattery");
        }

        public static int GetCurrentBrightness()
        {
            return _GetBridge().CallStatic<int>("getCurrentBrightness");
        }

        /// <summary>
        /// The new brightness comes back through the brightness callback.
        /// </summary>
        public static void SetScreenBrightness(float brightness)
        {
            // The cast drops the fraction toward zero, so 127.9 is sent as 127.
            _GetBridge().CallStatic("setScreenBrightness", (int)brightness);
        }

        public static int GetMaxMusicVolume()
        {
            return _GetBridge().CallStatic<int>("getMaxMusicVolume");
        }

        public static int GetCurrentMusicVolume()
        {
            return _GetBridge().CallStatic<int>("getCurrentMusicVolume");
        }

        public static void AdjustIncreaseMusicVolume(bool isShowUI)
        {
            // The flag is passed through unchanged to the Java volume call.
            _GetBridge().CallStatic("adjustIncreaseMusicVolume", isShowUI);
        }

        public static void AdjustDecreaseMusicVolume(bool isShowUI)
        {
            _GetBridge().CallStatic("adjustDecreaseMusicVolume", isShowUI);
        }
        #endregion

        #region Statistics
        public static void RecordCount(string category, string key)
        {
            _GetBridge().CallStatic("recordCount", category, key);
        }

        public static void RecordCalculate(string category, string key, long value)
        {
            _GetBridge().CallStatic("recordCalculate", category, key, value);
        }
        #endregion

        #region Content
        public static void GetLocalVideo3DMainTab()
        {
            // Returns nothing; the tab data comes back later through the registered callbacks.
            _GetBridge().CallStatic("getLocalVideo3DMainTab");
        }

        public static void GetRemoteVideo3DMainTab()
        {
            _GetBridge().CallStatic("getRemoteVideo3DMainTab");
        }

        public static void GetLocalVideo3DModule(long id, int contentType)
        {
            // The handler is registered before the Java call so its key exists when the reply
            // arrives; the key goes as the first argument, followed by the id and content type.
            string key = MessageHandlerKeyManger.Instance.AddHandler(new Video3DModuleHandler(new ContentItem(id, contentType)));
            _GetBridge().CallStatic("getLocalVideo3DModule", key, id, contentType);
        }

        public static void GetRemoteVideo3DModule(long id, int contentType)
        {
            string key = MessageHandlerKeyManger.Instance.AddHandler(new Video3DModuleHandler(new ContentItem(id, contentType)));
            _GetBridge().CallStatic("getRemoteVideo3DModule", key, id, contentType);
        }

        /// <summary>
        /// cursor is the last update time of the last item already had, empty for the first page.
        /// </summary>
        public static void GetRemoteVideo3DMoreList(long id, int contentType, int count, int sortType, string cursor)
        {
            // Same pattern as the module requests, with a more-data handler and the paging
            // arguments added after the key.
            string key = MessageHandlerKeyManger.Instance.AddHandler(new Video3DMoreDataHandler(new ContentItem(id, contentType)));
            _GetBridge().CallStatic("getRemoteVideo3DMoreList", key, id, contentType, count, sortType, cursor);
        }

        public static void GetVideoStreamUrl(long videoId)
        {
            _GetBridge().CallStatic("getVideoStreamUrl", videoId);
        }

        public static void LoadVideoThumbnail(string videoPath)
        {
            _GetBridge().CallStatic("loadVideoThumbnail", videoPath);
        }
        #endregion

        #region Local Video
        /// <summary>
        /// Both set the loading flag; OnGetLocalVideoListData clears it when the list arrives.
        /// </summary>
        public static void StartScanLocalVideo()
        {
            // Set before the Java call, so the flag is already up before any reply can clear it.
            ApplicationModel.isLoadingLocalVideoData = true;
            _GetBridge().CallStatic("startScanLocalVideo");
        }

        public static void StartLoadLocalVideo()
        {
            ApplicationModel.isLoadingLocalVideoData = true;
            _GetBridge().CallStatic("startLoadLocalVideo");
        }
        #endregion

        #region Download
        public static bool CheckVideoIsExisted(VideoResItem videoResItem)
        {
            // The item is converted to a Java object for the call.
            return _GetBridge().CallStatic<bool>("checkVideoIsExisted", videoResItem.ToAndroidJavaObject());
        }

        public static string GetVideoLocalPath(long videoId, string extension)
        {
            return _GetBridge().CallStatic<string>("getVideoLocalPath", videoId, extension);
        }

        public static void DownloadVideo(VideoResItem videoResItem)
        {
            _GetBridge().CallStatic("downloadVideo", videoResItem.ToAndroidJavaObject());
        }

        public static void GetVideoDownloadList()
        {
            _GetBridge().CallStatic("getVideoDownloadList");
        }

        public static void QueryDownloadDetailInfo(AndroidJavaObject downloadRequestList)
        {
            _GetBridge().CallStatic("queryDownloadDetailInfo", downloadRequestList);
        }

        public static void Pause(long downloadId)
        {
            // A single id is wrapped in a one-element array, so both overloads reach the same Java
            // method with the same argument type.
            _GetBridge().CallStatic("pause", new long[] { downloadId });
        }

        public static void Pause(List<long> downloadIdList)
        {
            // Converts the list to an array; an empty list sends an empty array.
            _GetBridge().CallStatic("pause", downloadIdList.ToArray());
        }

        public static void Resume(long downloadId)
        {
            _GetBridge().CallStatic("resume", new long[] { downloadId });
        }

        public static void Resume(List<long> downloadIdList)
        {
            _GetBridge().CallStatic("resume", downloadIdList.ToArray());
        }
        #endregion
    }
}
