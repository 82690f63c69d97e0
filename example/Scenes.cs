// The engine's scene files, as code: each builder makes the objects, components and inspector values
// the scripts look up or are given, and wires what an inspector would (methods no script calls).
using Client.ByAndroid.Message;
using Client.Controller;
using Client.UI;
using Client.UI.Common;
using Client.UI.Disc;
using Client.UI.Effect;
using Client.UI.Extension;
using Client.UI.View;
using Client.UI.View.Download;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStub;

/// <summary>
/// Builds every scene in code; Commands.Start calls Register and then loads index 0.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene(0, "start", BuildStart);
        // Scenes 1 and 2 share one builder and differ only in the is360 flag.
        Engine.RegisterScene(1, "home1", () => BuildCinema(false));
        Engine.RegisterScene(2, "MoviePlayer360Stereo", () => BuildCinema(true));
        Engine.RegisterScene(3, "launcher1", BuildLauncher);
    }

    // ---- helpers ----
    static GameObject Obj(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the new object's local position, rotation and scale as they are
        // rather than its world ones.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// A RectTransform object sized w by h, 100 by 100 unless given.
    /// </summary>
    static GameObject UI(string name, Transform parent = null, float w = 100, float h = 100)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        return go;
    }

    /// <summary>
    /// Each call makes a fresh 100 by 100 UI object that holds just this one component.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component { return UI(name, parent).AddComponent<T>(); }

    static Sprite Spr(string path) { return Resources.Load<Sprite>(path); }

    static Image Img(string name, Transform parent, string sprite = null)
    {
        Image image = Add<Image>(name, parent);
        if (sprite != null) image.sprite = Spr(sprite);
        return image;
    }

    static Text Txt(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    static Button Btn(string name, Transform parent, string sprite = null)
    {
        // The button sits on an Image object, so it always has a graphic, with a sprite only if
        // one is named.
        return Img(name, parent, sprite).gameObject.AddComponent<Button>();
    }

    static Button Btn(string name, Transform parent, UnityAction onClick)
    {
        Button b = Btn(name, parent);
        // This overload adds no sprite; its click runs the given action.
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>An EventTrigger's inspector entries: pointer enter/exit calls.</summary>
    static void OnHover(GameObject go, UnityAction enter, UnityAction exit)
    {
        // Either action may be null; InspectorTrigger checks before calling.
        InspectorTrigger t = go.AddComponent<InspectorTrigger>();
        t.Enter = enter;
        t.Exit = exit;
    }

    static void Rig()
    {
        // Commands' "head" looks up "CardboardMain/Head" by this exact path, so these names must
        // stay as they are.
        GameObject main = Obj("CardboardMain");
        main.AddComponent<Cardboard>();
        GameObject head = Obj("Head", main.transform);
        head.AddComponent<CardboardHead>();
        GameObject cam = Obj("Main Camera", head.transform);
        cam.AddComponent<Camera>();
        cam.tag = "MainCamera";
        Obj("Main Camera Left", cam.transform).AddComponent<Camera>();
        Obj("Main Camera Right", cam.transform).AddComponent<Camera>();
        Obj("CardboardReticle", cam.transform).AddComponent<MeshRenderer>();
    }

    static GameObject EventSys()
    {
        GameObject es = Obj("EventSystem");
        es.AddComponent<EventSystem>();
        // Commands.Gaze finds this module by type to set its PointerOverGameObject flag.
        es.AddComponent<CardBoardSDK.GazeInputModule>();
        return es;
    }

    // ---- 0: start ----
    static void BuildStart()
    {
        Rig();
        EventSys();
        StartSceneScript start = Obj("StartSceneObject").AddComponent<StartSceneScript>();
        start.defaultTexture = new Texture2D(16, 16);
        start.defaultTexture.name = "default";

        GameObject warning = UI("WarningUI", null, 1200, 800);
        WarningUI warningUI = warning.AddComponent<WarningUI>();
        warning.AddComponent<Image>();
        // The whole warning panel is the button, so a click anywhere on it calls OnClickWarningUI.
        warning.AddComponent<Button>().onClick.AddListener(warningUI.OnClickWarningUI);
        Txt("Text", warning.transform, "为了您的安全，请在空旷的环境中使用。\n点击任意处继续");

        Obj("AsyncSceneLoader").AddComponent<AsyncSceneLoader>();

        GameObject loading = UI("SceneLoadingUI");
        loading.AddComponent<SceneLoadingUI>();
        Add<Canvas>("LeftLoadingCanvas", loading.transform);
        Add<Canvas>("RightLoadingCanvas", loading.transform);

        // Its child names (Title, Content, CancelBtn, OKBtn, ConfirmBtn) are the ones scripts look
        // up, so they must match exactly.
        GameObject box = UI("MessageBoxUI", null, 800, 500);
        box.AddComponent<MessageBoxUI>();
        Txt("Title", box.transform);
        Txt("Content", box.transform);
        Btn("CancelBtn", box.transform);
        Btn("OKBtn", box.transform);
        Btn("ConfirmBtn", box.transform);

        GameObject toast = UI("ToastUI");
        toast.AddComponent<ToastUI>();
        // Each eye gets its own canvas with the same Panel/Background/Content layout; the
        // background is black at 0.6 alpha.
        foreach (string side in new[] { "Left", "Right" })
        {
            GameObject canvas = UI(side + "ToastCanvas", toast.transform);
            canvas.AddComponent<Canvas>();
            Transform panel = UI("Panel", canvas.transform).transform;
            Img("Background", panel).color = new Color(0, 0, 0, 0.6f);
            Txt("Content", panel);
        }

        Obj("MessageQueueCoroutine").AddComponent<MessageQueueCoroutine>();
        Obj("ImageDownloaderCoroutine").AddComponent<ImageDownloaderCoroutine>();

        GameObject audio = Obj("AudioManager");
        audio.AddComponent<AudioSource>();
        // The AudioSource is added before the AudioManager, and both clips are assigned right
        // after.
        AudioManager am = audio.AddComponent<AudioManager>();
        am.HoverAudio = Resources.Load<AudioClip>("Audio/Hover");
        am.ClickAudio = Resources.Load<AudioClip>("Audio/Click");
    }

    // ---- 1 and 2: the cinema scenes ----
    static void BuildCinema(bool is360)
    {
        Rig();
        GameObject es = EventSys();
        // The player sits on the EventSystem object, so the stall and fail commands find a player
        // only in scenes 1 and 2.
        es.AddComponent<MediaPlayerCtrl>();
        if (!is360)
        {
            // Taps on empty space of the room (no UI under the gaze) offer the recenter button.
            es.AddComponent<HomeInputManager>();
        }
        // The 360 scene gets two sphere screens; the flat scene gets left, right and sphere.
        foreach (string screen in is360 ? new[] { "SphereLeft", "SphereRight" } : new[] { "left", "right", "sphere" })
        {
            Obj(screen).AddComponent<MeshRenderer>();
        }
        Obj("VideoController").AddComponent<VideoController>();
        UI("MovieUIBackGround", null, 1920, 1080).AddComponent<MovieUIBackGroundEventTrigger>();

        // The list is built first because the MovieListBtn click below is bound to its
        // MovieListUI.
        MovieListUI movieList = BuildMovieList();
        BuildMovieUI(is360, movieList);

        GameObject state = UI("SceneStateUI");
        state.AddComponent<SceneStateUI>();
        Img("Buffering", state.transform, "UI/Buffering");

        GameObject brief = UI("BriefControllerUI");
        brief.AddComponent<BriefControllerUI>();
        Btn("RecenterBtn", brief.transform);
        Btn("UnlockBtn", brief.transform);
    }

    static MovieListUI BuildMovieList()
    {
        GameObject list = UI("MovieListUI", null, 1200, 600);
        // Six identical items, each with Quad, Name, Duration and LoadingImage children;
        // MovieListUI is added only after all of them exist.
        for (int i = 0; i < 6; i++)
        {
            GameObject item = UI("Item" + i, list.transform, 300, 200);
            item.AddComponent<LocalMovieItemUI>();
            item.AddComponent<LocalMovieItemClick>();
            Obj("Quad", item.transform).AddComponent<MeshRenderer>();
            Txt("Name", item.transform);
            Txt("Duration", item.transform);
            Img("LoadingImage", item.transform, "UI/Loading");
        }
        return list.AddComponent<MovieListUI>();
    }

    static void BuildMovieUI(bool is360, MovieListUI movieList)
    {
        // Both panels are created and the MovieUI component is added before any of its fields are
        // assigned from the children below.
        GameObject root = UI("MovieUI", null, 1600, 900);
        Transform main = UI("MainPanel", root.transform, 1600, 900).transform;
        Transform setting = UI("SettingPanel", root.transform, 1600, 900).transform;
        MovieUI ui = root.AddComponent<MovieUI>();
        ui.MainPanel = main;
        ui.SettingPanel = setting;

        Txt("MovieTitle", main);
        Txt("TotalTime", main);
        Txt("CurrentTime", main);
        GameObject slider = UI("MovieProgressSlider", main, 1000, 20);
        slider.AddComponent<Slider>();
        slider.AddComponent<MovieProgressControl>();
        slider.AddComponent<MovieProgressEventTrigger>();
        // The slider's Preview holds a 160 by 90 child named Image.
        Img("Image", UI("Preview", slider.transform, 160, 90).transform);
        Btn("Lock", main);
        Btn("Recenter", main);
        Btn("ReturnToLauncher", main);
        ui.SettingButton = Btn("SettingButton", main);
        // Online video shows its definition icon in place of the setting button; the icon opens the
        // setting panel (definition and source), as the button does for local video.
        ui.ResolutionImg = Img("ResolutionImg", main);
        // Two listeners run in order on a click: hide the main panel, then show the setting panel.
        Button resolution = ui.ResolutionImg.gameObject.AddComponent<Button>();
        resolution.onClick.AddListener(() => main.gameObject.SetActive(false));
        resolution.onClick.AddListener(() => setting.gameObject.SetActive(true));
        ui.AutoDef = Spr("UI/AutoDef");
        ui.StandardDef = Spr("UI/StandardDef");
        ui.HighDef = Spr("UI/HighDef");

        // Volume: the icon opens the controls on hover; leaving them or the switch closes them.
        GameObject volume = Img("Volume", main, "UI/Volume").gameObject;
        GameObject controls = UI("VolumeControl", main);
        VolumeHoverIn hoverIn = volume.AddComponent<VolumeHoverIn>();
        hoverIn.HoverInObj = controls;
        VolumeHoverOut hoverOut = controls.AddComponent<VolumeHoverOut>();
        hoverOut.HoverOutObj = volume;
        // Enter is wired only on the icon and exit only on the controls: hovering the icon opens
        // them, and leaving them closes them.
        OnHover(volume, hoverIn.OnHoverIn, null);
        OnHover(controls, null, hoverOut.OnHoverOut);
        ui.VolumeHoverGo = volume;
        ui.VolumeUpButton = Btn("VolumeUp", controls.transform);
        ui.VolumnDownButton = Btn("VolumeDown", controls.transform);
        GameObject volumeSlider = UI("VolumnSlider", controls.transform, 20, 240);
        volumeSlider.AddComponent<Slider>();
        ui.VolumnSlider = volumeSlider.AddComponent<VolumnSlider>();
        Button switchButton = Btn("VolumeSwitch", controls.transform);
        VolumeSwitch volumeSwitch = switchButton.gameObject.AddComponent<VolumeSwitch>();
        volumeSwitch.ParentObj = controls;
        volumeSwitch.VolumeSwitchObj = volume;
        // The switch is a second way to close the controls; it knows both the controls and the
        // icon.
        switchButton.onClick.AddListener(volumeSwitch.OnClickVolumeSwitch);
        // Hidden until the icon is hovered.
        controls.SetActive(false);

        ui.BrightnessUpBtn = Btn("BrightnessUp", main);
        ui.BrightnessDownBtn = Btn("BrightnessDown", main);
        GameObject brightness = UI("BrightnessSlider", main, 20, 240);
        brightness.AddComponent<Slider>();
        ui.BrightnessSlider = brightness.AddComponent<BrightnessSlider>();

        GameObject media = UI("MediaStateBtn", main);
        media.AddComponent<MediaStateBtn>();
        Btn("PlayBtn", media.transform);
        Btn("PauseBtn", media.transform);
        // Light buttons exist only in the flat cinema.
        if (!is360)
        {
            GameObject light = UI("LightStateBtn", main);
            light.AddComponent<LightStateBtn>();
            Btn("LightOnBtn", light.transform);
            Btn("LightOffBtn", light.transform);
        }
        Btn("MovieListBtn", main, () => movieList.Show(true));

        // Setting panel: the play modes, the definitions and the sources of the stream.
        RectTransform background = (RectTransform)UI("Background", setting, 1600, 600).transform;
        background.gameObject.AddComponent<Image>();
        // Nine play-mode buttons: plain, left-right and top-down layouts for each of the 2D/3D,
        // full-view and 180 groups.
        Transform modes = Add<VideoPlayModePanel>("VideoPlayModePanel", setting).transform;
        ui.Normal2DBtn = Btn("Normal2DBtn", modes);
        ui.LeftRight3DBtn = Btn("LeftRight3DBtn", modes);
        ui.TopDown3DBtn = Btn("TopDown3DBtn", modes);
        ui.NormalFullViewBtn = Btn("NormalFullViewBtn", modes);
        ui.LeftRightFullViewBtn = Btn("LeftRightFullViewBtn", modes);
        ui.TopDownFullViewBtn = Btn("TopDownFullViewBtn", modes);
        ui.Normal180ViewBtn = Btn("Normal180ViewBtn", modes);
        ui.LeftRight180ViewBtn = Btn("LeftRight180ViewBtn", modes);
        ui.TopDown180ViewBtn = Btn("TopDown180ViewBtn", modes);
        Transform bps = Add<VideoBpsPanel>("VideoBpsPanel", setting).transform;
        // Three definition buttons, Definition0 to Definition2; the source buttons below are Btn1
        // to Btn3, each with a Text child.
        for (int i = 0; i < 3; i++) Btn("Definition" + i, bps);
        Transform sources = Add<VideoSourceUrlSelectPanel>("VideoSourceUrlSelectPanel", setting).transform;
        for (int i = 1; i <= 3; i++) Txt("Text", Btn("Btn" + i, sources).transform);
        ui.SettingBackBtn = Btn("SettingBackBtn", setting);
        // Hidden at start; the definition icon's click opens it in place of the main panel.
        setting.gameObject.SetActive(false);
    }

    // ---- 3: launcher ----
    static void BuildLauncher()
    {
        Rig();
        EventSys();
        Obj("MathSurfaceLocater").AddComponent<MathSurfaceLocater>();

        Transform root = UI("LauncherUI").transform;
        root.gameObject.AddComponent<LauncherUI>();
        Transform launcher = UI("launcherUI", root).transform;

        GameObject menu = UI("LauncherMenuUI", launcher);
        // Eleven menu buttons, each with a Text child; LauncherMenuUI is added only after they
        // exist, then given its colours and sprites.
        for (int i = 0; i < 11; i++)
        {
            Button b = Btn("Button" + i, menu.transform);
            b.gameObject.AddComponent<HulkMenuItem>();
            Txt("Text", b.transform);
        }
        LauncherMenuUI menuUI = menu.AddComponent<LauncherMenuUI>();
        menuUI.SelectedColor = new Color(0.286f, 0.616f, 1f);
        menuUI.NormalColor = new Color(1f, 1f, 1f, 0.2f);
        menuUI.NormalTextColor = new Color(0.8f, 0.8f, 0.8f);
        menuUI.SelectedTextColor = Color.white;
        menuUI.ColmnUp = Spr("menu/ColmnUp");
        menuUI.ColmnDown = Spr("menu/ColmnDown");
        menuUI.ColmnNone = Spr("menu/ColmnNone");

        GameObject content = UI("LauncherContentUI", launcher);
        // Two pages, each filled with LauncherPageUI.PAGE_ITEM_NUM tiles before its LauncherPageUI
        // is added; LauncherContentUI is added after both pages.
        for (int p = 0; p < 2; p++)
        {
            GameObject page = UI("Page" + p, content.transform);
            for (int i = 0; i < LauncherPageUI.PAGE_ITEM_NUM; i++) BuildTile("Image" + i, page.transform);
            page.AddComponent<LauncherPageUI>();
        }
        content.AddComponent<LauncherContentUI>();

        GameObject pager = UI("LauncherControllButtonUI", launcher);
        Btn("PrevPageButton", pager.transform, "launcher/PrevPage");
        Btn("NextPageButton", pager.transform, "launcher/NextPage");
        pager.AddComponent<LauncherControllButtonUI>();

        GameObject refresh = UI("LocalVideoDataStateBtn", launcher);
        Btn("RefreshBtn", refresh.transform, "launcher/Refresh");
        refresh.AddComponent<LocalVideoDataStateBtn>();

        // The download button carries the new-download image as its child.
        GameObject state = UI("LauncherStateUI", root);
        Button download = Btn("DownloadButton", state.transform, "launcher/Download");
        Img("NewDownloadMsgImage", download.transform, "launcher/NewDownloadMsg");
        state.AddComponent<LauncherStateUI>();

        // The download panel and status bar hang from the launcher root, beside launcherUI and the
        // state UI.
        BuildDownloadUI(root);
        BuildStatusBar(root);
    }

    static void BuildTile(string name, Transform page)
    {
        Image image = Img(name, page);
        ((RectTransform)image.transform).sizeDelta = new Vector2(250, 150);
        Transform t = image.transform;
        LauncherImageItemUI item = t.gameObject.AddComponent<LauncherImageItemUI>();
        item.NormalColor = Color.white;
        item.LoadingColor = new Color(0.2f, 0.2f, 0.2f);
        // Every tile field is filled from a child made here, so the tile never needs to look its
        // parts up by name.
        item.ImgCenter = Img("ImgCenter", t, "launcher/Loading").gameObject;
        item.ContentLayout = UI("ContentLayout", t);
        item.MainText = Txt("MainText", item.ContentLayout.transform);
        item.DurationText = Txt("DurationText", item.ContentLayout.transform);
        GameObject stateBtn = UI("PlayerDownloadStateBtn", t);
        // The state button holds the download state text, a download button and a play image, and
        // is handed to the tile as PlayDownloadStateBtn.
        PlayerDownloadStateBtn state = stateBtn.AddComponent<PlayerDownloadStateBtn>();
        state.DownloadStateTxt = Txt("DownloadStateTxt", stateBtn.transform);
        state.DownloadBtn = Btn("DownloadBtn", stateBtn.transform, "launcher/DownloadVideo");
        state.PlayBtn = Img("PlayBtn", stateBtn.transform, "launcher/Play");
        item.PlayDownloadStateBtn = state;
        // HoverEffect tells the tile (OnHoverIn/OnHoverOut), which shows its play/download buttons.
        item.HoverObj = stateBtn;
        Img("BorderImage", t, "launcher/Border");
        t.gameObject.AddComponent<HoverEffect>();
        t.gameObject.AddComponent<LauncherImageItemClickEffect>();
    }

    static void BuildDownloadUI(Transform root)
    {
        GameObject ui = UI("LauncherDownloadUI", root);
        Transform panel = UI("Panel", ui.transform).transform;
        Transform menu = UI("MenuPanel", panel).transform;
        // Each pair is an object name and its label text.
        foreach (string[] m in new[] { new[] { "DownloadingMenuItem", "正在下载" }, new[] { "DownloadedMenuItem", "已下载" } })
        {
            Button b = Btn(m[0], menu);
            b.gameObject.AddComponent<CurvedUIVertexEffect>();
            Txt("Text", b.transform, m[1]);
        }
        Transform column = UI("Column", UI("ThreeColumns", panel).transform).transform;
        Transform buttons = UI("ButtonController", column).transform;
        Btn("PrevBtn", buttons, "download/Prev").gameObject.AddComponent<CurvedUIVertexEffect>();
        Btn("NextBtn", buttons, "download/Next").gameObject.AddComponent<CurvedUIVertexEffect>();
        Btn("BackBtn", buttons, "download/Back");
        Txt("Text", UI("TitleColumn", column).transform);
        Transform container = UI("DownloadItemContainer", column).transform;
        // Three download rows, each with its own LauncherDownloadItemUI and event trigger.
        for (int i = 0; i < 3; i++)
        {
            GameObject row = UI("DownloadItem" + i, container, 1200, 160);
            Transform r = row.transform;
            Img("Thumbnail", r, "download/Thumbnail");
            Txt("Title", r);
            Txt("Size", r);
            GameObject progress = UI("Progress", r, 400, 10);
            Txt("Text", progress.transform);
            Img("Image", progress.transform, "download/ProgressBar").gameObject.AddComponent<CurvedUIVertexEffect>();
            ((RectTransform)progress.transform.Find("Image")).sizeDelta = new Vector2(400, 10);
            progress.AddComponent<LauncherDownloadProgressUI>();
            Txt("Speed", r);
            Transform stateBtn = UI("DownloadStateBtn", r).transform;
            Button resume = Btn("ResumeDownloadBtn", stateBtn, "download/Resume");
            Button pause = Btn("PauseDownloadBtn", stateBtn, "download/Pause");
            Txt("LeftTime", r);
            LauncherDownloadItemUI item = row.AddComponent<LauncherDownloadItemUI>();
            // Resume and pause both call the same OnClick, so the row's handler, not the button,
            // decides the action.
            resume.onClick.AddListener(item.OnClick);
            pause.onClick.AddListener(item.OnClick);
            row.AddComponent<DownloadItemEventTrigger>();
        }
        // Added only after its menu, columns and rows exist.
        ui.AddComponent<LauncherDownloadUI>();
    }

    static void BuildStatusBar(Transform root)
    {
        GameObject bar = UI("StatusBar", root);
        bar.AddComponent<StatusBarUI>();

        // Battery and Wi-Fi icons swap for their popup text while the gaze is on them.
        GameObject battery = UI("Battery", bar.transform);
        GameObject level = UI("BatteryLevelNew", battery.transform);
        Image inner = Img("ImgInner", Img("ImgBattery", level.transform, "StatusBar/bar_battery").transform, "StatusBar/bar_battery_inner");
        // Horizontal fill lets the inner bar show the level through fillAmount, which Commands
        // prints while it is below 1.
        inner.type = Image.Type.Filled;
        inner.fillMethod = Image.FillMethod.Horizontal;
        level.AddComponent<BatteryLevelNew>();
        GameObject batteryPopup = Txt("BatteryPopup", battery.transform).gameObject;
        batteryPopup.AddComponent<BatteryPopup>();
        // Popups start hidden and are shown only while the gaze is on their holder.
        batteryPopup.SetActive(false);
        IconPopup(battery, batteryPopup, level);

        GameObject wifi = UI("Wifi", bar.transform);
        GameObject signal = Img("WifiSignal", wifi.transform).gameObject;
        signal.AddComponent<WifiSignal>();
        GameObject wifiPopup = Txt("WifiPopup", wifi.transform).gameObject;
        wifiPopup.AddComponent<Outline>();
        wifiPopup.AddComponent<WifiPopup>();
        wifiPopup.SetActive(false);
        IconPopup(wifi, wifiPopup, signal);

        GameObject time = UI("TimeStatusNew", bar.transform);
        // Four digit images, Digit0 to Digit3.
        for (int i = 0; i < 4; i++) Img("Digit" + i, time.transform);
        time.AddComponent<TimeStatusNew>();

        Button download = Btn("DownloadStatusNew", bar.transform, "StatusBar/bar_download");
        DownloadStatusNew status = download.gameObject.AddComponent<DownloadStatusNew>();
        download.onClick.AddListener(status.OnClickDownloadButton);
    }

    static void IconPopup(GameObject holder, GameObject popup, GameObject icon)
    {
        // The handler shows the popup and hides the icon; the hover entries below call its enter
        // and exit methods.
        IconPointerEventHandler handler = holder.AddComponent<IconPointerEventHandler>();
        handler.ShowObj = popup;
        handler.HideObj = icon;
        OnHover(holder, handler.OnPointerEnter, handler.OnPointerExit);
    }
}

/// <summary>
/// Stands in for an EventTrigger's inspector entries (calls set in the scene, none in code).
/// </summary>
public class InspectorTrigger : EventTrigger
{
    /// <summary>
    /// Called on pointer enter and exit respectively; either may be left null.
    /// </summary>
    public UnityAction Enter;
    public UnityAction Exit;

    public override void OnPointerEnter(PointerEventData eventData) { if (Enter != null) Enter(); }
    public override void OnPointerExit(PointerEventData eventData) { if (Exit != null) Exit(); }
}
