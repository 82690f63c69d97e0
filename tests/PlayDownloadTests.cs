/*
 * Drives the launcher through TestApp commands and checks three things: where local and online
 * tiles send the player, how a tile's download state button reacts, and how the download manager
 * lists, pages, pauses and resumes host downloads. Each test shapes the data from TestApp.Data,
 * seeds host downloads with Dl and downloaded files with Folder, and starts the launcher. It then
 * issues click, wait, net, enter and axis commands and asserts on the scene name, MediaPlayerCtrl,
 * UI text and TestApp.Host records. Statuses compares DownloadListModel's two private lists with
 * the host's list by reflection.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Client.ByAndroid.Data;
using Client.UI.Model;
using Client.UI.View;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// J6 play from the grid, J7 download (the tile's state button), J8 download manager.
/// </summary>
public class PlayDownloadTests
{
    /// <summary>
    /// Prefix of the manager's row objects; tests append the row index 0 to 2 and a child name, as
    /// in Rows + "0/Title".
    /// </summary>
    const string Rows = "ThreeColumns/Column/DownloadItemContainer/DownloadItem";

    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    static bool Shown(string path) { return TestApp.Find(path).activeInHierarchy; }

    static string Txt(string path) { return TestApp.Get<Text>(path).text; }

    /// <summary>
    /// Builds one host download record with remote id and download id both equal to id, title "v"
    /// plus the id, total 1000 and downloaded 100. The caller picks the status: per the manager
    /// tests, clicking pause makes a download 4, resuming makes it 1, and 8 rows appear only under
    /// the downloaded tab.
    /// </summary>
    static JsonNode Dl(long id, int status, string thumb = "online1.png")
    {
        return JsonNode.Parse("{\"remoteId\":" + id + ",\"downloadId\":" + id + ",\"title\":\"v" + id + "\",\"totalSize\":1000,"
            + "\"downloadedSize\":100,\"status\":" + status + ",\"thumbnailUrl\":\"sample/thumbs/" + thumb + "\"}");
    }

    /// <summary>A video folder holding a file for each remote id (a downloaded copy).</summary>
    static string Folder(params long[] ids)
    {
        // Sixteen zero bytes are enough because the tests only need a file named after the remote
        // id with .mp4 to exist in the folder.
        string dir = TestApp.TempDir();
        foreach (long id in ids) File.WriteAllBytes(Path.Combine(dir, id + ".mp4"), new byte[16]);
        return dir;
    }

    static void OpenOnline(string net = "wifi")
    {
        // Clicks the second menu button and waits half a second before setting the network, so the
        // page change has had frames to run before the network state changes.
        TestApp.Do("click LauncherMenuUI/Button1");
        TestApp.Do("wait 0.5");
        TestApp.Do("net " + net);
    }

    [Fact]
    public void J6_LocalTilePlaysItsFileInItsLayoutWithThePlayModeStatistic()
    {
        // Default data: the first tile plays a.mp4 from the stubs folder as a file URL in the 360
        // stereo scene, left-right, and counts one playmod_360_lr event.
        TestApp.Launcher();
        TestApp.Do("click Page0/Image0");
        TestApp.Do("wait 1");
        Assert.Equal("MoviePlayer360Stereo", Scene);
        Assert.Equal("file://" + Path.Combine(TestApp.Root, "stubs/sample/videos/a.mp4"), MediaPlayerCtrl.Instance.Url);
        Assert.Equal(MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_LEFT_RIGHT, MediaPlayerCtrl.Instance.GetStereoMode());
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, MediaPlayerCtrl.Instance.GetCurrentState());
        Assert.Equal(1, TestApp.Host.Count("category_player", "playmod_360_lr"));
        TestApp.NoErrors();
    }

    /// <summary>A downloaded copy first; else Wi-Fi streams, mobile data asks when reminded, no network says so.</summary>
    [Theory]
    [InlineData("none", true, true, null, "home1")]
    [InlineData("wifi", true, false, null, "MoviePlayer360Stereo")]
    [InlineData("mobile", false, false, null, "MoviePlayer360Stereo")]
    [InlineData("mobile", true, false, "OKBtn", "MoviePlayer360Stereo")]
    [InlineData("mobile", true, false, "CancelBtn", "launcher1")]
    [InlineData("none", true, false, "ConfirmBtn", "launcher1")]
    public void J6_OnlineTilePlayDecisionsGoInOrder(string net, bool remind, bool copy, string button, string scene)
    {
        // Row trace: no network with a copy plays it in home1 without a box; mobile with reminders
        // shows a box, and CancelBtn stays in launcher1; no network without a copy shows a box
        // whose ConfirmBtn also stays in launcher1.
        JsonNode data = TestApp.Data();
        data["remindOnMobileData"] = remind;
        if (copy)
        {
            data["videoFolder"] = Folder(1001);
            data["downloads"] = new JsonArray(Dl(1001, 8));
        }
        TestApp.Launcher(data);
        OpenOnline(net);
        TestApp.Do("click Page0/Image0");
        TestApp.Do("wait 0.5");
        // The message box appears exactly when the row names a button to press.
        Assert.Equal(button != null, Shown("MessageBoxUI"));
        if (button != null) TestApp.Do("click MessageBoxUI/" + button);
        TestApp.Do("wait 1");
        Assert.Equal(scene, Scene);
        // launcher1 means nothing started playing, so there is no URL to check.
        if (scene != "launcher1")
        {
            // A copy plays as 1001.mp4 from the folder; a stream takes 4k on Wi-Fi and 2k on
            // mobile data under the default definition.
            Assert.EndsWith(copy ? "/1001.mp4" : ".example.com/1001/" + (net == "wifi" ? "4k" : "2k") + ".mp4", MediaPlayerCtrl.Instance.Url);
            Assert.Equal(copy ? "file://" : "http://", MediaPlayerCtrl.Instance.Url.Substring(0, 7));
        }
        Assert.False(Shown("MessageBoxUI"));
        TestApp.NoErrors();
    }

    [Fact]
    public void J6_ALocalCopyPlaysInTheLayoutSavedForItsPath()
    {
        JsonNode data = TestApp.Data();
        string folder = Folder(1001);
        data["videoFolder"] = folder;
        data["downloads"] = new JsonArray(Dl(1001, 8));
        // Saved play modes are keyed by the copy's full path; 11 is the value the player tests
        // save for the left-right full-view mode.
        data["preferences"][Path.Combine(folder, "1001.mp4")] = 11;
        TestApp.Launcher(data);
        OpenOnline();
        TestApp.Do("click Page0/Image0");
        TestApp.Do("wait 1");
        Assert.Equal("MoviePlayer360Stereo", Scene);
        Assert.Equal(MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_LEFT_RIGHT, MediaPlayerCtrl.Instance.GetStereoMode());
        TestApp.NoErrors();
    }

    /// <summary>Definition 0 is 2K, 1 is 4K, 2 (auto) 4K on Wi-Fi and 2K on mobile data.</summary>
    [Theory]
    [InlineData(0, true, "2k")]
    [InlineData(1, false, "4k")]
    [InlineData(2, true, "4k")]
    [InlineData(2, false, "2k")]
    public void J6_StreamUrlFollowsSavedDefinitionAndNetwork(int definition, bool wifi, string url)
    {
        JsonNode data = TestApp.Data();
        data["preferences"]["VIDEO_DEFINITION"] = definition;
        // Turning reminders off lets mobile rows stream without the confirm box.
        data["remindOnMobileData"] = false;
        TestApp.Launcher(data);
        OpenOnline(wifi ? "wifi" : "mobile");
        TestApp.Do("click Page0/Image0");
        TestApp.Do("wait 1");
        Assert.Equal("MoviePlayer360Stereo", Scene);
        // Row trace: definition 2 on mobile gives 2k, and on Wi-Fi 4k; 0 is always 2k and 1 always
        // 4k.
        Assert.Equal("http://video.example.com/1001/" + url + ".mp4", MediaPlayerCtrl.Instance.Url);
        Assert.Equal(MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_NON, MediaPlayerCtrl.Instance.GetStereoMode());
        Assert.Equal(1, TestApp.Host.Count("category_player", "playmod_360"));
        TestApp.NoErrors();
    }

    [Fact]
    public void J7_DownloadAsksTheHostAddsTheRequestMarksTheButtonOrToastsTheFailure()
    {
        // First half on Wi-Fi: downloading tile 1002 adds a host request with status 1 and lists
        // it in the model. The tile then shows its downloading text instead of the button, and the
        // new-download badge appears. Second half with no network: tile 1004 only toasts, and
        // nothing is added.
        TestApp.Launcher();
        OpenOnline();
        Assert.False(Shown("DownloadButton/NewDownloadMsgImage"));
        // The tile is entered first, as a pointer would, before its download button is clicked.
        TestApp.Do("enter Page0/Image1");
        TestApp.Do("click Page0/Image1/PlayerDownloadStateBtn/DownloadBtn");
        TestApp.Do("wait 0.6");
        Assert.Contains(TestApp.Host.Downloads, d => d.RemoteId == 1002 && d.Status == 1);
        // percent is only there to satisfy IsInDownloadList's out parameter.
        float percent;
        Assert.True(DownloadListModel.Instance.IsInDownloadList(1002, out percent));
        Assert.Equal("下载中", Txt("Page0/Image1/PlayerDownloadStateBtn/DownloadStateTxt"));
        Assert.False(Shown("Page0/Image1/PlayerDownloadStateBtn/DownloadBtn"));
        Assert.True(Shown("DownloadButton/NewDownloadMsgImage") && LauncherStateUI.NeedShowMsgImage);

        TestApp.Do("net none");
        TestApp.Do("enter Page0/Image3");
        TestApp.Do("click Page0/Image3/PlayerDownloadStateBtn/DownloadBtn");
        TestApp.Do("wait 0.2");
        Assert.Equal("当前无网络，下载失败", Txt("RightToastCanvas/Panel/Content"));
        Assert.True(Shown("RightToastCanvas"));
        Assert.False(DownloadListModel.Instance.IsInDownloadList(1004, out percent));
        Assert.DoesNotContain(TestApp.Host.Downloads, d => d.RemoteId == 1004);
        TestApp.NoErrors();
    }

    /// <summary>Play+download, downloading, local (file, or finished in the list), no download mode; re-checked every 0.5 s.</summary>
    [Fact]
    public void J7_StateButtonShowsEachStateAndFollowsChanges()
    {
        // The setup gives each tile one state. 1004 has a file, so Image3 is local. The second
        // item has downloadPlay off, so Image1 has no download mode. Download 1003 is listed with
        // status 4, so Image2 is in the list. 1001 has neither, so Image0 is online.
        JsonNode data = TestApp.Data();
        string folder = Folder(1004);
        data["videoFolder"] = folder;
        data["modules"]["101"]["pages"][0]["items"][1]["downloadPlay"] = false;
        data["downloads"] = new JsonArray(Dl(1003, 4));
        TestApp.Launcher(data);
        OpenOnline();
        // tile: download button shown, downloading text shown
        var expected = new Dictionary<string, bool[]>
        {
            { "Image0", new[] { true, false } },  // online
            { "Image1", new[] { false, false } }, // no download mode
            { "Image2", new[] { false, true } },  // in the download list
            { "Image3", new[] { false, false } }, // downloaded file
        };
        foreach (var tile in expected)
        {
            string btn = "Page0/" + tile.Key + "/PlayerDownloadStateBtn/";
            TestApp.Do("enter Page0/" + tile.Key);
            Assert.True(Shown(btn + "PlayBtn"), tile.Key);
            Assert.True(tile.Value[0] == Shown(btn + "DownloadBtn"), tile.Key);
            Assert.True(tile.Value[1] == Shown(btn + "DownloadStateTxt"), tile.Key);
        }

        // Turning 1001 into a file and finishing 1003 with status 8 must reach both tiles. A wait
        // of 2.1 s spans several 0.5 s re-checks.
        File.WriteAllBytes(Path.Combine(folder, "1001.mp4"), new byte[16]);
        TestApp.Host.Downloads[0].Status = 8;
        TestApp.Do("wait 2.1");
        foreach (string tile in new[] { "Image0", "Image2" })
        {
            Assert.False(Shown("Page0/" + tile + "/PlayerDownloadStateBtn/DownloadBtn"), tile);
            Assert.False(Shown("Page0/" + tile + "/PlayerDownloadStateBtn/DownloadStateTxt"), tile);
        }
        TestApp.NoErrors();
    }

    [Fact]
    public void J8_ManagerShowsRowsPausesOnClickFollowsTheHostAndGoesBack()
    {
        // Default data has one download; opening the manager from the state bar hides the launcher
        // and shows it as row 0 only.
        TestApp.Launcher();
        TestApp.Do("click LauncherStateUI/DownloadButton");
        TestApp.Do("wait 0.5");
        Assert.False(Shown("launcherUI") || Shown("LauncherStateUI"));
        Assert.Equal("正在下载", Txt("TitleColumn/Text"));
        string row = Rows + "0/";
        Assert.Equal(new[] { "雪山", "20.00MB", "256KB/s", "25%", "00:01:00" },
            new[] { "Title", "Size", "Speed", "Progress/Text", "LeftTime" }.Select(t => Txt(row + t)));
        Assert.EndsWith("online1.png", TestApp.Get<Image>(row + "Thumbnail").sprite.texture.name);
        Assert.False(Shown(Rows + "1"));

        // The host status changes within the click itself, but the pause/resume button swap needs
        // a later frame.
        TestApp.Do("click " + row + "DownloadStateBtn/PauseDownloadBtn");
        Assert.Equal(4, TestApp.Host.Downloads[0].Status);
        TestApp.Do("wait 0.2");
        Assert.True(Shown(row + "DownloadStateBtn/ResumeDownloadBtn") && !Shown(row + "DownloadStateBtn/PauseDownloadBtn"));
        TestApp.Do("click " + row + "DownloadStateBtn/ResumeDownloadBtn");
        Assert.Equal(1, TestApp.Host.Downloads[0].Status);

        // 10485760 bytes is 10 MiB of the 20.00MB shown, so the next sync gives 50%; 15728640
        // later gives 75%.
        TestApp.Host.Downloads[0].DownloadedSize = 10485760;
        TestApp.Do("wait 2.1");
        Assert.Equal("50%", Txt(row + "Progress/Text"));
        // A sync answered with no list keeps the list to sync with.
        JavaSide.UnityCallback.DownloadList.Invoke("queryDownloadDetailInfoCompleted", new object[] { "", null });
        TestApp.Host.Downloads[0].DownloadedSize = 15728640;
        TestApp.Do("wait 2.1");
        Assert.Equal("75%", Txt(row + "Progress/Text"));

        TestApp.Do("click ButtonController/BackBtn");
        Assert.False(Shown("LauncherDownloadUI"));
        Assert.True(Shown("LauncherMenuUI") && Shown("LauncherContentUI/Page0/Image0") && Shown("LauncherStateUI/DownloadButton"));
        TestApp.NoErrors();
    }

    /// <summary>3 rows a page per tab; buttons and joystick page; axis B goes back.</summary>
    [Fact]
    public void J8_EachTabPagesItsOwnDownloads()
    {
        // Ids 1 to 4 are status 1 except id 2 at 4, and ids 5 to 8 are 8. That puts v1 to v4 on
        // the downloading tab and v5 to v8 on the downloaded tab. The thumbnail is thumbs[id % 3],
        // so id 3 gets online1.png and id 4 gets online2.png.
        JsonNode data = TestApp.Data();
        string[] thumbs = { "online1.png", "online2.png", "a.png" };
        var list = new JsonArray();
        for (int i = 1; i <= 8; i++) list.Add(Dl(i, i <= 4 ? (i == 2 ? 4 : 1) : 8, thumbs[i % 3]));
        data["downloads"] = list;
        TestApp.Launcher(data);
        // The manager's page buttons are its own: the grid's pager may be gone.
        UnityEngine.Object.Destroy(TestApp.Find("LauncherControllButtonUI"));
        TestApp.Do("click DownloadStatusNew");
        TestApp.Do("wait 0.5");
        Assert.False(Shown("launcherUI"));

        // titles lists the expected row titles separated by spaces. Each of the three rows must be
        // shown exactly when a title exists for it. The thumbnail is recomputed from the digits
        // after "v", e.g. "v4" gives 4 % 3 = 1, which is online2.png.
        System.Action<string, string, bool, bool> page = (titles, tab, prev, next) =>
        {
            string[] names = titles.Split(' ');
            Assert.Equal(tab, Txt("TitleColumn/Text"));
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(i < names.Length, Shown(Rows + i));
                if (i >= names.Length) continue;
                Assert.Equal(names[i], Txt(Rows + i + "/Title"));
                Assert.EndsWith(thumbs[int.Parse(names[i].Substring(1)) % 3], TestApp.Get<Image>(Rows + i + "/Thumbnail").sprite.texture.name);
            }
            Assert.Equal(prev, TestApp.Get<Button>("ButtonController/PrevBtn").interactable);
            Assert.Equal(next, TestApp.Get<Button>("ButtonController/NextBtn").interactable);
        };
        page("v1 v2 v3", "正在下载", false, true);
        // The axis goes back to 0 before the opposite push, so each push is a separate page move.
        TestApp.Do("axis JoystickPad 0.7");
        page("v4", "正在下载", true, false);
        TestApp.Do("axis JoystickPad 0");
        TestApp.Do("axis JoystickPad -0.7");
        page("v1 v2 v3", "正在下载", false, true);
        TestApp.Do("axis JoystickPad 0");

        TestApp.Do("click DownloadedMenuItem");
        page("v5 v6 v7", "已下载", false, true);
        TestApp.Do("click ButtonController/NextBtn");
        page("v8", "已下载", true, false);

        // Pressing and releasing axis B closes the manager and shows the launcher menu again.
        TestApp.Do("axis B 1");
        TestApp.Do("axis B 0");
        Assert.False(Shown("LauncherDownloadUI"));
        Assert.True(Shown("LauncherMenuUI") && Shown("LauncherStateUI/DownloadButton"));
        TestApp.NoErrors();
    }

    static string Statuses()
    {
        // Returns three comma lists separated by " | ": the model's C# request list, the cached
        // Java list read through size/get/getDownloadStatus, and the host's statuses. It reads
        // private fields by name, so renaming _downloadRequestList or _cachedDownloadRequestList
        // breaks it.
        const BindingFlags f = BindingFlags.NonPublic | BindingFlags.Instance;
        DownloadListModel model = DownloadListModel.Instance;
        var mine = (List<DownloadRequest>)typeof(DownloadListModel).GetField("_downloadRequestList", f).GetValue(model);
        var java = (AndroidJavaObject)typeof(DownloadListModel).GetField("_cachedDownloadRequestList", f).GetValue(model);
        return string.Join(",", mine.Select(r => r.DownloadStatus)) + " | "
            + string.Join(",", Enumerable.Range(0, java.Call<int>("size")).Select(i => java.Call<AndroidJavaObject>("get", i).Call<int>("getDownloadStatus"))) + " | "
            + string.Join(",", TestApp.Host.Downloads.Select(d => d.Status));
    }

    /// <summary>A row click pauses a pending or resumes a paused download; the batch toggle pauses all pending, else resumes all paused.</summary>
    [Fact]
    public void J8_PauseResumeAndBatchToggleKeepBothListsAndTheHostInStep()
    {
        JsonNode data = TestApp.Data();
        // Statuses 8,1,4,1. The finished id 1 is left off the downloading tab, so row 0 is id 2
        // and row 1 is id 3.
        data["downloads"] = new JsonArray(Dl(1, 8), Dl(2, 1), Dl(3, 4), Dl(4, 1));
        TestApp.Launcher(data);
        TestApp.Do("click LauncherStateUI/DownloadButton");
        TestApp.Do("wait 0.2");
        // Before the frame that takes the sync's reply: the Java list is the one changed in place.
        UnityStub.Pointer.Click(TestApp.Find(Rows + "0"));
        // Row 0 was pending, so the click pauses it: the second status goes from 1 to 4 in all
        // three lists.
        Assert.Equal("8,4,4,1 | 8,4,4,1 | 8,4,4,1", Statuses());
        UnityStub.Pointer.Click(TestApp.Find(Rows + "1"));
        // Row 1 was paused, so the click resumes it from 4 to 1.
        Assert.Equal("8,4,1,1 | 8,4,1,1 | 8,4,1,1", Statuses());
        TestApp.Do("wait 0.1");
        Assert.True(TestApp.Find(Rows + "1/DownloadStateBtn/PauseDownloadBtn").activeSelf);

        // One download is still pending (id 3 and id 4 both are), so the first toggle pauses all
        // pending ones. The second finds none pending and resumes all paused ones. The finished
        // download stays 8 both times.
        DownloadListModel.Instance.BatchDownloadState();
        Assert.Equal("8,4,4,4 | 8,4,4,4 | 8,4,4,4", Statuses());
        DownloadListModel.Instance.BatchDownloadState();
        Assert.Equal("8,1,1,1 | 8,1,1,1 | 8,1,1,1", Statuses());
        TestApp.NoErrors();
    }
}
