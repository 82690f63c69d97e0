// J2 callback pump (host replies → MessageQueue / ShortMessageQueue → MessageQueueCoroutine → handlers)
// and J3's data path (LauncherMenuModel and VideoListModelManager fed by the host's catalogue).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using Client.ByAndroid.Bridge;
using Client.ByAndroid.Data;
using Client.ByAndroid.Message;
using Client.Controller;
using Client.UI.Data;
using Client.UI.Extension;
using Client.UI.Message;
using Client.UI.Model;
using JavaSide;
using UnityEngine;
using UnityStub;
using Xunit;

/// <summary>
/// Each test starts the app through TestApp, drives it with commands and engine frames, and checks
/// queued host replies and the menu and list models.
/// </summary>
public class PumpTests
{
    /// <summary>
    /// Absolute path of the sample video under the test root. The tests use it as the key for saved
    /// layouts, thumbnails and renames.
    /// </summary>
    static readonly string A = Path.GetFullPath(Path.Combine(TestApp.Root, "stubs", "sample", "videos", "a.mp4"));

    /// <summary>
    /// Consumes the enumerator and collects each item's Name in order, so it can be called only
    /// once per enumerator.
    /// </summary>
    static List<string> Names(IEnumerator<ContentItem> e)
    {
        var names = new List<string>();
        while (e.MoveNext()) names.Add(e.Current.Name);
        return names;
    }

    /// <summary>
    /// The progress value is ignored; only whether the id is in the download list matters.
    /// </summary>
    static bool Listed(long id)
    {
        float progress;
        return DownloadListModel.Instance.IsInDownloadList(id, out progress);
    }

    [Fact]
    public void J2_EachHostReplyIsQueuedAndHandledOneAFrameByItsHandler()
    {
        // Starts as a stream intent instead of the launcher, so a player exists and is playing
        // before the network reply at the end is tested.
        JsonNode d = TestApp.Data();
        d["intent"]["launcher"] = false;
        d["intent"]["videoItem"] = new JsonObject { ["id"] = 1001, ["stream"] = true, ["viewType"] = 2, ["threeDType"] = 0 };
        TestApp.Start(d);
        TestApp.Do("click WarningUI");
        Engine.Run(1.5f);
        TestApp.Do("down MovieUIBackGround");
        TestApp.Do("up MovieUIBackGround");
        MediaPlayerCtrl player = MediaPlayerCtrl.Instance;
        // The player must be PLAYING here, or the last check (PAUSED after network loss) would
        // prove nothing.
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, player.GetCurrentState());
        while (MessageQueue.HasNewContentMessage()) Engine.Step();

        // Frames run until the queue is empty, so the replies below are the only messages waiting
        // and the one-per-frame count holds.
        JavaHost host = TestApp.Host;
        LauncherMenuModel menu = Unique.Singleton<LauncherMenuModel>.Instance;
        // Clears the menu and the local list so every check below starts false and can only turn
        // true through its own reply.
        menu.ResetData(null);
        ApplicationModel.SetLocalVideoList(new List<Video>());
        int more = 0;
        // Counts calls to the more-data callback so the more-list reply can be checked as exactly
        // one arrival.
        VideoListModelManager.Instance.OnMoreDataReceived = () => more++;
        // Each entry pairs a request to the host with a check that turns true once that request's
        // reply has been handled.
        var replies = new List<Tuple<Action, Func<bool>>>();
        Action<Action, Func<bool>> add = (ask, handled) => replies.Add(Tuple.Create(ask, handled));
        add(UnityBridge.getRemoteVideo3DMainTab, () => Names(menu.GetMenuItemEnumerator()).Count == 3);
        add(() => VideoListModelManager.Instance.LoadVideoListModel(new ContentItem(101, 4)), () => VideoListModelManager.Instance.GetVideoListModel().GetTotalPageNum() == 1);
        add(() => UnityAndroidBridge.GetRemoteVideo3DMoreList(101, 4, 8, 2, ""), () => more == 1);
        add(() => UnityBridge.loadVideoThumbnail(A), () => ("" + SpriteManager.Instance.GetTexturePath(A)).EndsWith("a.png"));
        add(UnityBridge.getVideoDownloadList, () => Listed(1003));
        add(() => UnityBridge.downloadVideo(new JavaSide.VideoResItem { Id = 1002 }), () => Listed(1002));
        add(UnityAndroidBridge.StartLoadLocalVideo, () => ApplicationModel.VideoCount == 3);
        add(() => host.RenameLocalVideo(A, "新名"), () => ApplicationModel.GetLocalVideoList()[0].Name == "新名");
        // Scan done asks for the list again, which sets the loading flag the list reply cleared.
        add(UnityAndroidBridge.StartScanLocalVideo, () => ApplicationModel.isLoadingLocalVideoData);
        add(() => CallByAndroid.Instance.showToast("你好"), UIToastQueue.HasNewMessage);
        // Full brightness (255) is expected to move the slider to its maximum of 1.
        add(() => UnityBridge.setScreenBrightness(255), () => BrightnessSlider.Instance.GetComponent<UnityEngine.UI.Slider>().value == 1f);
        // Losing the network is expected to pause the playing player.
        add(() => host.SetNetwork(false, false), () => player.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED);

        // All requests go out before any frame runs, so all replies wait in the queue together.
        foreach (var reply in replies) reply.Item1();
        // For each reply in request order, the check is false before a frame and true after
        // exactly one. This shows one reply handled per frame, in the order asked, and none during
        // the call itself.
        foreach (var reply in replies)
        {
            Assert.False(reply.Item2());
            Engine.Step();
            Assert.True(reply.Item2());
        }
        TestApp.NoErrors();
    }

    [Fact]
    public void J2_PlayerMessagesUpToFiveAFrameAndAReloadDropsTheRest()
    {
        TestApp.Start();
        MediaPlayerCtrl player = new GameObject("Player").AddComponent<MediaPlayerCtrl>();
        // Seven buffering updates queued at once, with percents 1 to 7.
        for (int i = 1; i <= 7; i++) UnityCallback.PlayerControl.Invoke("onBufferingUpdate", new object[] { i });
        Engine.Step();
        // After one frame the percent is 5: five messages were handled, and the last one handled
        // set the value.
        Assert.Equal(5, player.Percent);
        Engine.Step();
        // The second frame handles the remaining two, leaving 7.
        Assert.Equal(7, player.Percent);

        UnityCallback.PlayerControl.Invoke("onBufferingUpdate", new object[] { 1 });
        // A reload arrives between two updates. The expected 1 and the empty queue show that the
        // update after it was dropped, not deferred to a later frame.
        UnityCallback.PlayerControl.Invoke("onReload", new object[0]);
        UnityCallback.PlayerControl.Invoke("onBufferingUpdate", new object[] { 3 });
        Engine.Step();
        Assert.Equal(1, player.Percent);
        Assert.False(ShortMessageQueue.HasNewMessage());
        TestApp.NoErrors();
    }

    [Fact]
    public void J3_MainTabListsCategoriesAndACategoryIsAskedOnceThenComesFromTheCache()
    {
        TestApp.Launcher();
        LauncherMenuModel menu = Unique.Singleton<LauncherMenuModel>.Instance;
        // The main tab gives three categories, in this order.
        Assert.Equal(new[] { "本地视频", "精选", "纪录片" }, Names(menu.GetMenuItemEnumerator()));
        VideoListModelManager lists = VideoListModelManager.Instance;

        // The key counter is snapshotted so the test can tell whether loading a category sent new
        // requests.
        long keys = MessageHandlerKeyManger.Instance.ClientMessageKey;
        menu.LoadMenuData(1);
        // A category not yet cached moves the client message key on by two.
        Assert.Equal(keys + 2, MessageHandlerKeyManger.Instance.ClientMessageKey);
        Assert.IsType<OnlineVideoListModel>(lists.GetVideoListModel());
        // A few frames let the host's reply fill the online list before it is read.
        Engine.Run(0.2f);
        IEnumerator<Video> videos = lists.GetVideoListModel().GetVideoEnumerator(0);
        Assert.True(videos.MoveNext());
        Assert.Equal("深海探秘全景之旅", videos.Current.Name);

        // Menu index 0 switches to the local list model. This makes the next load of category 1 a
        // return to a category already fetched.
        menu.LoadMenuData(0);
        Assert.IsType<LocalVideoListModel>(lists.GetVideoListModel());
        keys = MessageHandlerKeyManger.Instance.ClientMessageKey;
        menu.LoadMenuData(1);
        // The unchanged key shows the second load of category 1 sent nothing, yet its list still
        // has content.
        Assert.Equal(keys, MessageHandlerKeyManger.Instance.ClientMessageKey);
        Assert.False(lists.GetVideoListModel().IsMainContentEmpty());
        TestApp.NoErrors();
    }
}
