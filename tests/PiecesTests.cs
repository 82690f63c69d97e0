/*
 * Checks the status bar, hover and animated effects, the headset adapter, older list and locater
 * scripts, and the Formatter and Counter helpers. Scene tests start the app through TestApp with
 * sample data, drive it with TestApp.Do and mostly end with TestApp.NoErrors. Component tests
 * build bare objects with Obj, usually after Engine.Reset, then advance time with Engine.Step or
 * Engine.Run and check Engine.Errors. Private state that no public member exposes is read or
 * called through reflection. Host-side values such as battery, network and downloads are changed
 * through TestApp.Host or JavaHost.Current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Client.Controller;
using Client.FakeData;
using Client.SDK;
using Client.UI.Extension;
using Client.UI.Model;
using Client.Util;
using JavaSide;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityStub;
using Xunit;

/// <summary>J16 status bar, J18 effects and sounds, J19 headset adapter, J20 early-version pieces; the
/// Formatter, Counter, RSSI grade and UILocater rules they rest on.</summary>
public class PiecesTests
{
    /// <summary>
    /// Passing types to the constructor adds those components at once.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        // SetParent with false keeps the local transform, so a new child starts at its parent's
        // origin.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Sprite names carry their folder, for example StatusBar/bar_internet, which the checks
    /// compare in full.
    /// </summary>
    static string SpriteOf(string path) { return TestApp.Get<Image>(path).sprite.name; }

    static object Field(object o, string name)
    {
        // Reads public or private instance fields. A wrong name makes GetField return null, and
        // the GetValue call then throws a NullReferenceException.
        return o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    [Fact]
    public void J16_StatusBarShowsBatteryNetworkAndClock()
    {
        var d = TestApp.Data();
        // Battery 40 should give a fill of 0.4. Grade 3 should give signal_2, matching the table
        // in the theory below.
        d["battery"] = 40;
        d["rssiGrade"] = 3;
        // The time is taken before launch and compared with either this or a later reading, so a
        // minute turning over during the test still passes.
        string before = DateTime.Now.ToString("HHmm");
        TestApp.Launcher(d);
        Assert.Equal(0.4f, TestApp.Get<Image>("ImgInner").fillAmount, 3);
        Assert.Equal("StatusBar/bar_wifi_signal_2", SpriteOf("WifiSignal"));
        // The host battery becomes 80 and the network switches to mobile. A little over a second
        // later the bar shows a fill of 0.8 and the mobile-data sprite.
        TestApp.Host.Battery = 80;
        TestApp.Do("net mobile");
        TestApp.Do("wait 1.05");
        Assert.Equal(0.8f, TestApp.Get<Image>("ImgInner").fillAmount, 3);
        Assert.Equal("StatusBar/bar_internet", SpriteOf("WifiSignal"));
        TestApp.Do("enter StatusBar/Battery");
        // The popup's text spans two lines. While it is shown, the BatteryLevelNew object is
        // hidden.
        Assert.Equal("手机电量\n80%", TestApp.Get<Text>("BatteryPopup").text);
        Assert.False(TestApp.Find("BatteryLevelNew").activeSelf);
        TestApp.Do("exit StatusBar/Battery");
        Assert.False(TestApp.Find("BatteryPopup").activeSelf);
        TestApp.Do("enter StatusBar/Wifi");
        Text wifi = TestApp.Get<Text>("WifiPopup");
        Assert.Equal("正在使用\n数据流量", wifi.text);
        // Mobile data is shown in yellow, with an outline of the same hue at half alpha. With no
        // network the text is white.
        Assert.Equal(Color.yellow, wifi.color);
        Color y = Color.yellow;
        Assert.Equal(new Color(y.r, y.g, y.b, 0.5f), wifi.GetComponent<Outline>().effectColor);
        TestApp.Do("exit StatusBar/Wifi");
        TestApp.Do("net none");
        TestApp.Do("enter StatusBar/Wifi");
        Assert.Equal("无网络连接", wifi.text);
        Assert.Equal(Color.white, wifi.color);
        string clock = "";
        // Each digit sprite is named time_num plus its digit. Stripping the prefix from the four
        // sprites gives HHmm.
        for (int i = 0; i < 4; i++) clock += SpriteOf("TimeStatusNew/Digit" + i).Replace("StatusBar/time_num", "");
        Assert.Contains(clock, new[] { before, DateTime.Now.ToString("HHmm") });
        TestApp.NoErrors();
    }

    /// <summary>
    /// While on Wi-Fi, grades 1 to 4 map to signal 5 - grade, so grade 1 is signal_4. Grades 0 and
    /// 5 show no signal. A connection that is not Wi-Fi shows bar_internet, and no connection shows
    /// bar_internet_no.
    /// </summary>
    [Theory]
    [InlineData(true, true, 1, "bar_wifi_signal_4")]
    [InlineData(true, true, 2, "bar_wifi_signal_3")]
    [InlineData(true, true, 3, "bar_wifi_signal_2")]
    [InlineData(true, true, 4, "bar_wifi_signal_1")]
    [InlineData(true, true, 5, "bar_wifi_signal_no")]
    [InlineData(true, true, 0, "bar_wifi_signal_no")]
    [InlineData(true, false, 1, "bar_internet")]
    [InlineData(false, false, 1, "bar_internet_no")]
    public void WifiSignalSpriteByNetworkAndGrade(bool connected, bool wifi, int grade, string sprite)
    {
        Engine.Reset();
        // The host is replaced directly, and one step is enough for the new WifiSignal to pick its
        // sprite.
        JavaHost.Current = new JavaHost { Connected = connected, Wifi = wifi, RssiGrade = grade };
        GameObject go = Obj("Wifi", null, typeof(RectTransform), typeof(Image), typeof(WifiSignal));
        Engine.Step();
        Assert.Equal("StatusBar/" + sprite, go.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void J18_HoverEffectsAndSoundsInTheScenes()
    {
        TestApp.Launcher();
        AudioSource audio = TestApp.Get<AudioSource>("AudioManager");
        GameObject border = TestApp.Find("Page0/Image0/BorderImage");
        // The played list is cleared so only the sounds from the steps below are compared.
        audio.Played.Clear();
        TestApp.Do("enter Page0/Image0");
        Assert.True(border.activeSelf);
        // The border is read in the middle of its fade-in, below half alpha, then again after 0.3
        // s, when it is fully opaque.
        float early = border.GetComponent<Image>().color.a;
        TestApp.Do("wait 0.3");
        Assert.True(early < 0.5f && border.GetComponent<Image>().color.a == 1f);
        TestApp.Do("exit Page0/Image0");
        Assert.False(border.activeSelf);
        TestApp.Do("click LauncherMenuUI/Button1");
        // Exactly two clips are played, the hover from entering the tile and the click. Exiting
        // plays nothing.
        Assert.Equal(new[] { "Audio/Hover", "Audio/Click" }, audio.Played.ConvertAll(c => c.name));
        TestApp.NoErrors();
    }

    [Fact]
    public void J18_VolumeControlsOpenAndClose()
    {
        var d = TestApp.Data();
        // Starts straight in the player with b.mp4 instead of the launcher.
        d["intent"]["launcher"] = false;
        d["intent"]["videoItem"] = System.Text.Json.Nodes.JsonNode.Parse("{\"path\":\"sample/videos/b.mp4\",\"name\":\"b\"}");
        TestApp.Start(d);
        TestApp.Do("click WarningUI");
        TestApp.Do("wait 0.5");
        TestApp.Do("down MovieUIBackGround");
        TestApp.Do("up MovieUIBackGround");
        GameObject volume = TestApp.Find("MainPanel/Volume"), controls = TestApp.Find("MainPanel/VolumeControl");
        TestApp.Do("enter MainPanel/Volume");
        // Entering Volume swaps it for the control panel, and the switch swaps them back.
        Assert.True(controls.activeSelf && !volume.activeSelf);
        TestApp.Do("click VolumeControl/VolumeSwitch");
        Assert.True(volume.activeSelf && !controls.activeSelf);
        TestApp.Do("enter MainPanel/Volume");
        // After the controls are reopened, leaving them also closes them and brings Volume back.
        TestApp.Do("exit MainPanel/VolumeControl");
        Assert.True(volume.activeSelf && !controls.activeSelf);
        TestApp.NoErrors();
    }

    [Fact]
    public void J18_HoverComponentsOnTheirOwnObjects()
    {
        Engine.Reset();
        GameObject hoverNew = Obj("HN", null, typeof(RectTransform));
        GameObject hoverChild = Obj("Hover", hoverNew.transform);
        hoverNew.AddComponent<HoverEffectNew>();
        GameObject ui = Obj("UI", null, typeof(RectTransform), typeof(UIHoverEffect));
        GameObject tile = Obj("Item3", null, typeof(RectTransform));
        Obj("Texture", tile.transform, typeof(RectTransform), typeof(Image));
        Transform spinner = Obj("LoadingImage", tile.transform, typeof(RectTransform)).transform;
        tile.AddComponent<MovieItemHoverEffect>();
        GameObject hint = Obj("Hint", null, typeof(RectTransform));
        GameObject hintText = Obj("Text", hint.transform, typeof(RectTransform), typeof(Text));
        hint.AddComponent<UIHintTextEffect>();
        // The hint text starts hidden.
        Assert.False(hintText.activeSelf);
        foreach (GameObject go in new[] { hoverNew, ui, tile, hint }) UnityStub.Pointer.Enter(go);
        Engine.Step(1f);
        Assert.True(hoverChild.activeSelf && hintText.activeSelf);
        // Hovering scales the UI object to 1.075.
        Assert.Equal(1.075f, ui.transform.localScale.x, 4);
        Assert.Equal(-0.015f, tile.transform.localPosition.z, 4);
        Assert.Equal(200f, spinner.localRotation.eulerAngles.z, 2);
        foreach (GameObject go in new[] { hoverNew, ui, tile, hint }) UnityStub.Pointer.Exit(go);
        Engine.Step(1f);
        Assert.False(hoverChild.activeSelf || hintText.activeSelf);
        // A second after exit the UI object is still at 1.075, while the tile has moved back from
        // z -0.015 to -0.085.
        Assert.Equal(1.075f, ui.transform.localScale.x, 4);
        Assert.Equal(-0.085f, tile.transform.localPosition.z, 4);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J18_AnimatedEffectsOnTheirOwnObjects()
    {
        Engine.Reset();
        GameObject rotate = Obj("Rotate", null, typeof(RotateEffect));
        Material star = Obj("Star", null, typeof(MeshRenderer), typeof(StarEffect)).GetComponent<MeshRenderer>().material;
        Obj("Water", null, typeof(WaterEffect));
        GameObject frames = Obj("Frames", null, typeof(SpriteRenderer), typeof(FrameAnimation));
        Camera cam = Obj("Cam", null, typeof(Camera), typeof(MovieRenderTexture)).GetComponent<Camera>();
        GameObject round = Obj("Round", null, typeof(RectTransform), typeof(Image));
        ((RectTransform)round.transform).sizeDelta = new Vector2(200, 100);
        round.AddComponent<RoundCornerScript>();
        GameObject radial = Obj("Radial", null, typeof(RectTransform), typeof(Image));
        Text radialText = Obj("Text", radial.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        RadialSlider slider = radial.AddComponent<RadialSlider>();

        Assert.False(frames.activeSelf);
        FrameAnimation.Instance.Play();
        Engine.Step(0.05f);
        Assert.Equal(new Vector2(0.25f, 0.5f), star.mainTextureScale);
        Assert.Equal("Textures/FrameAnimation/Water/water0000", RenderSettings.skybox.GetTexture("_WaterMask").name);
        Assert.Equal("Textures/FrameAnimation/HeadMoving/fastforward_00", frames.GetComponent<SpriteRenderer>().sprite.name);
        // Euler angles come back in 0 to 360, so a turn of -10° reads 350, and 350 - 360 = -10.
        Assert.Equal(-10f, rotate.transform.localRotation.eulerAngles.z - 360f, 2);
        // One more 0.05 s step advances both frame animations by one frame, from 00 to 01 and from
        // 0000 to 0001.
        Engine.Step(0.05f);
        Assert.Equal("Textures/FrameAnimation/HeadMoving/fastforward_01", frames.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Textures/FrameAnimation/Water/water0001", RenderSettings.skybox.GetTexture("_WaterMask").name);
        for (int i = 0; i < 20; i++) Engine.Step(0.05f);
        Assert.Equal(new Vector2(0.25f, 0f), star.mainTextureOffset);

        Material mat = round.GetComponent<Image>().material;
        Assert.Equal("UI Extensions/RoundCornerShader", mat.shader.name);
        Assert.Equal((2f, 0.1f, 0.01f), (mat.GetFloat("_Scale"), mat.GetFloat("_Radius"), mat.GetFloat("_AntiLen")));

        // The render texture's private pixel array is filled with mid-grey, then the private
        // OnPostRender is called. The ambient intensity that results is 1.25.
        Color[] pixels = (Color[])typeof(Texture).GetField("pixels", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cam.targetTexture);
        for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(0.5f, 0.5f, 0.5f);
        typeof(MovieRenderTexture).GetMethod("OnPostRender", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cam.GetComponent<MovieRenderTexture>(), null);
        Assert.Equal(1.25f, RenderSettings.ambientIntensity, 3);

        slider.Progress = 0.456f;
        // 0.456 shows as 45%, truncated rather than rounded. 1.5 is clamped to a fill of 1 and
        // 100%.
        Assert.Equal((0.456f, "45%"), (radial.GetComponent<Image>().fillAmount, radialText.text));
        slider.Progress = 1.5f;
        Assert.Equal((1f, "100%"), (radial.GetComponent<Image>().fillAmount, radialText.text));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J19_AdapterDrivesTheCardboardRig()
    {
        TestApp.Start();
        SDKAdapterInterface sdk = SDKAdapter.Instance;
        Transform head = TestApp.Find("CardboardMain/Head").transform;
        sdk.ShowReticle(false);
        Assert.False(TestApp.Get<MeshRenderer>("CardboardReticle").enabled);
        sdk.ShowReticle(true);
        Assert.True(TestApp.Get<MeshRenderer>("CardboardReticle").enabled);
        // The adapter reads back the head's local rotation and the rig's world position as they
        // are set here.
        head.localRotation = Quaternion.Euler(0, 30, 0);
        TestApp.Find("CardboardMain").transform.position = new Vector3(0, 1, 2);
        Assert.Equal(head.localRotation, sdk.GetHeadQuaternion());
        Assert.Equal(new Vector3(0, 1, 2), sdk.GetHeadPosition());
        TestApp.Get<Camera>("Main Camera Left").fieldOfView = 90;
        Assert.Equal(90f, sdk.GetFieldOfView());
        sdk.LockCamera();
        // Locking the camera turns off the head's rotation tracking.
        Assert.True(sdk.IsCameraLocked() && !TestApp.Get<CardboardHead>("CardboardMain/Head").trackRotation);
        sdk.UnLockCamera();
        Assert.False(sdk.IsCameraLocked());
        int recentred = Cardboard.SDK.RecenterCount;
        // Recenter raises the rig's count by exactly one and resets the head's local rotation to
        // identity.
        sdk.Recenter();
        Assert.Equal(recentred + 1, Cardboard.SDK.RecenterCount);
        Assert.Equal(Quaternion.identity, head.localRotation);
        head.localRotation = Quaternion.Euler(10, 20, 0);
        // ResetCameraRotation brings the head's world rotation back to identity from a tilted
        // start.
        sdk.ResetCameraRotation();
        Assert.Equal(Quaternion.identity, head.rotation);
        Assert.Same(TestApp.Get<Camera>("Main Camera Left"), sdk.GetLeftCamera());
        Assert.Same(TestApp.Get<Camera>("Main Camera Right"), sdk.GetRightCamera());
    }

    [Fact]
    public void J20_VideoListTilesAndVideoItemController()
    {
        TestApp.Start();
        GameObject prefab = Obj("VideoItem", null);
        Obj("title", prefab.transform, typeof(TextMesh));
        Obj("thumbnail", prefab.transform, typeof(MeshRenderer), typeof(VideoItemController));
        Obj("VideoList", null, typeof(VideoList)).GetComponent<VideoList>().prefab = prefab;
        // The working directory points at a temporary folder holding sdcard with two videos and a
        // text file. The finally block restores the directory and deletes the folder even when a
        // step throws.
        string dir = Directory.CreateTempSubdirectory().FullName, cwd = Environment.CurrentDirectory;
        Directory.CreateDirectory(Path.Combine(dir, "sdcard"));
        foreach (string f in new[] { "x.mp4", "y.mp4", "z.txt" }) File.WriteAllText(Path.Combine(dir, "sdcard", f), "");
        Environment.CurrentDirectory = dir;
        try { Engine.Step(); Engine.Step(); }
        finally { Environment.CurrentDirectory = cwd; Directory.Delete(dir, true); }
        List<GameObject> tiles = Engine.Roots.FindAll(g => g.name == "VideoItem(Clone)");
        // The folder holds two videos, yet three tiles appear. The checks below look at the third,
        // whose path ends in c.mp4.
        Assert.Equal(3, tiles.Count);
        Transform c = tiles[2].transform;
        Assert.Equal(new Vector3(6, 0, 5), c.position);
        Assert.Equal("山间小路", c.Find("title").GetComponent<TextMesh>().text);
        Assert.Equal(32, c.Find("thumbnail").GetComponent<MeshRenderer>().material.mainTexture.width);
        VideoItemController item = c.Find("thumbnail").GetComponent<VideoItemController>();
        Assert.EndsWith("c.mp4", item.videoPath);
        var listed = (System.Collections.IList)Field(item, "videoItems");
        // Only x.mp4 and y.mp4 are listed, so z.txt is skipped. The names are sorted first because
        // the order in which a folder lists its files is not fixed.
        var names = new List<string> { (string)Field(listed[0], "name"), (string)Field(listed[1], "name") };
        names.Sort();
        Assert.Equal(new[] { "x.mp4", "y.mp4" }, names);
        // Gazing scales the item to 1.1, and gazing away returns it to 1.
        item.SetGazedAt(true);
        Assert.Equal(1.1f, item.transform.localScale.x, 4);
        item.SetGazedAt(false);
        Assert.Equal(1f, item.transform.localScale.x, 4);
        TestApp.NoErrors();
    }

    [Fact]
    public void J20_SurfaceLocaterPlacesItemsWhereTheRayMeetsTheSurface()
    {
        Engine.Reset();
        Obj("Cam", null, typeof(Camera)).tag = "MainCamera";
        GameObject surface = Obj("Surface", null, typeof(MeshFilter));
        surface.layer = LayerMask.NameToLayer("Surface");
        surface.transform.position = new Vector3(0, 0, 10);
        // The mesh is 0.2 deep and centred at z 10, so its near face is at z 9.9, where the hit
        // item lands.
        surface.GetComponent<MeshFilter>().mesh.bounds = new Bounds(Vector3.zero, new Vector3(8, 4, 0.2f));
        SurfaceLocater locater = surface.AddComponent<SurfaceLocater>();
        GameObject hit = Obj("Hit", null), miss = Obj("Miss", null);
        miss.transform.position = new Vector3(9, 9, 9);
        var bounds = new List<Bounds> { new Bounds(new Vector3(0.5f, 0.25f, 0), Vector3.zero), new Bounds(new Vector3(2, 0, 0), Vector3.zero) };
        locater.LocateItems(bounds.GetEnumerator(), new List<GameObject> { hit, miss }.GetEnumerator());
        Vector3 p = hit.transform.position;
        Assert.True(Math.Abs(p.x - 1.855f) < 0.01f && p.y == 1f && Math.Abs(p.z - 9.9f) < 1e-4f, p.ToString());
        Assert.Equal(Quaternion.identity, hit.transform.rotation);
        // The item for the second bound is not moved and stays at (9, 9, 9).
        Assert.Equal(new Vector3(9, 9, 9), miss.transform.position);
        Assert.Same(locater, SurfaceLocater.Instance);
    }

    [Fact]
    public void J20_FakeDataStatisticsTimerAndPreview()
    {
        TestApp.Start();
        LocalVideoFakeData fake = Obj("Fake", null, typeof(LocalVideoFakeData)).GetComponent<LocalVideoFakeData>();
        fake.StartLoadLocalVideo();
        var videos = ApplicationModel.GetLocalVideoList();
        // The fake loader gives five videos, the last named Video4 with a duration of 4,000,000
        // ms.
        Assert.Equal(5, videos.Count);
        Assert.Equal(("Video4", 4000000L), (videos[4].Name, (long)videos[4].DurationInMillisecond));

        // The first sync sends whatever was already pending, so the sum read afterwards is the
        // baseline.
        Statistics.SynchronizeMediaPlayingTime();
        long sum = TestApp.Host.Calculated(Constants.CATEGORY_OVERVIEW, Constants.KEY_VR_PLAYER_ALL);
        Statistics.RecordMediaPlayingTime(1.5f);
        Statistics.RecordMediaPlayingTime(0.25f);
        // 1.5 s + 0.25 s are sent as 1750 ms. The second sync adds nothing, so each recorded time
        // is counted once.
        Statistics.SynchronizeMediaPlayingTime();
        Statistics.SynchronizeMediaPlayingTime();
        Assert.Equal(sum + 1750, TestApp.Host.Calculated(Constants.CATEGORY_OVERVIEW, Constants.KEY_VR_PLAYER_ALL));

        Client.ByAndroid.Bridge.UnityAndroidBridge.GetVideoDownloadList();
        Engine.Step();
        Obj("LauncherTimer", null, typeof(LauncherTimer));
        // Half the first download is marked done on the host. At 1.9 s the model still reports
        // 0.25, and by 2.1 s it reports 0.5.
        TestApp.Host.Downloads[0].DownloadedSize = TestApp.Host.Downloads[0].TotalSize / 2;
        float progress;
        Engine.Run(1.9f);
        DownloadListModel.Instance.IsInDownloadList(1003, out progress);
        Assert.Equal(0.25f, progress, 3);
        Engine.Run(0.2f);
        DownloadListModel.Instance.IsInDownloadList(1003, out progress);
        Assert.Equal(0.5f, progress, 3);

        string a = Path.Combine(TestApp.Root, "stubs", "sample", "videos", "a.mp4");
        Assert.Equal(File.ReadAllBytes(Path.Combine(TestApp.Root, "stubs", "sample", "thumbs", "a.png")), ApplicationModel.LoadPreviewTexture(0, a));
        // A null path gives null rather than an exception.
        Assert.Null(ApplicationModel.LoadPreviewTexture(0, null));
        TestApp.NoErrors();
    }

    /// <summary>
    /// With xPixel 10, yPixel 20, a 100 × 40 size and a centred pivot, the base offset is (5, 10).
    /// Flag 4 moves x to 5 - 50 = -45 and flag 8 to 5 + 50 = 55. Flag 2 moves y to 10 + 20 = 30 and
    /// flag 1 to -10, while 12 acts as 4 and 3 as 1. With zForward false, x stays 0 and z takes the
    /// x offset with its sign flipped.
    /// </summary>
    [Theory]
    [InlineData(0, true, 5, 10, 0)]
    [InlineData(1, true, 5, -10, 0)]
    [InlineData(2, true, 5, 30, 0)]
    [InlineData(3, true, 5, -10, 0)]
    [InlineData(4, true, -45, 10, 0)]
    [InlineData(8, true, 55, 10, 0)]
    [InlineData(12, true, -45, 10, 0)]
    [InlineData(0, false, 0, 10, -5)]
    [InlineData(4, false, 0, 10, 45)]
    [InlineData(9, false, 0, -10, -55)]
    public void UILocaterOffsetsByFlags(int type, bool zForward, float x, float y, float z)
    {
        UILocater locater = Obj("L", null, typeof(UILocater)).GetComponent<UILocater>();
        locater.locaterType = type;
        locater.xPixel = 10;
        locater.yPixel = 20;
        Vector3 at = UILocater.CalculateLocation(locater, new Vector3(1, 2, 3), new Vector2(100, 40), new Vector2(0.5f, 0.5f), zForward);
        Assert.Equal(new Vector3(1 + x, 2 + y, 3 + z), at);
        // A null locater gives the zero vector. This call uses the overload without zForward.
        Assert.Equal(Vector3.zero, UILocater.CalculateLocation(null, Vector3.one, Vector2.one, Vector2.one));
    }

    [Fact]
    public void FormatterEdgeCases()
    {
        // Times under an hour show minutes and seconds. 3,725,000 ms is 1 h 2 min 5 s. 90,000,000
        // ms is 25 h, which shows as 01:00:00.
        Assert.Equal(new[] { "00:00", "01:01", "01:02:05", "01:00:00" },
            Array.ConvertAll(new long[] { 0, 61000, 3725000, 90000000 }, Formatter.HourMinuteSecond));
        // 1536 = 1.5 × 1024 gives 1.50KB, and 2^30 gives 1.00GB. 2^50 gives Unknown Size.
        Assert.Equal(new[] { "0.00B", "1023.00B", "1.50KB", "1.00GB", "Unknown Size" },
            Array.ConvertAll(new long[] { 0, 1023, 1536, 1L << 30, 1L << 50 }, Formatter.GetFileSizeString));
        // Negative input gives "0", and 123 keeps its last two digits, "23".
        Assert.Equal(new[] { "0", "05", "23" }, Array.ConvertAll(new[] { -1, 5, 123 }, Formatter.TwoDigit));
        Assert.Equal(new[] { 3, 0, 51 }, Array.ConvertAll(new[] { "clip3", "", "abc" }, Formatter.NumPostfix));
        // 0.999 shows as 99%, truncated. Values below 0 and above 1 are clamped to 0% and 100%.
        Assert.Equal(new[] { "0%", "99%", "100%" }, Array.ConvertAll(new[] { -1f, 0.999f, 1.5f }, Formatter.ConvertPrecentString));
        // Only a non-empty string of digits passes. Both the empty string and null fail.
        Assert.Equal(new[] { true, false, false, false }, Array.ConvertAll(new[] { "0123", "12a", "", null }, Formatter.StringOnlyNum));
    }

    [Fact]
    public void CounterEdgeCases()
    {
        // A limit of 2: one step is half done.
        Counter c = new Counter(2);
        Assert.False(c.Increase(1));
        Assert.Equal(0.5f, c.GetPercentage());
        // A negative step does not report done and does not lower the count, since a single +1
        // then reaches 2.
        Assert.False(c.Increase(-5));
        Assert.True(c.Increase(1));
        // Steps past the limit still report done, and the percentage stays capped at 1.
        Assert.True(c.Increase(1) && c.GetPercentage() == 1f);
        c.Reset();
        c.Refine(4);
        // After Reset and Refine(4), a step of 3 is not done. Exceed forces both done and a
        // percentage of 1.
        Assert.False(c.Increase(3));
        c.Exceed();
        Assert.True(c.IsExceed() && c.GetPercentage() == 1f);
        Counter zero = new Counter(-1);
        // A negative limit acts as zero: a step of 0 already reports done.
        Assert.True(zero.Increase(0) && zero.Increase(1) && zero.GetPercentage() == 1f);
    }
}
