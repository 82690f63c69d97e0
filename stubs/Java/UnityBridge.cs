// Stand-in for the app's Java bridge class that UnityAndroidBridge calls: answers from the JavaHost state and replies through the registered UnityCallback proxies.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JavaSide
{
    [JavaClass("com.mi.lanvarel.vr.bridgeforunity.bridge.UnityBridge")]
    public class UnityBridge
    {
        public const string NO_NETWORK_MESSAGE = "当前无网络，下载失败";
        public const string ALREADY_DOWNLOADING_MESSAGE = "该视频已在下载列表中";

        static JavaHost Host { get { return JavaHost.Current; } }

        // Device
        public static bool hasNetwork() { return Host.Connected; }
        public static bool isWifiNetwork() { return Host.Connected && Host.Wifi; }
        public static int getWifiRssiGrade() { return Host.RssiGrade; }
        public static bool isRemindNotWifiNetwork() { return Host.RemindOnMobileData; }
        public static bool isShowVideoRateDialog() { return Host.ShowVideoRateDialog; }
        public static int getCurrentAvailableBattery() { return Host.Battery; }
        public static int getCurrentBrightness() { return Host.Brightness; }

        public static void setScreenBrightness(int brightness)
        {
            Host.Brightness = Math.Max(0, Math.Min(255, brightness));
            JavaHost.Reply(UnityCallback.Brightness, "brightnessChanged", Host.Brightness);
        }

        public static int getMaxMusicVolume() { return Host.MaxMusicVolume; }
        public static int getCurrentMusicVolume() { return Host.MusicVolume; }
        public static void adjustIncreaseMusicVolume(bool showUi) { Host.MusicVolume = Math.Min(Host.MaxMusicVolume, Host.MusicVolume + 1); }
        public static void adjustDecreaseMusicVolume(bool showUi) { Host.MusicVolume = Math.Max(0, Host.MusicVolume - 1); }

        // Statistics
        public static void recordCount(string category, string key) { Add(Host.Counts, category + "/" + key, 1); }
        public static void recordCalculate(string category, string key, long value) { Add(Host.Sums, category + "/" + key, value); }

        static void Add(Dictionary<string, long> map, string key, long value)
        {
            long old;
            map.TryGetValue(key, out old);
            map[key] = old + value;
        }

        // Catalogue
        public static void getLocalVideo3DMainTab()
        {
            JavaHost.Reply(UnityCallback.Content, "localVideo3DMainTabLoadedCompleted", string.Empty, Host.LocalMainTab);
        }

        public static void getRemoteVideo3DMainTab()
        {
            JavaHost.Reply(UnityCallback.Content, "remoteVideo3DMainTabLoadedCompleted", string.Empty, Host.Connected ? Host.RemoteMainTab : null);
        }

        /// <summary>The module cached on the device; with none cached there is nothing to report.</summary>
        public static void getLocalVideo3DModule(string key, long id, int contentType)
        {
            VideoMainList3DContent content;
            if (Host.LocalModules.TryGetValue(id, out content))
                JavaHost.Reply(UnityCallback.Content, "localVideo3DModuleLoadedCompleted", key, content);
        }

        public static void getRemoteVideo3DModule(string key, long id, int contentType)
        {
            VideoMainList3DContent content = null;
            if (Host.Connected) Host.Modules.TryGetValue(id, out content);
            JavaHost.Reply(UnityCallback.Content, "remoteVideo3DModuleLoadedCompleted", key, content);
        }

        /// <summary>Up to count further items after the cursor (the last update time of the last item had), newest first for sort 2.</summary>
        public static void getRemoteVideo3DMoreList(string key, long id, int contentType, int count, int sort, string cursor)
        {
            List<VideoResItem> all;
            if (!Host.Connected || !Host.MoreItems.TryGetValue(id, out all))
            {
                JavaHost.Reply(UnityCallback.Content, "remoteVideo3DMoreListLoadedCompleted", key, null, false);
                return;
            }
            bool newestFirst = sort == 2;
            long after;
            bool hasCursor = long.TryParse(cursor, out after);
            var items = all.FindAll(i => !hasCursor || (newestFirst ? i.LastUpdateTime < after : i.LastUpdateTime > after));
            items.Sort((a, b) => newestFirst ? b.LastUpdateTime.CompareTo(a.LastUpdateTime) : a.LastUpdateTime.CompareTo(b.LastUpdateTime));
            bool hasMore = items.Count > count;
            var content = new VideoMainList3DContent { HasMore = hasMore };
            if (items.Count > 0) content.Pages.Add(new PageItem { Items = items.GetRange(0, Math.Min(count, items.Count)) });
            JavaHost.Reply(UnityCallback.Content, "remoteVideo3DMoreListLoadedCompleted", key, content, hasMore);
        }

        /// <summary>Answers only a stream the data holds, and only with a network (a failed request reports nothing).</summary>
        public static void getVideoStreamUrl(long id)
        {
            StreamReply reply;
            if (Host.Connected && Host.Streams.TryGetValue(id, out reply))
                JavaHost.Reply(UnityCallback.StreamUrlLoad, "streamUrlLoadedCompleted", string.Empty, reply);
        }

        /// <summary>A local video's thumbnail file; an empty path when it has none, null data for an unknown video.</summary>
        public static void loadVideoThumbnail(string path)
        {
            ImageReply reply = null;
            if (path != null && Host.FindScanned(System.IO.Path.GetFullPath(path)) != null)
            {
                LocalVideoInfo info = Host.FindLocalInfo(path);
                string thumb = info != null ? info.Thumbnail : null;
                reply = new ImageReply { ImageLocalPath = thumb != null && System.IO.File.Exists(thumb) ? thumb : string.Empty };
            }
            JavaHost.Reply(UnityCallback.ImageLoad, "imageLoadedCompleted", path, reply);
        }

        // Local videos
        public static void startScanLocalVideo()
        {
            Host.Scan();
            JavaHost.Reply(UnityCallback.LocalVideoScan, "localVideoScanCompleted");
        }

        public static void startLoadLocalVideo()
        {
            JavaHost.Reply(UnityCallback.LocalVideoLoad, "localVideoLoadCompleted", VideoBridge.getVideoList(null));
        }

        // Downloads
        public static bool checkVideoIsExisted(VideoResItem item)
        {
            return System.IO.File.Exists(getVideoLocalPath(item.Id, item.Extension));
        }

        public static string getVideoLocalPath(long id, string extension) { return Host.GetVideoLocalPath(id, extension); }

        public static void downloadVideo(VideoResItem item)
        {
            if (!Host.Connected)
            {
                JavaHost.Reply(UnityCallback.DownloadList, "downloadVideoResult", string.Empty, null, NO_NETWORK_MESSAGE);
                return;
            }
            if (Host.Downloads.Exists(d => d.RemoteId == item.Id))
            {
                JavaHost.Reply(UnityCallback.DownloadList, "downloadVideoResult", string.Empty, null, ALREADY_DOWNLOADING_MESSAGE);
                return;
            }
            long nextId = 1;
            foreach (DownloadRequest d in Host.Downloads) nextId = Math.Max(nextId, d.DownloadId + 1);
            var request = new DownloadRequest
            {
                RemoteId = item.Id, DownloadId = nextId, Title = item.Name, TotalSize = item.FileSize,
                ThumbnailUrl = item.ThumbnailUrl, Extension = item.Extension, DurationMs = item.DurationMs,
                ViewType = item.ViewType, ThreeDType = item.ThreeDType
            };
            Host.Downloads.Add(request);
            JavaHost.Reply(UnityCallback.DownloadList, "downloadVideoResult", string.Empty, request.Copy(), null);
        }

        public static void getVideoDownloadList()
        {
            var list = new ArrayList();
            foreach (DownloadRequest d in Host.Downloads) list.add(d.Copy());
            JavaHost.Reply(UnityCallback.DownloadList, "videoDownloadListLoadedCompleted", string.Empty, list);
        }

        /// <summary>Fresh details for the requests in the list, in its order.</summary>
        public static void queryDownloadDetailInfo(ArrayList requests)
        {
            var list = new ArrayList();
            foreach (object o in requests.Items)
            {
                DownloadRequest asked = o as DownloadRequest;
                DownloadRequest known = asked == null ? null : Host.Downloads.Find(d => d.DownloadId == asked.DownloadId);
                list.add(known != null ? known.Copy() : o);
            }
            JavaHost.Reply(UnityCallback.DownloadList, "queryDownloadDetailInfoCompleted", string.Empty, list);
        }

        public static void pause(long[] downloadIds) { SetStatus(downloadIds, DownloadRequest.STATUS_PAUSED); }
        public static void resume(long[] downloadIds) { SetStatus(downloadIds, DownloadRequest.STATUS_PENDING); }

        static void SetStatus(long[] downloadIds, int status)
        {
            foreach (DownloadRequest d in Host.Downloads)
            {
                if (Array.IndexOf(downloadIds, d.DownloadId) >= 0 && d.Status != DownloadRequest.STATUS_SUCCEEDED) d.Status = status;
            }
        }
    }
}
