// Launcher jobs J3 (menu), J4 (video grid and paging), J5 (thumbnails) and J9 (local refresh), then the
// rules they rest on: the layouts' bounds, local paging, page index over main and appended content,
// the more-list cursor and stale key, the name clip.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using Client.ByAndroid.Data;
using Client.ByAndroid.Message;
using Client.Controller;
using Client.UI.Data;
using Client.UI.Layout;
using Client.UI.Model;
using Client.UI.View;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using J = JavaSide;

/// <summary>
/// Most tests build the scene through TestApp, drive it with TestApp.Do commands such as click,
/// wait and axis, and end with TestApp.NoErrors. The layout, paging and page-index tests call the
/// model classes directly instead.
/// </summary>
public class LauncherTests
{
    static string Txt(string path) { return TestApp.Get<Text>(path).text; }
    static string Tex(string tile) { return TestApp.Get<Image>(tile).sprite.texture.name; }
    static bool Shown(string path) { return TestApp.Find(path).activeInHierarchy; }
    static bool Can(string button) { return TestApp.Get<Button>(button).interactable; }
    static Vector2 Size(string tile) { return TestApp.Get<RectTransform>(tile).sizeDelta; }

    /// <summary>Sample data whose video folder is a new folder of n files v01.. lasting i × 400 s.</summary>
    static JsonNode Folder(int n, out string dir)
    {
        dir = TestApp.TempDir();
        JsonNode d = TestApp.Data();
        JsonObject infos = new JsonObject();
        for (int i = 1; i <= n; i++)
        {
            // The "00" format pads to two digits, so file 10 is v10.mp4 and name order matches
            // number order. The body "x" only needs to exist.
            File.WriteAllText(Path.Combine(dir, "v" + i.ToString("00") + ".mp4"), "x");
            // Keys match the file names written above, so each file's duration is found by name.
            // For example, v01 gets 400000 ms, which J4 reads as 06:40.
            infos["v" + i.ToString("00") + ".mp4"] = new JsonObject { ["durationMs"] = i * 400000 };
        }
        d["videoFolder"] = dir;
        d["localVideos"] = infos;
        return d;
    }

    /// <summary>A host content reply read as the scripts read it; each page string lists item names
    /// (comma separated), a number name is also the item's last update time, "category" is a category.</summary>
    static VideoMainList3DContent Content(bool hasLayout, bool hasMore, params string[] pages)
    {
        J.VideoMainList3DContent c = new J.VideoMainList3DContent { HasLayout = hasLayout, HasMore = hasMore };
        foreach (string page in pages)
        {
            J.PageItem p = new J.PageItem();
            foreach (string name in page.Split(','))
            {
                long time;
                // TryParse leaves time at 0 for a name that is not a number, so only numeric names
                // such as "90" or "70" carry an update time.
                long.TryParse(name, out time);
                p.Items.Add(new J.VideoResItem { Name = name, LastUpdateTime = time, ContentType = name == "category" ? 4 : 6 });
            }
            c.Pages.Add(p);
        }
        return new VideoMainList3DContent(AndroidJavaObject.Wrap(c));
    }

    /// <summary>
    /// Reads the enumerator to its end without Reset, so an enumerator that has already been
    /// advanced yields only what remains.
    /// </summary>
    static List<T> All<T>(IEnumerator<T> e)
    {
        List<T> list = new List<T>();
        while (e.MoveNext()) list.Add(e.Current);
        return list;
    }

    static void Cell(Bounds b, float x, float y, float w, float h)
    {
        // Compares centre x, y and size w, h with a 1e-4 tolerance so float rounding in the layout
        // math passes. The z values are not checked.
        Assert.Equal(new[] { x, y, w, h }, new[] { b.center.x, b.center.y, b.size.x, b.size.y }, (p, q) => Math.Abs(p - q) < 1e-4f);
    }

    [Fact]
    public void J3_MenuListsCategoriesHighlightsLoadsFromCacheAndRestoresTheChoice()
    {
        TestApp.Launcher();
        LauncherMenuUI menu = TestApp.Get<LauncherMenuUI>("LauncherMenuUI");
        // The sample gives three categories. Slots 0 to 2 are labelled and slot 3 is hidden. The
        // top slot uses ColmnUp, the middle ColmnNone and the last ColmnDown.
        string[] names = { "本地视频", "精选", "纪录片" };
        Sprite[] sprites = { menu.ColmnUp, menu.ColmnNone, menu.ColmnDown };
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(names[i], Txt("LauncherMenuUI/Button" + i + "/Text"));
            Assert.Same(sprites[i], TestApp.Get<Image>("LauncherMenuUI/Button" + i).sprite);
        }
        Assert.False(Shown("LauncherMenuUI/Button3"));
        // Slot 1 of the column: x -0.9 of the 80° span, y 0.25 - 0.101 of the 2 m height, 3 m out.
        Vector3 p = TestApp.Find("LauncherMenuUI/Button1").transform.position - Camera.main.transform.position;
        // Worked through: -0.9 × 80° = -72°, so x is 3·sin(-72°) ≈ -2.853. For y, (0.25 - 0.101) ×
        // 2 = 0.298.
        Assert.Equal(3 * Mathf.Sin(-72 * Mathf.Deg2Rad), p.x, 3);
        Assert.Equal(0.298f, p.y, 3);

        TestApp.Do("click LauncherMenuUI/Button1");
        AudioSource audio = AudioManager.Instance.GetComponent<AudioSource>();
        // Only the most recent clip is checked, so sounds played earlier, such as a hover, do not
        // affect the result.
        Assert.Same(AudioManager.Instance.ClickAudio, audio.Played[audio.Played.Count - 1]);
        Assert.Equal(1, ApplicationModel.lastMenuIndex);
        Assert.Equal(menu.SelectedColor, TestApp.Get<Image>("LauncherMenuUI/Button1").color);
        Assert.Equal(menu.NormalColor, TestApp.Get<Image>("LauncherMenuUI/Button0").color);
        TestApp.Do("wait 0.3");
        Assert.Equal("深海探秘全景之旅", Txt("Page0/Image0/ContentLayout/MainText"));

        TestApp.Host.Modules.Clear();   // asked again, the host would now answer with nothing
        TestApp.Do("click LauncherMenuUI/Button0");
        TestApp.Do("wait 0.3");
        Assert.Equal("海边日出", Txt("Page0/Image0/ContentLayout/MainText"));
        // The host was emptied before this second visit, yet category 1 still shows its first
        // title. That title therefore comes from what the first visit stored.
        TestApp.Do("click LauncherMenuUI/Button1");
        TestApp.Do("wait 0.3");
        Assert.Equal("深海探秘全景之旅", Txt("Page0/Image0/ContentLayout/MainText"));

        // Play a video and come back: the launcher highlights the last menu item again.
        TestApp.Do("click Page0/Image0");
        TestApp.Do("wait 2");
        TestApp.Do("down MovieUIBackGround");
        TestApp.Do("up MovieUIBackGround");
        TestApp.Do("click ReturnToLauncher");
        TestApp.Do("wait 2");
        Assert.Equal("launcher1", SceneManager.GetActiveScene().name);
        // The launcher scene is loaded anew, so the menu is fetched again rather than reusing the
        // reference from before the movie.
        menu = TestApp.Get<LauncherMenuUI>("LauncherMenuUI");
        Assert.Equal(menu.SelectedColor, TestApp.Get<Image>("LauncherMenuUI/Button1").color);
        Assert.Equal(menu.NormalColor, TestApp.Get<Image>("LauncherMenuUI/Button0").color);
        TestApp.NoErrors();
    }

    [Fact]
    public void J4_GridPagesLocalVideosEightAPageAndOnlineInTheDefinedLayoutWithMore()
    {
        string dir;
        // Ten videos at eight a page make two pages. Page 0 holds v01 to v08 in Image0 to Image7,
        // so Image8 stays hidden.
        TestApp.Launcher(Folder(10, out dir));
        Assert.True(Shown("Page0/Image7"));
        Assert.False(Shown("Page0/Image8"));
        Assert.Equal("v01", Txt("Page0/Image0/ContentLayout/MainText"));
        // v01 lasts 1 × 400 s = 6 min 40 s, shown as minutes and seconds because it is under an
        // hour.
        Assert.Equal("06:40", Txt("Page0/Image0/ContentLayout/DurationText"));
        // 250 × 300 is one cell of the local 2×4 grid. The online layout below scales this cell.
        Assert.Equal(new Vector2(250, 300), Size("Page0/Image0"));
        Assert.False(Can("PrevPageButton"));
        Assert.True(Can("NextPageButton"));

        TestApp.Do("axis JoystickPad 1");
        Assert.False(Shown("Page0"));
        // Page 1 holds v09 and v10. v09 lasts 9 × 400 = 3600 s, exactly an hour, so the hour field
        // appears.
        Assert.Equal("01:00:00", Txt("Page1/Image0/ContentLayout/DurationText"));
        Assert.True(Shown("Page1/Image1"));
        Assert.False(Shown("Page1/Image2"));
        Assert.True(Can("PrevPageButton"));
        Assert.False(Can("NextPageButton"));
        TestApp.Do("axis JoystickPad 0");
        TestApp.Do("axis JoystickPad -1");
        Assert.Equal("v01", Txt("Page0/Image0/ContentLayout/MainText"));

        // Online: the module's own layout (2×2 and 2×1 cells of a 2×4 grid), then the more-list.
        TestApp.Do("click LauncherMenuUI/Button1");
        TestApp.Do("wait 0.3");
        // A 2×2 defined cell is twice the grid cell on each side: 2 × 250 by 2 × 300. The 2×1 cell
        // at Image3 is 500 × 300.
        Assert.Equal(new Vector2(500, 600), Size("Page0/Image0"));
        Assert.Equal("赛车", Txt("Page0/Image3/ContentLayout/MainText"));
        Assert.Equal(new Vector2(500, 300), Size("Page0/Image3"));
        Assert.False(Shown("Page0/Image4"));
        // Page 1 comes from the more-list and uses the plain grid cell. With nothing left to load,
        // Next is disabled.
        TestApp.Do("click NextPageButton");
        Assert.Equal("古城", Txt("Page1/Image0/ContentLayout/MainText"));
        Assert.Equal(new Vector2(250, 300), Size("Page1/Image0"));
        Assert.False(Can("NextPageButton"));
        TestApp.NoErrors();
    }

    [Fact]
    public void J5_ThumbnailsComeFromTheHostsFileOrTheUrlAndReachEveryMatchingTile()
    {
        JsonNode d = TestApp.Data();
        d["localVideos"]["b.mp4"]["thumbnail"] = "sample/videos/b.mp4";   // no image
        d["localVideos"]["c.mp4"].AsObject().Remove("thumbnail");          // the host has none
        TestApp.Launcher(d);
        TestApp.Do("wait 0.5");
        string thumbs = Path.GetFullPath(Path.Combine(TestApp.Root, "stubs", "sample", "thumbs"));
        Assert.Equal("file://" + Path.Combine(thumbs, "a.png"), Tex("Page0/Image0"));
        Assert.Equal("default", Tex("Page0/Image1"));
        Assert.Equal("default", Tex("Page0/Image2"));

        TestApp.Do("click LauncherMenuUI/Button1");
        TestApp.Do("wait 0.3");
        // Online tiles load from their URLs. Image0 and Image2 share online1.png, and each of them
        // ends up with that texture.
        Assert.Equal("file://" + Path.Combine(thumbs, "online1.png"), Tex("Page0/Image0"));
        Assert.Equal("file://" + Path.Combine(thumbs, "online2.png"), Tex("Page0/Image1"));
        Assert.Equal("file://" + Path.Combine(thumbs, "online1.png"), Tex("Page0/Image2"));
        TestApp.NoErrors();
    }

    [Fact]
    public void Thumbnails_AtMostFiveDownloadAtOnceAndEachIsCached()
    {
        TestApp.Launcher();
        // Each stub download takes a simulated second, so the eight requests overlap and the
        // in-flight count can reach its cap.
        UnityEngine.WWW.LoadSeconds = 1f;
        var downloader = Client.Controller.ImageDownloaderCoroutine.Instance;
        // The in-flight count is private, so it is read by reflection after every frame to track
        // its peak.
        var inFlight = downloader.GetType().GetField("_currentCoroutineNum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        for (int i = 0; i < 8; i++) downloader.Enqueue("file:///no/such/" + i + ".png");
        int most = 0;
        for (int frame = 0; frame < 120; frame++)
        {
            UnityStub.Engine.Step();
            most = System.Math.Max(most, (int)inFlight.GetValue(downloader));
        }
        // Eight are queued but the peak is exactly five, so the cap is both reached and never
        // passed.
        Assert.Equal(5, most);
        // Every requested path is recorded in the cache, even though none of the files exists.
        for (int i = 0; i < 8; i++) Assert.True(Client.Controller.SpriteManager.Instance.ContainTexturePath("file:///no/such/" + i + ".png"));
        TestApp.NoErrors();
    }

    [Fact]
    public void J9_RefreshScansOnlyWhenIdleSpinsAndTheGridShowsTheNewListAndNames()
    {
        string dir;
        TestApp.Launcher(Folder(2, out dir));
        // v03 is written after launch, so the grid can only learn of it through a refresh.
        File.WriteAllText(Path.Combine(dir, "v03.mp4"), "x");
        // With the loading flag already set, the click below scans nothing, and the third tile
        // stays hidden after the wait.
        ApplicationModel.isLoadingLocalVideoData = true;
        TestApp.Do("click RefreshBtn");
        TestApp.Do("wait 0.3");
        Assert.False(Shown("Page0/Image2"));

        ApplicationModel.isLoadingLocalVideoData = false;
        TestApp.Do("click RefreshBtn");
        // The click sets the flag at once. The spinner grows to 1.15 while loading and returns to
        // 1 once the flag clears.
        Assert.True(ApplicationModel.isLoadingLocalVideoData);
        Transform spinner = TestApp.Find("RefreshBtn").transform;
        Assert.Equal(1.15f, spinner.localScale.x, 3);
        TestApp.Do("wait 0.3");
        Assert.False(ApplicationModel.isLoadingLocalVideoData);
        Assert.Equal(1f, spinner.localScale.x, 3);
        Assert.Equal("v03", Txt("Page0/Image2/ContentLayout/MainText"));

        // Names come from the host's video info, not from the file name. After a rename on the
        // host and 0.2 s, the tile shows the new name.
        TestApp.Host.RenameLocalVideo(Path.Combine(dir, "v03.mp4"), "新名字");
        TestApp.Do("wait 0.2");
        Assert.Equal("新名字", Txt("Page0/Image2/ContentLayout/MainText"));
        TestApp.NoErrors();
    }

    [Fact]
    public void Layouts_GridsAndTheDefinedLayoutShareOneCentredSpace()
    {
        List<Bounds> grid = All(new VideoLayout().GetBoundsEnumerator());
        Assert.Equal(grid, All(new ContentLayout(2, 4).GetBoundsEnumerator()));
        Assert.Equal(8, grid.Count);
        // Columns sit 0.3 apart at -0.45, -0.15, 0.15 and 0.45, and the rows sit at ±0.1325 with
        // row 0 on top. Cells run row by row, so grid[6] is row 1, column 2.
        Cell(grid[0], -0.45f, 0.1325f, 0.25f, 0.5f);
        Cell(grid[6], 0.15f, -0.1325f, 0.25f, 0.5f);
        // The first argument is rows. One row of two columns gives cells 0.5 wide and 1 high, and
        // the second is centred at x 0.3.
        Cell(All(new ContentLayout(1, 2).GetBoundsEnumerator())[1], 0.3f, 0f, 0.5f, 1f);
        // Zero rows give no cells rather than an error.
        Assert.Empty(All(new ContentLayout(0, 4).GetBoundsEnumerator()));

        // Defined cells: corner x, y and w, h in grid cells of a rows × columns page.
        J.PageItem page = new J.PageItem { Rows = 2, Columns = 4 };
        foreach (int[] c in new[] { new[] { 0, 0, 2, 2 }, new[] { 2, 1, 2, 1 }, new[] { 3, 0, 1, 1 } })
        {
            page.Items.Add(new J.VideoResItem { Layout = new J.Layout { X = c[0], Y = c[1], W = c[2], H = c[3] } });
        }
        List<Bounds> defined = All(new DefinedLayout(new PageItem(AndroidJavaObject.Wrap(page))).GetBoundsEnumerator());
        Assert.Equal(3, defined.Count);
        // A defined cell's centre is the mean of the grid-cell centres it covers, and its size is
        // w × 0.25 by h × 0.5. For {0,0,2,2}, x is (-0.45 + -0.15)/2 = -0.3, y is (0.1325 -
        // 0.1325)/2 = 0, and the size is 0.5 × 1.
        Cell(defined[0], -0.3f, 0f, 0.5f, 1f);
        Cell(defined[1], 0.3f, -0.1325f, 0.5f, 0.5f);
        Cell(defined[2], 0.45f, 0.1325f, 0.25f, 0.5f);
    }

    /// <summary>
    /// Pages are videos / 8 rounded up, for example 17 videos make 3 pages with one video on page
    /// 2. Page 2 of 16 and page -1 lie outside the range and list nothing.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 0, 0)]
    [InlineData(1, 1, 0, 1)]
    [InlineData(8, 1, 0, 8)]
    [InlineData(9, 2, 1, 1)]
    [InlineData(17, 3, 2, 1)]
    [InlineData(16, 2, 2, 0)]
    [InlineData(16, 2, -1, 0)]
    public void LocalPaging_EightVideosAPageInTwoByFour(int videos, int pages, int page, int onPage)
    {
        List<Video> list = new List<Video>();
        for (int i = 0; i < videos; i++) list.Add(new Video { Name = "v" + i });
        ApplicationModel.SetLocalVideoList(list);
        LocalVideoListModel model = new LocalVideoListModel();
        Assert.Equal(pages, model.GetTotalPageNum());
        List<Video> shown = All(model.GetVideoEnumerator(page));
        Assert.Equal(onPage, shown.Count);
        // The first video on a page is number page × 8. For example, page 2 of 17 starts with v16.
        if (onPage > 0) Assert.Equal("v" + page * 8, shown[0].Name);
        // The bounds are the same 2×4 grid for every page, even an empty or out-of-range one.
        Assert.Equal(All(new VideoLayout().GetBoundsEnumerator()), All(model.GetBoundsEnumerator(page)));
    }

    [Fact]
    public void PageIndex_RunsThroughTheMainContentThenEachAppendedReply()
    {
        TestApp.Start();
        // The main content has a layout and two pages: m0, then m1 with a category. The two
        // appended replies add one page and two pages.
        VideoMainList3DContentData data = new VideoMainList3DContentData(new ContentItem(7, 4), Content(true, true, "m0", "m1,category"));
        foreach (VideoMainList3DContent more in new[] { Content(false, true, "a0"), Content(false, true, "b0", "b1") })
        {
            // Each append follows a request and carries the current message key, so it counts as
            // the answer to the latest request.
            data.RequestMoreData();
            data.AppendContent(more, true, MessageHandlerKeyManger.Instance.ClientMessageKey);
        }
        string[] first = { "m0", "m1", "a0", "b0", "b1" };
        // 2 main pages + 1 + 2 appended = 5. Index 0 to 4 runs main pages first, then the replies
        // in arrival order.
        Assert.Equal(5, data.GetTotalPageNum());
        for (int i = 0; i < 5; i++) Assert.Equal(first[i], All(data.GetContentItemEnumerator(i))[0].Name);
        // Indexes outside 0 to 4 give an empty enumeration and a null layout rather than throwing.
        Assert.Empty(All(data.GetContentItemEnumerator(5)));
        Assert.Empty(All(data.GetContentItemEnumerator(-1)));
        // Page 1 belongs to the main content, which has a layout, so it gets a DefinedLayout. Page
        // 4 comes from a reply without one and falls back to a ContentLayout grid.
        Assert.IsType<DefinedLayout>(data.GetLayout(1));
        Assert.IsType<ContentLayout>(data.GetLayout(4));
        Assert.Null(data.GetLayout(5));
        Assert.Null(data.GetLayout(-1));

        OnlineVideoListModel model = new OnlineVideoListModel(data);
        Assert.Equal(5, model.GetTotalPageNum());
        // The online model passes the page through unchanged: both items, including the category,
        // with one cell each.
        Assert.Equal(new[] { "m1", "category" }, All(model.GetVideoEnumerator(1)).ConvertAll(v => v.Name));
        Assert.Equal(2, All(model.GetBoundsEnumerator(1)).Count);
    }

    [Fact]
    public void MoreData_TheCursorIsTheLastItemHadAndOlderRepliesAreDropped()
    {
        TestApp.Start();
        VideoMainList3DContentData data = new VideoMainList3DContentData(new ContentItem(7, 4), Content(false, true, "90"));
        // Before any more-list reply the cursor is empty, even though the main content already
        // holds an item.
        Assert.Equal(string.Empty, data.SortContent);
        data.AppendContent(Content(false, true, "50"), true, long.MaxValue);   // nothing asked: dropped
        data.RequestMoreData();
        long asked = MessageHandlerKeyManger.Instance.ClientMessageKey;
        data.AppendContent(Content(false, true, "80,70"), true, asked);
        // The cursor becomes 70, the last item of the reply just appended.
        Assert.Equal("70", data.SortContent);
        data.RequestMoreData();
        data.SetMainContent(Content(false, true, "90"));   // a reload: the pending request is old
        // The request made before the reload got key asked + 1. This new one gets asked + 2.
        data.RequestMoreData();
        data.AppendContent(Content(false, true, "60"), true, asked + 1);
        // The reload dropped the earlier appended page, and the reply keyed asked + 1 answers the
        // pre-reload request, so only the main page remains.
        Assert.Equal(1, data.GetTotalPageNum());
        data.AppendContent(Content(false, false, "80"), false, asked + 2);
        Assert.Equal(2, data.GetTotalPageNum());
        // The last reply said there is no more, so no request is made and the key stays at asked +
        // 2.
        data.RequestMoreData();   // none left to ask for
        Assert.Equal(asked + 2, MessageHandlerKeyManger.Instance.ClientMessageKey);

        // Through the launcher: an empty cached module, then the same from the server, each asking
        // for more; the reply to the request made before the reload must not be appended again.
        JsonNode d = TestApp.Data();
        JsonArray items = new JsonArray();
        // Twelve items with update times falling from 1000 to 989, so each is older than the one
        // before it.
        for (int i = 0; i < 12; i++) items.Add(new JsonObject { ["id"] = 3000 + i, ["name"] = "更多" + i, ["lastUpdateTime"] = 1000 - i });
        d["moreItems"]["101"] = items;
        // The module has no pages of its own, so the whole grid comes from the more-list. The
        // cached copy is the same.
        d["modules"]["101"] = new JsonObject { ["hasMore"] = true, ["pages"] = new JsonArray() };
        d["localModules"] = new JsonObject { ["101"] = d["modules"]["101"].DeepClone() };
        TestApp.Launcher(d);
        TestApp.Do("click LauncherMenuUI/Button1");
        TestApp.Do("wait 0.3");
        Assert.Equal("更多0", Txt("Page0/Image0/ContentLayout/MainText"));
        TestApp.Do("click NextPageButton");
        TestApp.Do("wait 0.3");
        // Twelve items at eight a page leave 更多8 to 更多11 on page 1. Image4 being hidden and Next
        // disabled shows that no reply was appended twice.
        Assert.Equal("更多8", Txt("Page1/Image0/ContentLayout/MainText"));
        Assert.False(Shown("Page1/Image4"));
        Assert.False(Can("NextPageButton"));
        TestApp.NoErrors();
    }

    /// <summary>A module reply for a category the user has since left changes no grid.</summary>
    [Fact]
    public void ModuleReplyForACategoryNoLongerChosenIsOnlyCached()
    {
        JsonNode d = TestApp.Data();
        // With module 101 cached, category 1 fills without a wait, before the host's reply
        // arrives.
        d["localModules"] = new JsonObject { ["101"] = d["modules"]["101"].DeepClone() };
        TestApp.Launcher(d);
        TestApp.Do("click LauncherMenuUI/Button1");
        Assert.Equal("深海探秘全景之旅", Txt("Page0/Image0/ContentLayout/MainText"));
        // The switch back happens before the host's reply for category 1 comes in. After the wait,
        // the local model and its first video are still shown.
        TestApp.Do("click LauncherMenuUI/Button0");
        TestApp.Do("wait 0.3");
        Assert.IsType<LocalVideoListModel>(VideoListModelManager.Instance.GetVideoListModel());
        Assert.Equal("海边日出", Txt("Page0/Image0/ContentLayout/MainText"));
        TestApp.NoErrors();
    }

    /// <summary>A main-tab reply that comes after the launcher has gone reaches no destroyed menu.</summary>
    [Fact]
    public void J3_MainTabReplyAfterLeavingTheLauncher()
    {
        TestApp.Launcher();
        TestApp.Do("click Page0/Image0");
        TestApp.Do("wait 1");
        Assert.Equal("MoviePlayer360Stereo", SceneManager.GetActiveScene().name);
        // Calls the host callback directly with the host's main-tab data once the player scene is
        // active. The test passes if no error is logged.
        J.UnityCallback.Content.Invoke("remoteVideo3DMainTabLoadedCompleted", new object[] { "", TestApp.Host.RemoteMainTab });
        TestApp.Do("wait 0.2");
        TestApp.NoErrors();
    }

    [Fact]
    public void NameClip_ThirtyPixelsACharacterOfTheTileWidth()
    {
        JsonNode d = TestApp.Data();
        d["localVideos"]["a.mp4"]["name"] = "一二三四五六七八九十";
        TestApp.Launcher(d);
        // The default tile is 250 wide, and 250 / 30 = 8.33, so eight of the ten characters are
        // kept.
        Assert.Equal("一二三四五六七八", Txt("Page0/Image0/ContentLayout/MainText"));
        LauncherImageItemUI tile = TestApp.Get<LauncherImageItemUI>("Page0/Image0");
        // Characters kept = width / 30 rounded down: 500 and 300 keep all ten, 299 keeps 9, 90
        // keeps 3, and 29 keeps none.
        int[] widths = { 500, 300, 299, 90, 29 };
        string[] names = { "一二三四五六七八九十", "一二三四五六七八九十", "一二三四五六七八九", "一二三", "" };
        for (int i = 0; i < widths.Length; i++)
        {
            tile.SetSize(widths[i], 300);
            Assert.Equal(names[i], tile.MainText.text);
        }
    }
}
