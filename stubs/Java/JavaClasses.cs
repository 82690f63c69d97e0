// Stand-in for the Java classes the scripts name (UnityPlayer, PreferenceBridge, VideoTexture, UnityCallback, ArrayList, VideoResItem, VideoBridge) and the data objects the Java side returns.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace JavaSide
{
    [JavaClass("java.util.ArrayList")]
    public class ArrayList
    {
        public readonly List<object> Items = new List<object>();
        public bool add(object item) { Items.Add(item); return true; }
        /// <summary>
        /// An index outside the list throws ArgumentOutOfRangeException in this stub, whereas
        /// java.util.ArrayList.get throws IndexOutOfBoundsException.
        /// </summary>
        public object get(int index) { return Items[index]; }
        public int size() { return Items.Count; }
    }

    [JavaClass("com.unity3d.player.UnityPlayer")]
    public class UnityPlayer
    {
        /// <summary>
        /// Each read builds a new Activity in this stub, unlike Unity's UnityPlayer, whose
        /// currentActivity field holds the one running activity.
        /// </summary>
        public static Activity currentActivity { get { return new Activity(); } }
    }

    public class Activity
    {
        public Intent getIntent() { return JavaHost.Current.Intent; }
    }

    /// <summary>The intent's extras: EXTRA_IS_SHOW_LAUNCHER and EXTRA_VIDEO_ITEM.</summary>
    public class Intent
    {
        public bool Launcher;
        public VideoItem VideoItem;

        /// <summary>
        /// In this stub only EXTRA_IS_SHOW_LAUNCHER is answered and any other name gives the
        /// default, unlike Android's Intent, which returns whatever boolean extra was stored under
        /// the name.
        /// </summary>
        public bool getBooleanExtra(string name, bool defaultValue)
        {
            return name == "EXTRA_IS_SHOW_LAUNCHER" ? Launcher : defaultValue;
        }

        /// <summary>
        /// Android's Intent returns any serializable extra stored under the name, whereas this stub
        /// knows only EXTRA_VIDEO_ITEM and gives null for every other name.
        /// </summary>
        public object getSerializableExtra(string name)
        {
            return name == "EXTRA_VIDEO_ITEM" ? VideoItem : null;
        }
    }

    [JavaClass("com.mi.lanvarel.vr.bridgeforunity.bridge.PreferenceBridge")]
    public class PreferenceBridge
    {
        public static void savePlayMode(Activity activity, int mode) { JavaHost.Current.PlayMode = mode; }
        public static int getSavedPlayMode(Activity activity) { return JavaHost.Current.PlayMode; }
        public static int getInt(Activity activity, string key, int defaultValue) { return Get(key, defaultValue); }
        public static void putInt(Activity activity, string key, int value) { Put(key, value); }
        public static bool getBoolean(Activity activity, string key, bool defaultValue) { return Get(key, defaultValue); }
        public static void putBoolean(Activity activity, string key, bool value) { Put(key, value); }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return key != null && JavaHost.Current.Preferences.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        static void Put(string key, object value)
        {
            if (key != null) JavaHost.Current.Preferences[key] = value;
        }
    }

    [JavaClass("com.bratelix.videotexture.VideoTexture")]
    public class VideoTexture
    {
        /// <summary>The layout the detector finds, as type bits; 0 when it can't tell.</summary>
        public static int getVideoPattern(string path)
        {
            LocalVideoInfo info = JavaHost.Current.FindLocalInfo(path);
            return info != null ? info.Pattern : 0;
        }

        public static byte[] getThumbnailAtTime(long atTime, string path)
        {
            LocalVideoInfo info = JavaHost.Current.FindLocalInfo(path);
            return info != null && info.Thumbnail != null && File.Exists(info.Thumbnail) ? File.ReadAllBytes(info.Thumbnail) : null;
        }
    }

    [JavaClass("com.mi.lanvarel.vr.bridgeforunity.bridge.VideoBridge")]
    public class VideoBridge
    {
        public static void test() { }

        public static ArrayList getVideoList(Activity activity)
        {
            var list = new ArrayList();
            foreach (VideoItem item in JavaHost.Current.ScannedVideos) list.add(item.Copy());
            return list;
        }

        public static byte[] getThumbnailData(string path) { return VideoTexture.getThumbnailAtTime(0, path); }
    }

    [JavaClass("com.mi.dlabs.vr.bridgeforunity.callback.UnityCallback")]
    public class UnityCallback
    {
        public static AndroidJavaProxy ImageLoad { get; set; }
        public static AndroidJavaProxy Content { get; set; }
        public static AndroidJavaProxy DownloadList { get; set; }
        public static AndroidJavaProxy StreamUrlLoad { get; set; }
        public static AndroidJavaProxy LocalVideoLoad { get; set; }
        public static AndroidJavaProxy LocalVideoScan { get; set; }
        public static AndroidJavaProxy Brightness { get; set; }
        public static AndroidJavaProxy NetworkChange { get; set; }
        public static AndroidJavaProxy PlayerControl { get; set; }

        public static void setImageLoadCallback(AndroidJavaProxy p) { ImageLoad = p; }
        public static void setContentCallback(AndroidJavaProxy p) { Content = p; }
        public static void setDownloadListCallback(AndroidJavaProxy p) { DownloadList = p; }
        public static void setStreamUrlLoadCallback(AndroidJavaProxy p) { StreamUrlLoad = p; }
        public static void setLocaVideolLoadCallback(AndroidJavaProxy p) { LocalVideoLoad = p; }
        public static void setLocaVideolScanCallback(AndroidJavaProxy p) { LocalVideoScan = p; }
        public static void setSetBrightnessCallback(AndroidJavaProxy p) { Brightness = p; }
        public static void setNetworkChangeCallback(AndroidJavaProxy p) { NetworkChange = p; }
        public static void setPlayerControlCallback(AndroidJavaProxy p) { PlayerControl = p; }
    }

    /// <summary>A local video (the local list's and the intent's item).</summary>
    public class VideoItem
    {
        public long Id;
        public string Name;
        public string Path;
        public bool Stream;
        public long DurationMs;
        public int ViewType = -1;
        public int ThreeDType = -1;
        public string ThumbnailUrl;

        public long getId() { return Id; }
        public string getName() { return Name; }
        public string getPath() { return Path; }
        public bool isStream() { return Stream; }
        public long getDurationInMillisecond() { return DurationMs; }
        public int getViewType() { return ViewType; }
        public int getThreeDType() { return ThreeDType; }
        public string getThumbnailUrl() { return ThumbnailUrl; }
        // The early VideoBridge list reads these.
        public string getTitle() { return Name; }
        public long getDuration() { return DurationMs; }
        public int getVideoType() { return VideoTexture.getVideoPattern(Path); }

        public VideoItem Copy() { return (VideoItem)MemberwiseClone(); }
    }

    /// <summary>What the data knows of a local file, keyed by file name.</summary>
    public class LocalVideoInfo
    {
        public string Name;
        public long DurationMs;
        public int ViewType = -1;
        public int ThreeDType = -1;
        public int Pattern;
        public string Thumbnail;
    }

    public class Layout
    {
        public int X, Y, W, H;
        public int getX() { return X; }
        public int getY() { return Y; }
        public int getW() { return W; }
        public int getH() { return H; }
    }

    /// <summary>A catalogue entry (category or video) as the content replies hold it.</summary>
    [JavaClass("com.mi.lanvarel.vr.vrbiz.data.VideoResItem")]
    public class VideoResItem
    {
        public long Id;
        public string Name;
        public int ContentType = 6;
        public string ThumbnailUrl;
        public long LastUpdateTime;
        public Layout Layout = new Layout();
        public long FileSize;
        public long DurationMs;
        public int ViewType;
        public int ThreeDType;
        public string Extension = "mp4";
        public bool OnlinePlay = true;
        public bool DownloadPlay = true;

        public long getId() { return Id; }
        public string getName() { return Name; }
        public int getContentType() { return ContentType; }
        public string getThumbnailUrl() { return ThumbnailUrl; }
        public long getLastUpdateTime() { return LastUpdateTime; }
        public Layout getLayout() { return Layout ?? new Layout(); }
        public long getFileSize() { return FileSize; }
        public long getDurationInMillisecond() { return DurationMs; }
        public int getViewType() { return ViewType; }
        public int getThreeDType() { return ThreeDType; }
        public string getExtension() { return Extension; }
        public bool isOnLinePlayMode() { return OnlinePlay; }
        public bool isDownloadPlayMode() { return DownloadPlay; }

        public void setId(long id) { Id = id; }
        public void setName(string name) { Name = name; }
        public void setFileSize(long size) { FileSize = size; }
        public void setExtension(string extension) { Extension = extension; }
        public void setThumbnailUrl(string url) { ThumbnailUrl = url; }
        public void setDuration(long seconds) { DurationMs = seconds * 1000; }
        public void setThreeDType(int type) { ThreeDType = type; }
        public void setViewType(int type) { ViewType = type; }
    }

    public class PageItem
    {
        public int Rows = 2;
        public int Columns = 4;
        public List<VideoResItem> Items = new List<VideoResItem>();

        public ArrayList getItemList()
        {
            var list = new ArrayList();
            foreach (VideoResItem item in Items) list.add(item);
            return list;
        }
        public int getItemCount() { return Items.Count; }
        public int getRows() { return Rows; }
        public int getColumns() { return Columns; }
    }

    /// <summary>A content reply: main tab, module or further list.</summary>
    public class VideoMainList3DContent
    {
        public bool HasLayout;
        public bool HasMore;
        public List<PageItem> Pages = new List<PageItem>();

        public ArrayList getPageItemList()
        {
            var list = new ArrayList();
            foreach (PageItem page in Pages) list.add(page);
            return list;
        }
        public int getPageItemCount() { return Pages.Count; }
        public bool isHasLayout() { return HasLayout; }
        public bool hasMore() { return HasMore; }
    }

    public class UrlEntry
    {
        public string Label;
        public string Url;
    }

    /// <summary>A stream URL reply; the label→URL map is read by index in its order.</summary>
    public class StreamReply
    {
        public long Id;
        public string Url2k;
        public string Url4k;
        public List<UrlEntry> Urls = new List<UrlEntry>();
        public bool Seekable = true;
        public long DurationMs;

        public long getId() { return Id; }
        public string get2KUrl() { return Url2k; }
        public string get4KUrl() { return Url4k; }
        public int getUrlMapSize() { return Urls.Count; }
        public string getUrlLabel(int index) { return Urls[index].Label; }
        public string getUrl(int index) { return Urls[index].Url; }
    }

    public class ImageReply
    {
        public string ImageLocalPath;
        public string getImageLocalPath() { return ImageLocalPath; }
    }

    public class DownloadRequest
    {
        public const int STATUS_PENDING = 1;
        public const int STATUS_PAUSED = 4;
        public const int STATUS_SUCCEEDED = 8;

        public long RemoteId;
        public long DownloadId;
        public string Title;
        public long TotalSize;
        public long DownloadedSize;
        public string ThumbnailUrl;
        public string DownloadSpeed = "0KB/s";
        public int Status = STATUS_PENDING;
        public string RequiredTime = "";
        public string Extension = "mp4";
        public long DurationMs;
        public int ViewType;
        public int ThreeDType;

        public long getRemoteId() { return RemoteId; }
        public long getDownloadId() { return DownloadId; }
        public string getTitle() { return Title; }
        public long getTotalSize() { return TotalSize; }
        public long getDownloadedSize() { return DownloadedSize; }
        public string getThumbnailUrl() { return ThumbnailUrl; }
        public string getDownloadSpeedStr() { return DownloadSpeed; }
        public int getDownloadStatus() { return Status; }
        public void setDownloadStatus(int status) { Status = status; }
        public string getRequiredTimeStr() { return RequiredTime; }

        public DownloadRequest Copy() { return (DownloadRequest)MemberwiseClone(); }
    }
}
