/*
 * Starts the cinema scenes straight from an intent video and checks the player panel, view modes,
 * definition and source choice, seeking by bar and by head yaw, buffering hints and network
 * reactions. Local builds the intent for a file and Stream for streamed video 1001. Play starts
 * the app, dismisses WarningUI and runs 1.5 s so playback is under way before any assertion.
 * Engine.Run and Engine.Step advance simulated time, so timers such as panel hiding and stall
 * hints are checked to the second. Highlighted, Sprites and HintToasts read UI state for the
 * assertions.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStub;
using Xunit;
using S = MediaPlayerCtrl.MEDIAPLAYER_STATE;
using M = MediaPlayerCtrl.STEREO_MODE;

/// <summary>
/// J10 player panel, J11 view modes, J12 definition and source, J13 progress and seeking,
/// J14 player events and network: through the cinema scenes started from the intent's video.
/// </summary>
public class PlayerTests
{
    const string Hint = "可能网络不够给力，可在播放设置中切换为标清";
    /// <summary>
    /// 3725000 ms is 1 h 2 min 5 s, which is why the panel's total time reads 01:02:05.
    /// </summary>
    const float B = 3725000f; // b.mp4's duration
    const string Url2k = "http://video.example.com/1001/2k.mp4", Url4k = "http://video.example.com/1001/4k.mp4";

    static MediaPlayerCtrl P { get { return MediaPlayerCtrl.Instance; } }
    static string Scene { get { return SceneManager.GetActiveScene().name; } }
    static string Do(string c) { return TestApp.Do(c); }
    static bool On(string path) { return TestApp.Find(path).activeInHierarchy; }
    static string Txt(string path) { return TestApp.Get<Text>(path).text; }
    static float Bar { get { return TestApp.Get<Slider>("MovieProgressSlider").value; } }
    /// <summary>
    /// A press and release on the background, which toggles the player panel.
    /// </summary>
    static void Tap() { Do("down MovieUIBackGround"); Do("up MovieUIBackGround"); }
    static long Count(string key) { return TestApp.Host.Count(Constants.CATEGORY_PLAYER, key); }

    static JsonNode Local(string file, int view, int threeD)
    {
        // The intent's duration is copied from the data's localVideos entry for the same file.
        // view and threeD pass through as given; J13 uses -1 for both.
        JsonNode d = TestApp.Data();
        d["intent"] = new JsonObject { ["launcher"] = false, ["videoItem"] = new JsonObject {
            ["id"] = 0, ["name"] = "v", ["path"] = "sample/videos/" + file, ["stream"] = false,
            ["durationMs"] = (long)d["localVideos"][file]["durationMs"], ["viewType"] = view, ["threeDType"] = threeD } };
        return d;
    }

    static JsonNode Stream(int definition = 2)
    {
        // The saved definition defaults to 2, which the tests treat as auto: 4k on Wi-Fi.
        JsonNode d = TestApp.Data();
        d["preferences"]["VIDEO_DEFINITION"] = definition;
        d["intent"] = new JsonObject { ["launcher"] = false, ["videoItem"] = new JsonObject {
            ["id"] = 1001, ["name"] = "深海", ["stream"] = true, ["durationMs"] = 185000, ["viewType"] = 0, ["threeDType"] = 0 } };
        return d;
    }

    static void Play(JsonNode d)
    {
        TestApp.Start(d);
        Do("click WarningUI");
        Engine.Run(1.5f);
    }

    static string[] Highlighted()
    {
        // A mode button counts as highlighted when its image's red channel is within 0.01 of
        // 0.286; the tests expect exactly one such button.
        Transform modes = TestApp.Find("VideoPlayModePanel").transform;
        return Enumerable.Range(0, modes.childCount).Select(i => modes.GetChild(i))
            .Where(t => Mathf.Abs(t.GetComponent<Image>().color.r - 0.286f) < 0.01f).Select(t => t.name).ToArray();
    }

    static string Sprites(string panel)
    {
        Transform t = TestApp.Find(panel).transform;
        return string.Join(",", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<Image>().sprite.name));
    }

    /// <summary>Runs frames; counts the times the definition hint toast appears.</summary>
    static int HintToasts(float seconds)
    {
        int n = 0;
        bool was = false;
        // Counts only the frames where the hint goes from hidden to shown, so one toast visible
        // over many frames counts once.
        for (float t = 0; t < seconds; t += Engine.FixedStep)
        {
            Engine.Step();
            bool shown = On("ToastUI/RightToastCanvas") && Txt("RightToastCanvas/Panel/Content") == Hint;
            if (shown && !was) n++;
            was = shown;
        }
        return n;
    }

    [Fact]
    public void J10_PanelTogglesAndItsButtonsReachHostPlayerAndScene()
    {
        Play(Local("b.mp4", 0, 0));
        Assert.False(On("MovieUI"));
        Tap();
        Assert.True(On("MovieUI/MainPanel"));
        Assert.Equal("v", Txt("MovieTitle"));
        Assert.Equal("01:02:05", Txt("TotalTime"));
        Do("enter Volume");
        Do("click VolumeUp");
        // One volume step gives 7 of 15 and one brightness step 144 of 255, and the sliders show
        // those ratios.
        Assert.Equal(7, TestApp.Host.MusicVolume);
        Assert.Equal(7f / 15, TestApp.Get<Slider>("VolumnSlider").value, 3);
        Do("click BrightnessUp");
        Assert.Equal(144, TestApp.Host.Brightness);
        Assert.Equal(144f / 255, TestApp.Get<Slider>("BrightnessSlider").value, 3);
        Do("click PauseBtn");
        Assert.Equal(S.PAUSED, P.GetCurrentState());
        Do("click PlayBtn");
        Assert.Equal(S.PLAYING, P.GetCurrentState());
        Do("click LightOffBtn");
        Assert.False(On("sphere"));
        Assert.True(On("LightOnBtn"));
        int recenters = Cardboard.SDK.RecenterCount;
        // Lock hides the panel and recenters once. While locked, a tap brings up only the brief
        // controller's unlock button.
        Do("click Lock");
        Assert.False(On("MovieUI"));
        Assert.Equal(recenters + 1, Cardboard.SDK.RecenterCount);
        Tap();
        Assert.False(On("MovieUI"));
        Assert.True(On("BriefControllerUI/UnlockBtn"));
        Do("click UnlockBtn");
        Tap();
        Do("click MovieListBtn");
        Assert.Equal("山间小路", Txt("MovieListUI/Item2/Name"));
        // c.mp4 plays left-right in the same home1 scene, and the list closes.
        Do("click Item2");
        Assert.EndsWith("/c.mp4", P.Url);
        Assert.Equal("home1", Scene);
        Assert.Equal(M.STEREO_MODE_LEFT_RIGHT, P.GetStereoMode());
        Assert.False(On("MovieListUI"));
        Do("exit Volume");
        Do("mouseup");
        Assert.True(On("BriefControllerUI/RecenterBtn"));
        Do("click ReturnToLauncher");
        Engine.Run(0.5f);
        Assert.Equal("launcher1", Scene);
        TestApp.NoErrors();
    }

    [Fact]
    public void HideTimer_FiveIdleSecondsHideThePanel_AButtonOrAHeldPressRestartsTheWait()
    {
        // Trace: the panel is still shown 8.5 s after the tap because the button click at 4 s
        // restarted the 5 s wait; it is gone 5.1 s after that click.
        Play(Local("b.mp4", 0, 0));
        Tap();
        Engine.Run(4f);
        Do("click SettingButton");
        Engine.Run(4.5f);
        Assert.True(On("MovieUI/SettingPanel"));
        Engine.Run(0.6f);
        Assert.False(On("MovieUI"));
        Tap();
        // A press held for 6 s keeps the panel. After release it is still shown at 4.8 s and gone
        // by 5.1 s, so the wait restarts on release.
        Input.SetMouseButton(true);
        Engine.Run(6f);
        Input.SetMouseButton(false);
        Engine.Run(4.8f);
        Assert.True(On("MovieUI"));
        Engine.Run(0.3f);
        Assert.False(On("MovieUI"));
    }

    [Fact]
    public void J11_ModesHighlightTheCurrentSwitchInPlaceOrLoadTheOtherSceneAndSave()
    {
        Play(Local("b.mp4", 0, 0));
        string path = ApplicationModel.videoPath;
        Tap();
        Do("click SettingButton");
        Assert.Equal(new[] { "Normal2DBtn" }, Highlighted());
        // For a local file the mode panel sits at x 400 on an 800-wide background; a stream, with
        // its definition and source panels, gives 0 and 1600 in J12.
        Assert.Equal(400f, TestApp.Find("VideoPlayModePanel").transform.localPosition.x);
        Assert.Equal(800f, ((RectTransform)TestApp.Find("SettingPanel/Background").transform).sizeDelta.x);
        MediaPlayerCtrl player = P;
        // Same scene type: the mode changes on the existing player and saves 9 both as host play
        // mode and under the video's path.
        Do("click LeftRight3DBtn");
        Assert.Same(player, P);
        Assert.Equal(M.STEREO_MODE_LEFT_RIGHT, P.GetStereoMode());
        Assert.Equal(1, Count(Constants.KEY_PLAYMOD_SQ_LR));
        Assert.Equal(9, TestApp.Host.PlayMode);
        Assert.Equal(9, Convert.ToInt32(TestApp.Host.Preferences[path]));
        Tap();
        Do("click SettingButton");
        // A full-view mode needs the 360 scene, so the video reloads there from the same path and
        // saves 11.
        Do("click LeftRightFullViewBtn");
        Engine.Run(0.5f);
        Assert.Equal("MoviePlayer360Stereo", Scene);
        Assert.Equal(M.STEREO_MODE_LEFT_RIGHT, P.GetStereoMode());
        Assert.Equal("file://" + path, P.Url);
        Assert.Equal(11, TestApp.Host.PlayMode);
        Assert.Equal(1, Count(Constants.KEY_PLAYMOD_360_LR));
        TestApp.NoErrors();
    }

    [Theory]
    [InlineData("b.mp4", 0, 0, "TopDown3DBtn", "home1", 17, M.STEREO_MODE_TOP_BOTTOM)]
    [InlineData("b.mp4", 0, 0, "Normal180ViewBtn", "MoviePlayer360Stereo", 7, M.STEREO_MODE_NON)]
    [InlineData("b.mp4", 0, 0, "TopDownFullViewBtn", "MoviePlayer360Stereo", 19, M.STEREO_MODE_TOP_BOTTOM)]
    [InlineData("a.mp4", 2, 1, "LeftRight180ViewBtn", "MoviePlayer360Stereo", 15, M.STEREO_MODE_LEFT_RIGHT)]
    [InlineData("a.mp4", 2, 1, "NormalFullViewBtn", "MoviePlayer360Stereo", 3, M.STEREO_MODE_NON)]
    [InlineData("a.mp4", 2, 1, "Normal2DBtn", "home1", 1, M.STEREO_MODE_NON)]
    [InlineData("a.mp4", 2, 1, "LeftRight3DBtn", "home1", 9, M.STEREO_MODE_LEFT_RIGHT)]
    public void Modes_SceneKindDecidesInPlaceOrReload_TypeBitsSavedAndHighlighted(string file, int view, int threeD, string button, string scene, int bits, M stereo)
    {
        Play(Local(file, view, threeD));
        // inPlace holds when the starting scene already matches the target. For example, a.mp4
        // with view 2 and threeD 1 starts in the 360 scene, so Normal2DBtn reloads into home1 with
        // bits 1.
        bool inPlace = Scene == scene;
        MediaPlayerCtrl player = P;
        Tap();
        Do("click SettingButton");
        Do("click " + button);
        Engine.Run(0.5f);
        Assert.Equal(scene, Scene);
        // The player is the same object exactly when no scene was loaded.
        Assert.Equal(inPlace, player == P);
        Assert.Equal(stereo, P.GetStereoMode());
        Assert.Equal(bits, TestApp.Host.PlayMode);
        Assert.Equal(bits, Convert.ToInt32(TestApp.Host.Preferences[ApplicationModel.videoPath]));
        Tap();
        Do("click SettingButton");
        Assert.Equal(new[] { button }, Highlighted());
        TestApp.NoErrors();
    }

    [Fact]
    public void J12_DefinitionAndSourcePanelsReloadWithTheChosenUrl()
    {
        Play(Stream());
        // With the default network, definition 2 starts the 4k URL.
        Assert.Equal(Url4k, P.Url);
        Tap();
        // SettingButton is hidden for a stream; ResolutionImg opens the definition and source
        // panels.
        Assert.False(On("SettingButton"));
        Assert.Equal("UI/AutoDef", TestApp.Get<Image>("ResolutionImg").sprite.name);
        Do("click ResolutionImg");
        Assert.Equal("UI/AutoDef,UI/StandardDef,UI/HighDef", Sprites("VideoBpsPanel"));
        Assert.Equal(new[] { "线路一", "线路二", "线路三" }, new[] { 1, 2, 3 }.Select(i => Txt("VideoSourceUrlSelectPanel/Btn" + i + "/Text")));
        Assert.Equal(0f, TestApp.Find("VideoPlayModePanel").transform.localPosition.x);
        Assert.Equal(1600f, ((RectTransform)TestApp.Find("SettingPanel/Background").transform).sizeDelta.x);
        // Definition1 is the second button, which is Standard under the auto-first order. It saves
        // 0 and reloads with the 2k URL, still playing.
        Do("click Definition1");
        Engine.Run(1.5f);
        Assert.Equal(0, Convert.ToInt32(TestApp.Host.Preferences["VIDEO_DEFINITION"]));
        Assert.Equal(Url2k, P.Url);
        Assert.Equal(S.PLAYING, P.GetCurrentState());
        Tap();
        Do("click ResolutionImg");
        // Btn2 picks the second source URL and reloads from the mirror.
        Do("click Btn2");
        Engine.Run(0.5f);
        Assert.Equal("http://mirror1.example.com/1001.mp4", P.Url);
        TestApp.NoErrors();
    }

    [Theory]
    [InlineData(0, "Standard,High,Auto", 2, Url2k)]
    [InlineData(1, "High,Standard,Auto", 2, Url2k)]
    [InlineData(2, "Auto,Standard,High", 1, Url4k)]
    public void DefinitionButtons_SavedOneFirst_LastButtonSavesAndPicksUrlByNetwork(int saved, string order, int newSaved, string url)
    {
        JsonNode d = Stream(saved);
        d["wifi"] = false;
        d["remindOnMobileData"] = false;
        Play(d);
        Tap();
        Do("click ResolutionImg");
        // The saved definition's sprite comes first and the others follow. Definition2 is the
        // third button: for saved 0 it is Auto, which saves 2 and gives 2k without Wi-Fi. For
        // saved 2 it is High, which saves 1 and gives 4k.
        Assert.Equal(string.Join(",", order.Split(',').Select(s => "UI/" + s + "Def")), Sprites("VideoBpsPanel"));
        Do("click Definition2");
        Engine.Run(0.5f);
        Assert.Equal(newSaved, Convert.ToInt32(TestApp.Host.Preferences["VIDEO_DEFINITION"]));
        Assert.Equal(url, P.Url);
        Tap();
        // After the reload, ResolutionImg shows the sprite of the definition that was clicked.
        Assert.Equal("UI/" + order.Split(',')[2] + "Def", TestApp.Get<Image>("ResolutionImg").sprite.name);
    }

    [Theory]
    [InlineData(true, 2, "Btn1,Btn2")]
    [InlineData(false, 3, "")]
    public void SourcePanel_ShowsTheMapLabelsOnlyWhenTheHostAllowsIt(bool allowed, int urls, string shown)
    {
        JsonNode d = Stream();
        d["showVideoRateDialog"] = allowed;
        // Trims the stream's URL list to the given count. With the host's permission two URLs show
        // Btn1 and Btn2; without it even three show none.
        JsonArray list = d["streams"]["1001"]["urls"].AsArray();
        while (list.Count > urls) list.RemoveAt(list.Count - 1);
        Play(d);
        Tap();
        Do("click ResolutionImg");
        Assert.Equal(shown, string.Join(",", new[] { "Btn1", "Btn2", "Btn3" }.Where(b => On("VideoSourceUrlSelectPanel/" + b))));
    }

    [Fact]
    public void J13_LongPressDragsWithHeadYaw_BarFollowsPlayer_ReleaseOnBarSeeksAndResumes()
    {
        // c.mp4 lasts 45 s; its view and 3D types are -1.
        const float C = 45000f; // c.mp4
        Play(Local("c.mp4", -1, -1));
        Engine.Run(20f);
        float start = P.GetSeekPosition() / C;
        Do("head 0");
        Do("down MovieUIBackGround");
        // A 0.6 s press starts a drag. Turning the head 5 degrees then moves the bar by 10 to 12
        // percent of the video.
        Engine.Run(0.6f);
        Do("head 5");
        Assert.InRange(Bar - start, 0.1f, 0.12f);
        Do("up MovieUIBackGround");
        // Release seeks the player to the bar and counts one fast-forward move.
        Assert.Equal(Bar, P.GetSeekPosition() / C, 2);
        Assert.Equal(1, Count(Constants.KEY_PLAYER_FF_MOVE));
        Assert.True(On("MovieUI"));
        Engine.Run(1f);
        Assert.Equal(P.GetSeekPosition() / C, Bar, 2);
        // The current-time label may trail the position by up to one second.
        Assert.Contains(Txt("CurrentTime"), new[] { 0, 1000 }.Select(ms => Client.Util.Formatter.HourMinuteSecond(P.GetSeekPosition() - ms)));
        Do("click PauseBtn");
        // x 250 on the bar is 75% of 45000, so 33750 ms, and the release resumes the paused
        // player.
        Do("up MovieProgressSlider 250");
        Assert.InRange(P.GetSeekPosition(), 33750, 33850);
        Assert.Equal(S.PLAYING, P.GetCurrentState());
        // Half of 45000; one tiny step is enough for the bar to follow the player to 0.5.
        P.SeekTo(22500, true);
        Engine.Step(0.001f);
        Assert.Equal(0.5f, Bar, 3);
        // A 0.3 s press is a tap rather than a drag and hides the panel.
        Do("down MovieUIBackGround");
        Engine.Run(0.3f);
        Do("up MovieUIBackGround");
        Assert.False(On("MovieUI"));
        TestApp.NoErrors();
    }

    [Theory]
    [InlineData(-500, 0)]
    [InlineData(0, 1862500)]
    [InlineData(250, 2793750)]
    [InlineData(600, -1)]
    public void BarRelease_SeeksToTheReleasePointAndResumes_OutsideTheBarNothing(float x, int ms)
    {
        Play(Local("b.mp4", 0, 0));
        Tap();
        Do("click PauseBtn");
        int before = P.GetSeekPosition();
        Do("up MovieProgressSlider " + x);
        // The bar spans x -500 to 500. -500 is 0, 0 is half of B (1862500), 250 is three quarters
        // (2793750), and 600 lies outside, so there is no seek and the player stays paused.
        Assert.InRange(P.GetSeekPosition(), ms < 0 ? before : ms, ms < 0 ? before : ms + 100);
        Assert.Equal(ms < 0 ? S.PAUSED : S.PLAYING, P.GetCurrentState());
    }

    [Theory]
    [InlineData(10, 350, -0.4f)]
    [InlineData(350, 10, 0.4f)]
    [InlineData(200, 180, -0.4f)]
    [InlineData(90, 90, 0f)]
    public void HeadDrag_YawWrapsAcrossZero_ReleaseSeeksAndCountsFfOrRew(float from, float to, float delta)
    {
        Play(Local("b.mp4", 0, 0));
        Tap();
        // Moves playback to the middle so drags either way stay inside the video.
        Do("up MovieProgressSlider 0");
        Do("head " + from);
        Do("down MovieUIBackGround");
        Engine.Run(0.6f);
        Do("head " + to);
        Do("up MovieUIBackGround");
        // The yaw change takes the short way across 0. From 10 to 350 is -20 degrees and from 350
        // to 10 is +20, each worth 0.4 of the video, or 0.02 per degree. An unchanged yaw counts
        // as fast-forward.
        Assert.Equal(0.5f + delta, P.GetSeekPosition() / B, 2);
        Assert.Equal(delta < 0 ? 1 : 0, Count(Constants.KEY_PLAYER_REW_MOVE));
        Assert.Equal(delta < 0 ? 0 : 1, Count(Constants.KEY_PLAYER_FF_MOVE));
    }

    [Fact]
    public void NotSeekableStream_UserSeekToasts_ThePlayersOwnSeekDoesNot()
    {
        JsonNode d = Stream();
        d["streams"]["1001"]["seekable"] = false;
        Play(d);
        // The player's own failure recovery seeks without showing the not-seekable toast, and
        // manualSeek stays false.
        P.Fail();
        Engine.Run(1.5f);
        Assert.Equal(S.PLAYING, P.GetCurrentState());
        Assert.False(P.manualSeek);
        Assert.DoesNotContain("视频直播无法执行跳转操作", Do("screen"));
        Tap();
        int before = P.GetSeekPosition();
        Do("up MovieProgressSlider 250");
        Engine.Run(0.2f);
        Assert.Contains("视频直播无法执行跳转操作", Do("screen"));
        // A user seek only toasts; the position advances by less than a second.
        Assert.True(P.GetSeekPosition() - before < 1000);
    }

    [Fact]
    public void J14_BufferingHintReloadAndNetworkLossReachThePlayer()
    {
        Play(Stream());
        Assert.Equal(S.PLAYING, P.GetCurrentState());
        // A 3 s stall sets IsBuffering by 1.9 s. The buffering indicator stays hidden until the
        // head turns to 90, then appears at x 2 and goes once the stall ends.
        Do("stall 3");
        Engine.Run(1.9f);
        Assert.True(P.IsBuffering);
        Assert.False(On("SceneStateUI/Buffering"));
        Do("head 90");
        Engine.Run(0.3f);
        Assert.True(On("SceneStateUI/Buffering"));
        Assert.Equal(2f, TestApp.Find("SceneStateUI").transform.position.x, 3);
        Engine.Run(1f);
        Assert.False(P.IsBuffering);
        Assert.False(On("SceneStateUI/Buffering"));
        Engine.Run(1f);
        int position = P.GetSeekPosition();
        // After a failure the player reloads and resumes within a second of where it was.
        Do("fail");
        Engine.Run(1.5f);
        Assert.Equal(S.PLAYING, P.GetCurrentState());
        Assert.InRange(P.GetSeekPosition(), position, position + 1000);
        // Losing the network pauses the stream with the disconnect box. Mobile data with reminders
        // pauses with another box, and Cancel leaves it paused.
        Do("net none");
        Assert.Equal(S.PAUSED, P.GetCurrentState());
        Assert.Equal("当前网络已断开", Txt("MessageBoxUI/Title"));
        Do("click ConfirmBtn");
        P.Play();
        Do("net mobile");
        Assert.Equal(S.PAUSED, P.GetCurrentState());
        Assert.Equal("当前处于非WiFi网络", Txt("MessageBoxUI/Title"));
        Do("click CancelBtn");
        Assert.Equal(S.PAUSED, P.GetCurrentState());
        // Once the panel is shown, PlayBtn on mobile data asks again, and only OK plays.
        Do("send VideoController OnShowCommand");
        Do("click PlayBtn");
        Assert.Equal("当前为非Wifi网络", Txt("MessageBoxUI/Title"));
        Assert.Equal(S.PAUSED, P.GetCurrentState());
        Do("click OKBtn");
        Assert.Equal(S.PLAYING, P.GetCurrentState());
        TestApp.NoErrors();
    }

    [Fact]
    public void ListPick_A180VideoLoadsThePanoramicScene()
    {
        JsonNode d = Local("b.mp4", 0, 0);
        // Pattern 5 on c.mp4 makes a list pick of it load the 360 scene instead of staying in
        // home1.
        d["localVideos"]["c.mp4"]["pattern"] = 5;
        Play(d);
        Tap();
        Do("click MovieListBtn");
        Do("click Item2");
        Engine.Run(0.5f);
        Assert.Equal("MoviePlayer360Stereo", Scene);
        Assert.EndsWith("/c.mp4", P.Url);
        TestApp.NoErrors();
    }

    [Theory]
    [InlineData(1, 10.5f, 1, 14f, 1)]
    [InlineData(1, 10.5f, 2, 14f, 1)]
    [InlineData(0, 10.5f, 1, 14f, 0)]
    [InlineData(1, 2.5f, 3, 5f, 1)]
    [InlineData(1, 2.5f, 3, 12f, 0)]
    [InlineData(1, 1.5f, 3, 3f, 0)]
    public void BufferingHint_TenSecondsOrThreeStallsIn20s_AtHighDefinitionOnce(int definition, float stall, int stalls, float every, int toasts)
    {
        Play(Stream(definition));
        int n = 0;
        for (int i = 0; i < stalls; i++)
        {
            // Row trace: at definition 1 a 10.5 s stall toasts once, and a second one 14 s later
            // adds nothing. Definition 0 never toasts. Three 2.5 s stalls 5 s apart toast once,
            // but 12 s apart none. Three 1.5 s stalls 3 s apart give none.
            P.Stall(stall);
            n += HintToasts(every);
        }
        Assert.Equal(toasts, n);
    }

    [Theory]
    [InlineData("none", true, true, S.PAUSED, "当前网络已断开")]
    [InlineData("mobile", true, true, S.PAUSED, "当前处于非WiFi网络")]
    [InlineData("mobile", true, false, S.PLAYING, null)]
    [InlineData("wifi", true, true, S.PLAYING, null)]
    [InlineData("none", false, true, S.PLAYING, null)]
    public void NetworkChange_BitmaskPausesOnlyAPlayingStream(string net, bool stream, bool remind, S state, string box)
    {
        // Rows: a stream pauses with a box on no network, or on mobile data with reminders on.
        // Mobile without reminders, Wi-Fi, and a local file losing the network all keep playing
        // without a box.
        JsonNode d = stream ? Stream() : Local("b.mp4", 0, 0);
        d["remindOnMobileData"] = remind;
        Play(d);
        Do("net " + net);
        Assert.Equal(state, P.GetCurrentState());
        Assert.Equal(box != null, On("MessageBoxUI"));
        if (box != null) Assert.Equal(box, Txt("MessageBoxUI/Title"));
    }
}
