// J1 start-up (StartSceneScript, WarningUI, ApplicationModel's layout lookup and scene choice) and
// J17 scene loading (AsyncSceneLoader, SceneLoadingUI).
using System.IO;
using System.Text.Json.Nodes;
using Client.ByAndroid.Message;
using Client.Controller;
using Client.SDK;
using JavaSide;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStub;
using Xunit;

public class StartupTests
{
    /// <summary>
    /// Same absolute sample path as in the pump tests. It is the key for saved layouts and the
    /// expected file URL.
    /// </summary>
    static readonly string A = Path.GetFullPath(Path.Combine(TestApp.Root, "stubs", "sample", "videos", "a.mp4"));
    /// <summary>
    /// Name of the active scene, read fresh on each access.
    /// </summary>
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>The sample data with this video item in the intent instead of the launcher flag.</summary>
    static JsonNode Intent(JsonObject item)
    {
        JsonNode d = TestApp.Data();
        d["intent"]["launcher"] = false;
        d["intent"]["videoItem"] = item;
        return d;
    }

    /// <summary>
    /// -1 for viewType or threeDType stands for a server code that is not known, as the layout rows
    /// below use it.
    /// </summary>
    static JsonNode Local(int viewType = -1, int threeDType = -1)
    {
        return Intent(new JsonObject { ["name"] = "a", ["path"] = "sample/videos/a.mp4", ["viewType"] = viewType, ["threeDType"] = threeDType });
    }

    /// <summary>
    /// Counts the host statistics recorded under the player category for one key. Each play start
    /// adds one.
    /// </summary>
    static long PlayCount(string key) { return TestApp.Host.Count(Constants.CATEGORY_PLAYER, key); }

    [Fact]
    public void J1_StartPreparesAndTheLauncherFlagLoadsTheLauncherBehindTheLoadingScreen()
    {
        TestApp.Start();
        // Start-up must have set every host callback, including the player callback, before any
        // tap.
        Assert.All(new[] { UnityCallback.ImageLoad, UnityCallback.Content, UnityCallback.DownloadList, UnityCallback.StreamUrlLoad,
            UnityCallback.LocalVideoLoad, UnityCallback.LocalVideoScan, UnityCallback.Brightness, UnityCallback.NetworkChange,
            UnityCallback.PlayerControl }, Assert.NotNull);
        Assert.True(SpriteManager.Instance.ContainTexturePath("default"));
        // Start-up recenters the view exactly once and locks the camera.
        Assert.Equal(1, Cardboard.SDK.RecenterCount);
        Assert.True(SDKAdapter.Instance.IsCameraLocked());
        // The sample data yields three local videos.
        Assert.Equal(3, ApplicationModel.VideoCount);
        // Nothing leaves the start scene until the warning screen is tapped.
        Assert.Equal("start", Scene);

        Pointer.Click(TestApp.Find("WarningUI"));
        // The loading screen is already showing right after the tap, before any frame runs.
        Assert.True(SceneLoadingUI.Instance.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal("launcher1", Scene);
        Assert.False(SceneLoadingUI.Instance.gameObject.activeSelf);
        // The launcher's screen dump includes a category from the host's catalogue, so the main
        // tab was loaded.
        Assert.Contains("纪录片", TestApp.Do("screen"));
        Assert.Equal(1, TestApp.Host.Count(Constants.CATEGORY_OVERVIEW, Constants.KEY_WARNINGUI_CLICK));
        TestApp.NoErrors();
    }

    [Theory]
    [InlineData("click WarningUI")]
    [InlineData("mouseup")]
    [InlineData("axis A 1")]
    public void J1_TheWarningScreenStartsTheAppOnce(string tap)
    {
        // Local(0, 0) gives server codes that lead to a flat layout, so the app plays in home1.
        TestApp.Start(Local(0, 0));
        TestApp.Do(tap);
        // A second tap before the scene is gone starts nothing more.
        GameObject warning = TestApp.Find("WarningUI");
        // The warning object may already be gone after the first tap, so a second click is tried
        // only when it still exists.
        if (warning != null) Pointer.Click(warning);
        Input.MouseUp();
        Engine.Run(0.3f);
        Assert.Equal("home1", Scene);
        // A single play statistic and the file URL show the start ran once, despite the extra
        // click and mouse-up.
        Assert.Equal(1, PlayCount(Constants.KEY_PLAYMOD_SQ));
        Assert.Equal("file://" + A, MediaPlayerCtrl.Instance.Url);
        TestApp.NoErrors();
    }

    // A local file's layout: the pattern saved for its path, else the server codes when both are
    // known, else the host's detector, else (0) the saved default play mode.
    [Theory]
    [InlineData(8, 2, 1, 16, 1, "playmod_sq_lr")]
    [InlineData(-1, 2, 1, 16, 1, "playmod_360_lr")]
    [InlineData(-1, 2, -1, 16, 1, "playmod_sq_ud")]
    [InlineData(-1, -1, 0, 18, 1, "playmod_360_ud")]
    [InlineData(-1, -1, -1, 0, 7, "playmod_180")]
    [InlineData(0, 0, 1, 16, 11, "playmod_360_lr")]
    public void J1_LocalLayoutLookupOrder(int saved, int viewType, int threeDType, int detected, int playMode, string key)
    {
        JsonNode d = Local(viewType, threeDType);
        // -1 means no saved pattern. Any other value is stored under the file's absolute path.
        if (saved != -1) d["preferences"][A] = saved;
        d["localVideos"]["a.mp4"]["pattern"] = detected;
        d["playMode"] = playMode;
        TestApp.Start(d);
        TestApp.Do("click WarningUI");
        Engine.Run(0.2f);
        // Rows 1 to 5 trace the lookup order. Saved 8 wins over the server codes. Codes 2/1 give
        // 360 left-right. Missing threeDType or viewType falls to the detector (16, 18). Detector
        // 0 falls to play mode 7.
        Assert.Equal(1, PlayCount(key));
        // Flat ("sq") layouts play in home1; every other layout uses the 360 stereo scene.
        Assert.Equal(key.Contains("sq") ? "home1" : "MoviePlayer360Stereo", Scene);
    }

    // Type bits → flags (UpdateCinemaMode) → scene and statistic key (LoadSceneByCinemaMode).
    [Theory]
    [InlineData(1, false, false, MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_NON, "playmod_sq")]
    [InlineData(9, false, false, MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_LEFT_RIGHT, "playmod_sq_lr")]
    [InlineData(25, false, false, MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_LEFT_RIGHT, "playmod_sq_lr")]
    [InlineData(5, false, true, MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_NON, "playmod_180")]
    [InlineData(3, true, false, MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_NON, "playmod_360")]
    [InlineData(19, true, false, MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_TOP_BOTTOM, "playmod_360_ud")]
    [InlineData(15, true, true, MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_LEFT_RIGHT, "playmod_180_lr")]
    [InlineData(23, true, true, MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_TOP_BOTTOM, "playmod_180_ud")]
    [InlineData(7, true, true, MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_NON, "playmod_180")]
    public void J1_TypeBitsGiveFlagsSceneAndStatistic(int bits, bool is360, bool is180, MediaPlayerCtrl.STEREO_MODE stereo, string key)
    {
        // The saved pattern alone decides here, since the server codes are -1.
        JsonNode d = Local();
        d["preferences"][A] = bits;
        TestApp.Start(d);
        TestApp.Do("click WarningUI");
        // From the rows: 2 sets is360, 4 sets is180, and both give the 180 key. 8 gives left-right
        // and 16 top-bottom, and 25 (16+8+1) shows 8 wins when both are set.
        Assert.Equal(bits, ApplicationModel.m_videoType);
        Assert.Equal(is360, ApplicationModel.is360CinemaMode);
        Assert.Equal(is180, ApplicationModel.is180CinemaMode);
        Assert.Equal(stereo, ApplicationModel.StereoMode);
        Assert.Equal(1, PlayCount(key));
        Assert.Equal(is360 || is180 ? "MoviePlayer360Stereo" : "home1", Scene);
    }

    [Fact]
    public void J1_AStreamAsksTheHostForItsUrlAndPlaysFromTheReply()
    {
        // A streamed item has no path, so its URL has to come from the host's reply to a request.
        TestApp.Start(Intent(new JsonObject { ["id"] = 1001, ["name"] = "深海", ["stream"] = true, ["viewType"] = 2, ["threeDType"] = 0 }));
        TestApp.Do("click WarningUI");
        Engine.Run(0.2f);
        Assert.Equal("MoviePlayer360Stereo", Scene);
        Assert.Equal("http://video.example.com/1001/4k.mp4", MediaPlayerCtrl.Instance.Url);
        // viewType 2 with threeDType 0 gives the plain 360 statistic and scene.
        Assert.Equal(1, PlayCount(Constants.KEY_PLAYMOD_360));
        TestApp.NoErrors();
    }

    [Fact]
    public void J17_TheLoaderShowsLoadingOnBothEyesClearsAndUnloadsThenLoadsAndCallsBack()
    {
        TestApp.Start(Local());
        TestApp.Do("click WarningUI");
        Engine.Run(0.2f);
        MediaPlayerCtrl player = MediaPlayerCtrl.Instance;
        Assert.NotNull(player.Url);
        // A stale message is queued so the test can check that starting a load clears the short
        // queue.
        ShortMessageQueue.Enqueue(new ShortMessage("old"));
        string seen = null;
        // The callback records the active scene and whether the loading screen is still showing
        // when it runs.
        AsyncSceneLoader.Instance.LoadScene(SceneType.SCENE_LAUNCHER, () => seen = Scene + SceneLoadingUI.Instance.gameObject.activeSelf);

        Transform loading = SceneLoadingUI.Instance.transform;
        Assert.True(loading.gameObject.activeSelf);
        // Each eye's loading canvas renders with that eye's camera. The NotNull check below keeps
        // two nulls from passing the Same checks.
        Assert.Same(SDKAdapter.Instance.GetLeftCamera(), loading.Find("LeftLoadingCanvas").GetComponent<Canvas>().worldCamera);
        Assert.Same(SDKAdapter.Instance.GetRightCamera(), loading.Find("RightLoadingCanvas").GetComponent<Canvas>().worldCamera);
        Assert.NotNull(SDKAdapter.Instance.GetLeftCamera());
        Assert.False(ShortMessageQueue.HasNewMessage());
        // Starting the load has already cleared the player's URL, and the callback has not run
        // yet.
        Assert.Null(player.Url);
        Assert.Null(seen);
        Engine.Step();
        // One frame loads the launcher, hides the loading screen and only then calls back.
        Assert.Equal("launcher1False", seen);
        TestApp.NoErrors();
    }
}
