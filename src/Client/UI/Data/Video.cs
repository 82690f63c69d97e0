using Client.ByAndroid.Data;
using Client.Controller;
using UnityEngine;

namespace Client.UI.Data
{
    /// <summary>
    /// One playable video: a local file, or a stream of an online item (IsStream) whose URLs
    /// arrive with the stream reply.
    /// </summary>
    public class Video
    {
        // Layout bits of a video type; bit 1 is left free, so SaveVideoType's result is never 0.
        public const int TYPE_360 = 2;
        public const int TYPE_180 = 4;
        public const int TYPE_LEFT_RIGHT = 8;
        public const int TYPE_TOP_BOTTOM = 16;

        public string Name;
        public long VideoID;
        // Server codes; -1 means unknown.
        public int ViewType = VideoResItem.VIEW_TYPE_UNKNOW;
        public int ThreeDType = -1;
        public bool IsStream;
        public long DurationInMillisecond;
        public string LocalPath;
        public string ThumbnailUrl;
        public string url2k;
        public string url4k;
        public StreamUrlData StreamUrlData;
        public ContentItem OnlineContent;

        public Video()
        {
        }

        /// <summary>
        /// Reads the Java video item (the intent's or the local list's); null leaves the defaults.
        /// </summary>
        public Video(AndroidJavaObject data)
        {
            if (data != null)
            {
                VideoID = data.Call<long>("getId");
                Name = data.Call<string>("getName");
                IsStream = data.Call<bool>("isStream");
                LocalPath = data.Call<string>("getPath");
                DurationInMillisecond = data.Call<long>("getDurationInMillisecond");
                ViewType = data.Call<int>("getViewType");
                ThreeDType = data.Call<int>("getThreeDType");
                ThumbnailUrl = data.Call<string>("getThumbnailUrl");
            }
        }

        /// <summary>
        /// Whether url is the thumbnail this video shows: the online content's, else its own, else
        /// for a local file the texture path SpriteManager mapped it to.
        /// </summary>
        public bool IsMatchUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }
            if (OnlineContent != null)
            {
                return url == OnlineContent.ThumbnailUrl;
            }
            if (!string.IsNullOrEmpty(ThumbnailUrl))
            {
                return url == ThumbnailUrl;
            }
            return !string.IsNullOrEmpty(LocalPath) && url == SpriteManager.Instance.GetTexturePath(LocalPath);
        }
    }
}
