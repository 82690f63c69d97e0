/*
 * Holds the player's global state in static fields and drives playback from it. A video's layout
 * is packed into an int of Video.TYPE_* flags (m_videoType). UpdateCinemaMode unpacks it into the
 * 360/180 flags and StereoMode, SaveVideoType packs it back, and LoadSceneByCinemaMode picks the
 * panoramic or flat cinema scene from those flags. Local videos start in PlayVideo; online ones
 * start in PlayOnlineVideo and finish in OnPlayOnlineVideo once the stream URL arrives. Android
 * calls fill and rename the local list, and settings and per-file layouts go through a Java
 * preference bridge via the current Unity activity.
 */
using Client.ByAndroid.Bridge;
using Client.Controller;
using Client.Util;
using Client.UI.Data;
using StereoMode = MediaPlayerCtrl.STEREO_MODE;
using System.Collections.Generic;
using UnityEngine;
using Client.UI.Model;
using Client.ByAndroid.Data;

public class ApplicationModel
{
    /// <summary>
    /// These three hold the current playback layout. UpdateCinemaMode derives them from
    /// m_videoType, SaveVideoType folds them back into a flag value, and LoadSceneByCinemaMode
    /// reads them to choose the scene.
    /// </summary>
    static public StereoMode StereoMode = StereoMode.STEREO_MODE_NON;
    static public bool is360CinemaMode = false;
    static public bool is180CinemaMode = false;

    static public int lastMenuIndex = 0;

    /// <summary>
    /// Set from the launch intent in LoadLauncherSceneFlag; LoadSceneByCinemaMode consumes it once,
    /// loading the launcher scene and clearing it.
    /// </summary>
    static public bool isLauncher = false;

    /// <summary>
    /// The video being played. getPathDataFromIntent, PlayOnlineVideo, loadVideo and
    /// _UpdateCurrentVideoItem replace it; the last two set it to null when a non-empty path is not
    /// in the local list.
    /// </summary>
    static public Video VideoData;

    static public bool isLoadingLocalVideoData = false;

    /// <summary>
    /// The path or URL actually played. For a stream it is only set once OnPlayOnlineVideo picks a
    /// URL, so IsOnlineVideo reflects the stream only after that callback.
    /// </summary>
    static public string videoPath;

    /// <summary>
    /// Stream quality choice read by OnPlayOnlineVideo: 0 picks the 2K URL, 2 picks 4K on Wi-Fi and
    /// 2K otherwise, and any other value picks 4K. It stays 1, meaning 4K, until
    /// LoadLauncherSceneFlag reloads it with a default of 2.
    /// </summary>
    static public int videoDefinition = 1;

    /// <summary>
    /// Writing 0 stores savedVideoType instead, so an unknown layout falls back to the last one
    /// saved. Example: ConvertToVideoType(VIEW_TYPE_UNKNOW, x) returns 0, and assigning that result
    /// yields savedVideoType.
    /// </summary>
    static public int m_videoType { 
        get
        {
            return _videoType;
        }
        set
        {
            _videoType = (value == 0) ? savedVideoType : value;
        }
} 


    static private int _videoType;

    /// <summary>
    /// Last layout saved globally; filled by LoadSavedVideoType or SaveVideoType and used by the
    /// m_videoType setter whenever 0 is assigned.
    /// </summary>
    static public int savedVideoType;

    /// <summary>
    /// Local videos reported by Android; the lookups below match entries by LocalPath against
    /// videoPath.
    /// </summary>
    static private List<Video> _localVideoList = new List<Video>();

    static public List<Video> GetLocalVideoList()
    {
        return _localVideoList;
    }

    /// <summary>
    /// Replaces the list reference; a later OnGetLocalVideoListData clears and refills whichever
    /// list is held at that time.
    /// </summary>
    static public void SetLocalVideoList(List<Video> localVideoList)
    {
        _localVideoList = localVideoList;
    }

    /// <summary>
    /// Decided by the prefix of videoPath, not by VideoData.IsStream.
    /// </summary>
    static public bool IsOnlineVideo()
    {
        return isUrl(ApplicationModel.videoPath);
    }

    static public long GetVideoDuration()
    {
        return VideoData.DurationInMillisecond;
    }

    /// <summary>
    /// Case-sensitive prefix test: "http:", "https:" and "rtmp:" count as URLs, while null, empty
    /// or upper-case "HTTP:" paths do not.
    /// </summary>
    static public bool isUrl(string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            if (path.StartsWith("http:") || path.StartsWith("https:") || path.StartsWith("rtmp:"))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Captures the layout the user chose in the flags and persists it twice: globally through the
    /// bridge and under the current videoPath as key, so GetLocalVideoPattern returns it the next
    /// time this file is opened.
    /// </summary>
    static public void SaveVideoType()
    {
        // Starting at 1 keeps the result non-zero, so the m_videoType setter never swaps it for
        // savedVideoType. Example: 360 with left-right gives 1 | TYPE_360 | TYPE_LEFT_RIGHT.
        savedVideoType = 1;
        if (is360CinemaMode)
        {
            savedVideoType |= Video.TYPE_360;
        }

        if (is180CinemaMode)
        {
            savedVideoType |= Video.TYPE_180;
        }

        if (StereoMode == StereoMode.STEREO_MODE_LEFT_RIGHT)
        {
            savedVideoType |= Video.TYPE_LEFT_RIGHT;
        }
        else if (StereoMode == StereoMode.STEREO_MODE_TOP_BOTTOM)
        {
            savedVideoType |= Video.TYPE_TOP_BOTTOM;
        }

        m_videoType = savedVideoType;
        _SaveVideoType();

        SaveLocalVideoPattern(videoPath, m_videoType);
    }

    /// <summary>
    /// Maps metadata view and 3D types to flags. An unknown view type returns 0 whatever the 3D
    /// type is; a view type that is neither 360 nor 180 yields only the 3D bits, so a flat
    /// left-right video gives TYPE_LEFT_RIGHT.
    /// </summary>
    static public int ConvertToVideoType(int viewType,int threeDType)
    {
        int videoType = 0;
        if(viewType == VideoResItem.VIEW_TYPE_UNKNOW)
        {
            return videoType;
        }
        if (viewType == VideoResItem.VIEW_TYPE_360)
        {
            videoType |= Video.TYPE_360;
        }

        if (viewType == VideoResItem.VIEW_TYPE_180)
        {
            videoType |= Video.TYPE_180;
        }

        if (threeDType == VideoResItem.THREE_D_TYPE_LEFT_RIGHT)
        {
            videoType |= Video.TYPE_LEFT_RIGHT;
        }
        else if (threeDType == VideoResItem.THREE_D_TYPE_TOP_BOTTOM)
        {
            videoType |= Video.TYPE_TOP_BOTTOM;
        }
        return videoType;
    }

    /// <summary>
    /// Inverse of the flag packing. Left-right is tested before top-bottom, so a value with both
    /// bits set plays as left-right; 360 and 180 can both end up true.
    /// </summary>
    static public void UpdateCinemaMode()
    {
        if ((m_videoType & Video.TYPE_360) != 0)
        {
            is360CinemaMode = true;
        }
        else
        {
            is360CinemaMode = false;
        }

        if ((m_videoType & Video.TYPE_180) != 0)
        {
            is180CinemaMode = true;
        }
        else
        {
            is180CinemaMode = false;
        }


        if ((m_videoType & Video.TYPE_LEFT_RIGHT) != 0)
        {
            StereoMode = StereoMode.STEREO_MODE_LEFT_RIGHT;
        }
        else if ((m_videoType & Video.TYPE_TOP_BOTTOM) != 0)
        {
            StereoMode = StereoMode.STEREO_MODE_TOP_BOTTOM;
        }
        else
        {
            StereoMode = StereoMode.STEREO_MODE_NON;
        }
    }

    /// <summary>
    /// Loads one scene per call. The launcher flag wins and skips the play-mode count. Otherwise
    /// any 360 or 180 flag selects the panoramic scene and neither selects the flat one, while the
    /// stereo mode only picks the statistics key recorded afterwards.
    /// </summary>
    static public void LoadSceneByCinemaMode()
    {
        if (isLauncher)
        {
            isLauncher = false;
            AsyncSceneLoader.Instance.LoadScene(SceneType.SCENE_LAUNCHER);
        }
        else
        {
            string playModeKey = string.Empty;
            // A 180 type plays in the panoramic scene as a 360 one does, with or without TYPE_360.
            if (is360CinemaMode || is180CinemaMode)
            {
                if (StereoMode == StereoMode.STEREO_MODE_LEFT_RIGHT)
                {
                    // When both the 360 and 180 flags are set, the 180 keys are used.
                    playModeKey = is180CinemaMode ? Constants.KEY_PLAYMOD_180_LR : Constants.KEY_PLAYMOD_360_LR;
                }
                else if (StereoMode == StereoMode.STEREO_MODE_TOP_BOTTOM)
                {
                    playModeKey = is180CinemaMode ? Constants.KEY_PLAYMOD_180_UD : Constants.KEY_PLAYMOD_360_UD;
                }
                else
                {
                    playModeKey = is180CinemaMode ? Constants.KEY_PLAYMOD_180 : Constants.KEY_PLAYMOD_360;
                }

                AsyncSceneLoader.Instance.LoadScene(SceneType.SCENE_CINEMA360);
            }
            else
            {
                if (StereoMode == StereoMode.STEREO_MODE_LEFT_RIGHT)
                {
                    playModeKey = Constants.KEY_PLAYMOD_SQ_LR;
                }
                else if (StereoMode == StereoMode.STEREO_MODE_TOP_BOTTOM)
                {
                    playModeKey = Constants.KEY_PLAYMOD_SQ_UD;
                }
                else
                {
                    playModeKey = Constants.KEY_PLAYMOD_SQ;
                }

                AsyncSceneLoader.Instance.LoadScene(SceneType.SCENE_CINEMA);
            }
            UnityAndroidBridge.RecordCount(Constants.CATEGORY_PLAYER, playModeKey);
        }
    }

    /// <summary>
    /// Reads startup options from the launching activity's intent: whether to show the launcher
    /// (false when the extra is missing) and the saved stream definition, requested with a default
    /// of 2.
    /// </summary>
    static public void LoadLauncherSceneFlag()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject Intent = currentActivity.Call<AndroidJavaObject>("getIntent");

        isLauncher = Intent.Call<bool>("getBooleanExtra", EXTRA_IS_SHOW_LAUNCHER, false);
        LogUtil.LogWithPrefix("EXTRA_IS_SHOW_LAUNCHER: " + isLauncher.ToString());

        videoDefinition = LoadSavedInt(VIDEO_DEFINITION, 2);
        LogUtil.LogWithPrefix("VIDEO_DEFINITION: " + videoDefinition.ToString());
    }

    /// <summary>
    /// Sets up playback data from the launch intent. The layout is resolved first. A stream only
    /// requests its URL here, and OnPlayOnlineVideo sets videoPath later; a local file sets
    /// videoPath at once.
    /// </summary>
    static public void getPathDataFromIntent()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject Intent = currentActivity.Call<AndroidJavaObject>("getIntent");

        AndroidJavaObject videoItem = Intent.Call<AndroidJavaObject>("getSerializableExtra", EXTRA_VIDEO_ITEM);
        VideoData = new Video(videoItem);

        LogUtil.LogWithPrefix(string.Format("getPathDataFromIntent ViewType:{0}, ThreeDType:{1}", VideoData.ViewType.ToString(), VideoData.ThreeDType.ToString()));

        m_videoType = GetLocalVideoPattern(VideoData);

        if (VideoData.IsStream == true)
        {
            UnityAndroidBridge.GetVideoStreamUrl(VideoData.VideoID);
        }
        else
        {
            ApplicationModel.videoPath = VideoData.LocalPath;
        }
    }

    /// <summary>
    /// Writes savedVideoType only, so callers must update it first, as SaveVideoType does.
    /// </summary>
    static private void _SaveVideoType()
    {
        AndroidJavaObject setting = new AndroidJavaObject("com.mi.lanvarel.vr.bridgeforunity.bridge.PreferenceBridge");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        LogUtil.LogWithPrefix("_SaveVideoType: " + savedVideoType.ToString());

        setting.CallStatic("savePlayMode", currentActivity, savedVideoType);
    }

    /// <summary>
    /// Fills savedVideoType, which the m_videoType setter uses whenever 0 is assigned.
    /// </summary>
    static public void LoadSavedVideoType()
    {
        AndroidJavaObject setting = new AndroidJavaObject("com.mi.lanvarel.vr.bridgeforunity.bridge.PreferenceBridge");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        savedVideoType = setting.CallStatic<int>("getSavedPlayMode", currentActivity);
        LogUtil.LogWithPrefix("load savedVideoType: " + savedVideoType.ToString());
    }

    /// <summary>
    /// Each preference helper builds a new bridge object and fetches the current activity on every
    /// call. GetLocalVideoPattern relies on the default it passes here to detect a missing entry.
    /// </summary>
    static public int LoadSavedInt(string key, int defaultValue)
    {
        AndroidJavaObject setting = new AndroidJavaObject("com.mi.lanvarel.vr.bridgeforunity.bridge.PreferenceBridge");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        int value = setting.CallStatic<int>("getInt", currentActivity, key, defaultValue);
        LogUtil.LogWithPrefix(string.Format("-----------------LoadSavedInt key:{0}, value:{1}", key, value.ToString()));
        return value;
    }

    static public void SaveInt(string key, int value)
    {
        AndroidJavaObject setting = new AndroidJavaObject("com.mi.lanvarel.vr.bridgeforunity.bridge.PreferenceBridge");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        setting.CallStatic("putInt", currentActivity, key, value);
        LogUtil.LogWithPrefix(string.Format("-------------------SaveInt key:{0}, value:{1}", key, value.ToString()));
    }

    /// <summary>
    /// Unlike LoadSavedInt, the default here is fixed at false.
    /// </summary>
    static public bool LoadSavedBool(string key)
    {
        LogUtil.LogWithPrefix("~~~~~~~~~~~~~~~~~LoadSavedBool Enter!!!");
        AndroidJavaObject setting = new AndroidJavaObject("com.mi.lanvarel.vr.bridgeforunity.bridge.PreferenceBridge");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        bool value = setting.CallStatic<bool>("getBoolean", currentActivity, key, false);
        LogUtil.LogWithPrefix(string.Format("~~~~~~~~~~~~~~~~~LoadSavedBool key:{0}, value:{1}", key, value.ToString()));
        return value;
    }

    static public void SaveBool(string key,bool v)
    {
        AndroidJavaObject setting = new AndroidJavaObject("com.mi.lanvarel.vr.bridgeforunity.bridge.PreferenceBridge");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        setting.CallStatic("putBoolean", currentActivity, key, v);
        LogUtil.LogWithPrefix(string.Format("~~~~~~~~~~~~~~~~SaveBool Called. key:{0}, value:{1}", key, v.ToString()));
    }

    /// <summary>
    /// The file path itself is the preference key, sharing the int key space with entries such as
    /// VIDEO_DEFINITION.
    /// </summary>
    static public void SaveLocalVideoPattern(string strFileName, int pattern)
    {
        SaveInt(strFileName, pattern);
    }

    static private string EXTRA_IS_SHOW_LAUNCHER = "EXTRA_IS_SHOW_LAUNCHER";
    static private string EXTRA_KEY_PLAY_MODE = "EXTRA_KEY_PLAY_MODE";
    static private string EXTRA_VIDEO_ITEM = "EXTRA_VIDEO_ITEM";

    static public readonly string HEAD_PROGRESS_CONTROLL_TRAINED = "HEAD_PROGRESS_CONTROLL_TRAINED";

    static public readonly string VIDEO_DEFINITION = "VIDEO_DEFINITION";

    /// <summary>
    /// Chooses a layout by priority. Streams use their metadata. A local file first uses a pattern
    /// saved for its path (-1 means none), then its metadata when the view type is known and
    /// ThreeDType is not -1, and last the native detector. A result of 0 lets the m_videoType
    /// setter substitute savedVideoType.
    /// </summary>
    static public int GetLocalVideoPattern(Video video)
    {
        if(video.IsStream)
        {
            int videopattern = ConvertToVideoType(video.ViewType,video.ThreeDType);

            Debug.Log("GetLocalVideoPattern result(IsStream)： " + videopattern);
            return videopattern;
        }

        int selectedPattern = LoadSavedInt(video.LocalPath, -1);
        if(selectedPattern != -1)
        {
            Debug.Log("GetLocalVideoPattern result(Selected): " + selectedPattern);
            return selectedPattern;
        }

        if(video.ViewType != VideoResItem.VIEW_TYPE_UNKNOW && video.ThreeDType != -1)
        {
            int downloadedPattern = ConvertToVideoType(video.ViewType,video.ThreeDType);
            Debug.Log("GetLocalVideoPattern result(Downloaded): " + downloadedPattern);
            return downloadedPattern;
        }

        int detectedPattern = 0;

        // If the native detector throws, detectedPattern stays 0, which the m_videoType setter
        // turns into savedVideoType.
        try
        {
            AndroidJavaObject ajo = new AndroidJavaObject("com.bratelix.videotexture.VideoTexture");
            detectedPattern = ajo.CallStatic<int>("getVideoPattern", video.LocalPath);
        }
        catch (System.Exception ex)
        {
            LogUtil.LogWithPrefix("GetLocalVideoPattern error:" + ex.ToString());
        }

        Debug.Log("GetLocalVideoPattern result(AI): " + detectedPattern);
        return detectedPattern;
    }

    /// <summary>
    /// Returns thumbnail bytes at atTime from the native helper, or null for an empty path or when
    /// the call throws.
    /// </summary>
    static public byte[] LoadPreviewTexture(long atTime, string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            AndroidJavaObject ajo = new AndroidJavaObject("com.bratelix.videotexture.VideoTexture");
            byte[] buffer = null;
            try
            {
                LogUtil.LogWithPrefix("Before call getThumbnailAtTime");
                buffer = ajo.CallStatic<byte[]>("getThumbnailAtTime", atTime, path);
                LogUtil.LogWithPrefix("After call getThumbnailAtTime");
            }
            catch (System.Exception e)
            {
                LogUtil.LogWithPrefix(e.ToString());
            }
            return buffer;
        }
        return null;
    }

    static public void LoadVideosFromDevices()
    {
        UnityAndroidBridge.StartLoadLocalVideo();
    }

    /// <summary>
    /// Looks up the path in the local list. On a match it updates VideoData and videoPath and
    /// returns that file's layout. Otherwise it returns the current m_videoType, though a non-empty
    /// unmatched path still leaves VideoData null.
    /// </summary>
    static public int loadVideo(string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            VideoData = _localVideoList.Find((Video v) => path.Equals(v.LocalPath));
            if (null != VideoData)
            {
                videoPath = VideoData.LocalPath;
                return ApplicationModel.GetLocalVideoPattern(VideoData);
            }
        }
        return m_videoType;
    }

    /// <summary>
    /// Returns -1 when videoPath is empty or not in the local list, since that is what FindIndex
    /// reports on a miss.
    /// </summary>
    static public int CurrentVideoIndex
    {
        get
        {
            if (!string.IsNullOrEmpty(videoPath))
            {
                return _localVideoList.FindIndex((Video video) => videoPath.Equals(video.LocalPath));
            }
            return -1;
        }
    }

    static private void _UpdateCurrentVideoItem()
    {
        if (!string.IsNullOrEmpty(videoPath))
        {
            VideoData = _localVideoList.Find((Video video) => videoPath.Equals(video.LocalPath));
            LogUtil.LogWithPrefix("_UpdateCurrentVideoItem null != VideoData: " + (null != VideoData).ToString());
        }
    }

    /// <summary>
    /// Returns null for any index outside 0..Count-1, including the -1 from CurrentVideoIndex.
    /// </summary>
    static public Video FindLocalVideoData(int videoIndex)
    {
        if (videoIndex >= 0 && videoIndex < _localVideoList.Count)
        {
            return _localVideoList[videoIndex];
        }
        return null;
    }

    static public int VideoCount
    {
        get { return _localVideoList.Count; }
    }

    /// <summary>
    /// Order matters here. The path is set first so _UpdateCurrentVideoItem can find the item; the
    /// layout is then resolved and unpacked into the flags, and only after that does
    /// LoadSceneByCinemaMode read those flags.
    /// </summary>
    static public void PlayVideo(string videoPath)
    {
        ApplicationModel.videoPath = videoPath;
        _UpdateCurrentVideoItem();

        // The pattern the user saved for this path first, as a local file's layout is found.
        m_videoType = GetLocalVideoPattern(VideoData);

        UpdateCinemaMode();
        LoadSceneByCinemaMode();
    }


    /// <summary>
    /// Builds the stream item from the list entry and asks for its URL; nothing plays until
    /// OnPlayOnlineVideo receives the answer. A null item is ignored.
    /// </summary>
    static public void PlayOnlineVideo(VideoResItem videoResItem)
    {
        if (null != videoResItem)
        {
            VideoData = new Video();
            VideoData.Name = videoResItem.Name;
            VideoData.VideoID = videoResItem.ID;
            VideoData.ViewType = videoResItem.ViewType;
            VideoData.ThreeDType = videoResItem.ThreeDType;
            VideoData.IsStream = true;
            VideoData.DurationInMillisecond = videoResItem.Duration;
            UnityAndroidBridge.GetVideoStreamUrl(VideoData.VideoID);
        }
    }

    /// <summary>
    /// Android callback with the stream URLs. A reply whose id does not match the current VideoData
    /// is dropped, so a late answer for an earlier request does not start that video.
    /// </summary>
    static public void OnPlayOnlineVideo(AndroidJavaObject data)
    {
        long id = data.Call<long>("getId");
        if (VideoData.VideoID == id)
        {
            VideoData.StreamUrlData = new StreamUrlData(data);
            

                VideoData.url4k = data.Call<string>("get4KUrl");                                               
                VideoData.url2k = data.Call<string>("get2KUrl");

            // Example: definition 2 on mobile data plays url2k, while definition 1 always plays
            // url4k.
            if (videoDefinition == 2)
            {
                if (UnityAndroidBridge.IsWifiNetwork())
                {
                    videoPath = VideoData.url4k;
                }
                else
                {
                    videoPath = VideoData.url2k;
                }
            }
            else if (videoDefinition == 0)
            {
                videoPath = VideoData.url2k;
            }
            else
            {
                videoPath = VideoData.url4k;
            }

            // Streams take their layout from metadata only, not from a per-path saved pattern,
            // since videoPath is now a URL.
            m_videoType = ConvertToVideoType(VideoData.ViewType, VideoData.ThreeDType);

            UpdateCinemaMode();
            LoadSceneByCinemaMode();
        }
    }

    /// <summary>
    /// Android callback after local file details change. Only the names of entries already in the
    /// list, matched by LocalPath, are updated; unknown paths are ignored, and no entries are added
    /// or removed.
    /// </summary>
    static public void OnLocalVideoInfoChanged(AndroidJavaObject data)
    {

        int dataSize = data.Call<int>("size");
        LogUtil.LogWithPrefix("OnLocalVideoInfoChangedData Size: " + dataSize.ToString());

        for (int i = 0; i < dataSize; i++)
        {
            Video v = new Video(data.Call<AndroidJavaObject>("get", i));
            if (v != null)
            {
                Video local = _localVideoList.Find((Video item) => {
                    if (item != null && !string.IsNullOrEmpty(item.LocalPath))
                    {
                        return item.LocalPath.Equals(v.LocalPath);
                    }
                    return false;
                });
                if (null != local)
                {
                    LogUtil.LogWithPrefix(string.Format("originName:{0}, replaceName:{1}", local.Name, v.Name));
                    local.Name = v.Name;
                }
            }
        }

        //本地List收到信号进行更新
        if (VideoListModelManager.Instance != null
            && VideoListModelManager.Instance.GetVideoListModel() is LocalVideoListModel
            && VideoListModelManager.Instance.OnDataChanged != null)
        {
            VideoListModelManager.Instance.OnDataChanged();
        }
    }

    /// <summary>
    /// Android callback with the full local list. The existing list object is cleared and refilled
    /// in place, so a reference obtained earlier from GetLocalVideoList sees the new entries. The
    /// list model is notified only when the local list is the one shown.
    /// </summary>
    static public void OnGetLocalVideoListData(AndroidJavaObject data)
    {
        isLoadingLocalVideoData = false;

        int dataSize = data.Call<int>("size");
        LogUtil.LogWithPrefix("OnGetLocalVideoListData Size: " + dataSize.ToString());

        _localVideoList.Clear();

        for (int i = 0; i < dataSize; i++)
        {
            Video v = new Video(data.Call<AndroidJavaObject>("get", i));
            LogUtil.LogWithPrefix("VideoLocalPath: " + v.LocalPath);
            LogUtil.LogWithPrefix("VideoMilliSeconds: " + v.DurationInMillisecond.ToString());
            _localVideoList.Add(v);
        }

        if (VideoListModelManager.Instance != null
            && VideoListModelManager.Instance.GetVideoListModel() is LocalVideoListModel
            && VideoListModelManager.Instance.OnDataChanged != null)
        {
            VideoListModelManager.Instance.OnDataChanged();
        }
        LogUtil.LogWithPrefix("OnGetLocalVideoListData Finish Size: " + _localVideoList.Count.ToString());
    }
}
