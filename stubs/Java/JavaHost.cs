// Stand-in for the app's Java side, its state: device, preferences, intent, local video folder, catalogue, streams, downloads and statistics, loaded from a JSON data file (fields in the README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

namespace JavaSide
{
    public class JavaHost
    {
        public static JavaHost Current = new JavaHost();

        static readonly string[] VideoExtensions = { ".mp4", ".mkv", ".avi", ".mov", ".3gp", ".flv", ".wmv", ".m4v", ".ts", ".rmvb", ".webm" };

        public bool Connected = true;
        public bool Wifi = true;
        public int RssiGrade = 1;
        public int Battery = 100;
        public int Brightness = 128;
        public int MusicVolume = 5;
        public int MaxMusicVolume = 15;
        public bool RemindOnMobileData = true;
        public bool ShowVideoRateDialog = true;
        public int PlayMode = 1;
        public Dictionary<string, object> Preferences = new Dictionary<string, object>();
        public Intent Intent = new Intent();
        public string VideoFolder;
        public Dictionary<string, LocalVideoInfo> LocalVideos = new Dictionary<string, LocalVideoInfo>();
        public VideoMainList3DContent LocalMainTab;
        public VideoMainList3DContent RemoteMainTab;
        public Dictionary<long, VideoMainList3DContent> LocalModules = new Dictionary<long, VideoMainList3DContent>();
        public Dictionary<long, VideoMainList3DContent> Modules = new Dictionary<long, VideoMainList3DContent>();
        public Dictionary<long, List<VideoResItem>> MoreItems = new Dictionary<long, List<VideoResItem>>();
        public Dictionary<long, StreamReply> Streams = new Dictionary<long, StreamReply>();
        public List<DownloadRequest> Downloads = new List<DownloadRequest>();

        /// <summary>The folder's videos as the last scan found them (the media store).</summary>
        [JsonIgnore] public List<VideoItem> ScannedVideos = new List<VideoItem>();
        [JsonIgnore] public string BaseDir = ".";
        [JsonIgnore] public Dictionary<string, long> Counts = new Dictionary<string, long>();
        [JsonIgnore] public Dictionary<string, long> Sums = new Dictionary<string, long>();

        /// <summary>Loads the data file, makes it the current host and returns it.</summary>
        public static JavaHost Load(string jsonPath)
        {
            string full = Path.GetFullPath(jsonPath);
            return FromJson(File.ReadAllText(full), Path.GetDirectoryName(full));
        }

        /// <summary>Reads data (paths relative to baseDir), makes it the current host and returns it.</summary>
        public static JavaHost FromJson(string json, string baseDir)
        {
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true, IncludeFields = true,
                ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true
            };
            JavaHost host = string.IsNullOrWhiteSpace(json) ? new JavaHost() : JsonSerializer.Deserialize<JavaHost>(json, options);
            host.BaseDir = Path.GetFullPath(baseDir ?? ".");
            host.Resolve();
            host.Scan();
            Current = host;
            return host;
        }

        private void Resolve()
        {
            if (Preferences == null) Preferences = new Dictionary<string, object>();
            foreach (string key in new List<string>(Preferences.Keys))
            {
                if (Preferences[key] is JsonElement)
                {
                    JsonElement e = (JsonElement)Preferences[key];
                    Preferences[key] = e.ValueKind == JsonValueKind.Number ? (object)e.GetInt32()
                        : e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False ? (object)e.GetBoolean() : e.ToString();
                }
            }
            if (Intent == null) Intent = new Intent();
            if (Intent.VideoItem != null && !string.IsNullOrEmpty(Intent.VideoItem.Path) && !IsUrl(Intent.VideoItem.Path))
                Intent.VideoItem.Path = FullPath(Intent.VideoItem.Path);
            if (VideoFolder != null) VideoFolder = FullPath(VideoFolder);
            foreach (LocalVideoInfo info in LocalVideos.Values)
            {
                if (info.Thumbnail != null) info.Thumbnail = FullPath(info.Thumbnail);
            }
            var contents = new List<VideoMainList3DContent> { LocalMainTab, RemoteMainTab };
            contents.AddRange(LocalModules.Values);
            contents.AddRange(Modules.Values);
            foreach (VideoMainList3DContent content in contents)
            {
                if (content == null) continue;
                foreach (PageItem page in content.Pages)
                {
                    foreach (VideoResItem item in page.Items) item.ThumbnailUrl = FileUrl(item.ThumbnailUrl);
                }
            }
            foreach (List<VideoResItem> items in MoreItems.Values)
            {
                foreach (VideoResItem item in items) item.ThumbnailUrl = FileUrl(item.ThumbnailUrl);
            }
            foreach (KeyValuePair<long, StreamReply> pair in Streams) pair.Value.Id = pair.Key;
            foreach (DownloadRequest request in Downloads) request.ThumbnailUrl = FileUrl(request.ThumbnailUrl);
        }

        private string FullPath(string path)
        {
            return Path.GetFullPath(Path.Combine(BaseDir, path));
        }

        /// <summary>A thumbnail given as a path relative to the data file becomes a file:// URL.</summary>
        private string FileUrl(string url)
        {
            if (string.IsNullOrEmpty(url) || url.Contains("://")) return url;
            return "file://" + FullPath(url);
        }

        public static bool IsUrl(string path)
        {
            return path != null && path.Contains("://") && !path.StartsWith("file://");
        }

        /// <summary>Lists the video folder for real, as the media scanner does; names, durations and layout codes the files can't tell come from the data.</summary>
        public void Scan()
        {
            ScannedVideos = new List<VideoItem>();
            if (VideoFolder == null || !Directory.Exists(VideoFolder)) return;
            string[] files = Directory.GetFiles(VideoFolder);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (Array.IndexOf(VideoExtensions, Path.GetExtension(file).ToLowerInvariant()) < 0) continue;
                var item = new VideoItem { Name = Path.GetFileNameWithoutExtension(file), Path = file };
                LocalVideoInfo info = FindLocalInfo(file);
                DownloadRequest downloaded = FindDownloadedFile(file);
                if (info != null)
                {
                    if (!string.IsNullOrEmpty(info.Name)) item.Name = info.Name;
                    item.DurationMs = info.DurationMs;
                    item.ViewType = info.ViewType;
                    item.ThreeDType = info.ThreeDType;
                }
                else if (downloaded != null)
                {
                    item.Id = downloaded.RemoteId;
                    item.Name = downloaded.Title;
                    item.DurationMs = downloaded.DurationMs;
                    item.ViewType = downloaded.ViewType;
                    item.ThreeDType = downloaded.ThreeDType;
                }
                ScannedVideos.Add(item);
            }
        }

        public LocalVideoInfo FindLocalInfo(string path)
        {
            LocalVideoInfo info;
            return path != null && LocalVideos.TryGetValue(Path.GetFileName(path), out info) ? info : null;
        }

        public VideoItem FindScanned(string path)
        {
            return ScannedVideos.Find(v => v.Path == path);
        }

        /// <summary>A finished download whose file (named remoteId.extension in the video folder) this is.</summary>
        public DownloadRequest FindDownloadedFile(string path)
        {
            return Downloads.Find(d => d.Status == DownloadRequest.STATUS_SUCCEEDED
                && Path.GetFullPath(path) == GetVideoLocalPath(d.RemoteId, d.Extension));
        }

        public string GetVideoLocalPath(long remoteId, string extension)
        {
            string ext = string.IsNullOrEmpty(extension) ? "mp4" : extension.TrimStart('.');
            return Path.GetFullPath(Path.Combine(VideoFolder ?? BaseDir, remoteId + "." + ext));
        }

        /// <summary>Changes the network, then tells the NetworkChange proxy.</summary>
        public void SetNetwork(bool connected, bool wifi)
        {
            Connected = connected;
            Wifi = connected && wifi;
            Reply(UnityCallback.NetworkChange, "networkChange", Connected, Wifi);
        }

        /// <summary>Renames a local video in the data and reports the change through localVideoInfoChanged.</summary>
        public void RenameLocalVideo(string path, string newName)
        {
            string fileName = Path.GetFileName(path);
            LocalVideoInfo info;
            if (!LocalVideos.TryGetValue(fileName, out info))
            {
                info = new LocalVideoInfo();
                LocalVideos[fileName] = info;
            }
            info.Name = newName;
            VideoItem item = FindScanned(Path.GetFullPath(path));
            if (item == null) return;
            item.Name = newName;
            var list = new ArrayList();
            list.add(item.Copy());
            Reply(UnityCallback.LocalVideoLoad, "localVideoInfoChanged", list);
        }

        /// <summary>Duration of a local file or a stream URL from the data; 0 when unknown.</summary>
        public long GetDurationMs(string pathOrUrl)
        {
            if (string.IsNullOrEmpty(pathOrUrl)) return 0;
            if (IsUrl(pathOrUrl))
            {
                StreamReply stream = FindStream(pathOrUrl);
                if (stream == null) return 0;
                if (stream.DurationMs > 0) return stream.DurationMs;
                VideoResItem item = FindCatalogueItem(stream.Id);
                return item != null ? item.DurationMs : 0;
            }
            string path = pathOrUrl.StartsWith("file://") ? pathOrUrl.Substring(7) : pathOrUrl;
            LocalVideoInfo info = FindLocalInfo(path);
            if (info != null) return info.DurationMs;
            DownloadRequest downloaded = FindDownloadedFile(path);
            return downloaded != null ? downloaded.DurationMs : 0;
        }

        /// <summary>Local files are seekable; a stream as its data says.</summary>
        public bool IsSeekable(string pathOrUrl)
        {
            if (!IsUrl(pathOrUrl)) return true;
            StreamReply stream = FindStream(pathOrUrl);
            return stream == null || stream.Seekable;
        }

        public StreamReply FindStream(string url)
        {
            foreach (StreamReply stream in Streams.Values)
            {
                if (url == stream.Url2k || url == stream.Url4k || stream.Urls.Exists(u => u.Url == url)) return stream;
            }
            return null;
        }

        public VideoResItem FindCatalogueItem(long id)
        {
            var contents = new List<VideoMainList3DContent>(Modules.Values);
            contents.AddRange(LocalModules.Values);
            foreach (VideoMainList3DContent content in contents)
            {
                foreach (PageItem page in content.Pages)
                {
                    VideoResItem found = page.Items.Find(i => i.Id == id);
                    if (found != null) return found;
                }
            }
            foreach (List<VideoResItem> items in MoreItems.Values)
            {
                VideoResItem found = items.Find(i => i.Id == id);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>How many times RecordCount counted this category and key.</summary>
        public long Count(string category, string key)
        {
            long n;
            return Counts.TryGetValue(category + "/" + key, out n) ? n : 0;
        }

        /// <summary>The sum of the values RecordCalculate recorded for this category and key.</summary>
        public long Calculated(string category, string key)
        {
            long n;
            return Sums.TryGetValue(category + "/" + key, out n) ? n : 0;
        }

        internal static void Reply(AndroidJavaProxy proxy, string method, params object[] args)
        {
            if (proxy != null) proxy.Invoke(method, args);
        }
    }
}
