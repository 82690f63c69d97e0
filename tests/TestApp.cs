// Test helper: starts the app from scene 0 on data a test makes, as the example does, with the
// scripts' static state cleared between tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json.Nodes;
using Client.ByAndroid.Message;
using Client.Controller;
using Client.UI.Data;
using Client.UI.Message;
using Client.UI.Model;
using Client.UI.View;
using JavaSide;
using UnityEngine;
using UnityStub;
using Xunit;

public static class TestApp
{
    /// <summary>
    /// Reaches static and instance members of any visibility, so private fields of the app's
    /// classes can be reset.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    /// <summary>
    /// Found once per test process and shared by every test.
    /// </summary>
    public static readonly string Root = _FindRoot();

    static string _FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        // Climbs one parent folder at a time from the test binaries until it reaches the folder
        // holding stubs/sample-data.json.
        while (!File.Exists(Path.Combine(dir, "stubs", "sample-data.json")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir;
    }

    /// <summary>The sample data file, for a test to change before Start.</summary>
    public static JsonNode Data()
    {
        // A fresh parse on each call, so one test's edits never reach another test.
        return JsonNode.Parse(File.ReadAllText(Path.Combine(Root, "stubs", "sample-data.json")));
    }

    public static JavaHost Host { get { return JavaHost.Current; } }

    /// <summary>
    /// The process id in the name keeps parallel test processes out of each other's folders.
    /// </summary>
    static readonly string _tempRoot = Path.Combine(Path.GetTempPath(), "app-tests-" + Environment.ProcessId);

    /// <summary>A new empty folder for a test's files, removed when the test run ends.</summary>
    public static string TempDir()
    {
        // The delete-on-exit handler is added only when the root does not exist yet. It removes
        // the root and every test folder under it.
        if (!Directory.Exists(_tempRoot))
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(_tempRoot, true);
        }
        // CreateDirectory also creates the root when needed. The GUID gives each caller its own
        // folder.
        return Directory.CreateDirectory(Path.Combine(_tempRoot, Guid.NewGuid().ToString("N"))).FullName;
    }

    /// <summary>Loads scene 0 on the data (the sample when null) and runs a few frames.</summary>
    public static void Start(JsonNode data = null)
    {
        // The order matters: engine and static state are cleared before the host reads the data,
        // and scene 0 loads only after the host and scenes exist.
        Engine.Reset();
        _ResetAppState();
        JavaHost.FromJson((data ?? Data()).ToJsonString(), Path.Combine(Root, "stubs"));
        Scenes.Register();
        Engine.LoadScene(0);
        // Each test gets a new launcher menu model, set through its private instance field.
        _Set(typeof(Unique.Singleton<LauncherMenuModel>), "instance", null, new LauncherMenuModel());
        // A few frames let scene 0's start-up run.
        Engine.Run(0.2f);
    }

    /// <summary>Starts with the launcher flag and taps the warning screen: the launcher scene.</summary>
    public static void Launcher(JsonNode data = null)
    {
        data = data ?? Data();
        // This edits the caller's node as well when one is passed.
        data["intent"]["launcher"] = true;
        Start(data);
        Do("click WarningUI");
        Engine.Run(0.5f);
        Assert.Equal("launcher1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public static string Do(string line)
    {
        return Commands.Run(line);
    }

    public static GameObject Find(string path)
    {
        return Commands.Resolve(path);
    }

    public static T Get<T>(string path) where T : Component
    {
        return Find(path).GetComponent<T>();
    }

    public static void NoErrors()
    {
        // Only the first engine error is shown in the failure message.
        Assert.True(Engine.Errors.Count == 0, Engine.Errors.Count == 0 ? "" : Engine.Errors[0].ToString());
    }

    static void _Set(Type type, string name, object target, object value)
    {
        // A field with the name is tried first; a property is used only when there is none.
        FieldInfo field = type.GetField(name, Any);
        if (field != null) field.SetValue(target, value);
        else type.GetProperty(name, Any).SetValue(target, value);
    }

    /// <summary>
    /// Puts back the static state that start-up and earlier tests may have changed, so each test
    /// starts alike.
    /// </summary>
    static void _ResetAppState()
    {
        ApplicationModel.StereoMode = MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_NON;
        ApplicationModel.is360CinemaMode = ApplicationModel.is180CinemaMode = false;
        ApplicationModel.lastMenuIndex = 0;
        ApplicationModel.isLauncher = ApplicationModel.isLoadingLocalVideoData = false;
        ApplicationModel.VideoData = null;
        ApplicationModel.videoPath = null;
        ApplicationModel.videoDefinition = 1;
        ApplicationModel.savedVideoType = 0;
        // The video type is written through its private field _videoType.
        _Set(typeof(ApplicationModel), "_videoType", null, 0);
        ApplicationModel.SetLocalVideoList(new List<Video>());
        while (MessageQueue.HasNewContentMessage()) MessageQueue.Dequeue();
        ShortMessageQueue.Clear();
        while (UIToastQueue.HasNewMessage()) UIToastQueue.Dequeue();
        while (UIMessageQueue.HasNewMessage()) UIMessageQueue.Dequeue();
        DownloadListModel.Instance = new DownloadListModel();
        MessageHandlerKeyManger.Instance = new MessageHandlerKeyManger();
        // The true argument lets Activator use a non-public constructor.
        SpriteManager.Instance = (SpriteManager)Activator.CreateInstance(typeof(SpriteManager), true);
        // Replaces the private _instance the VideoListModelManager.Instance getter reads, so the
        // list cache from earlier tests is gone.
        _Set(typeof(VideoListModelManager), "_instance", null, new VideoListModelManager());
        _Set(typeof(LauncherStateUI), "NeedShowMsgImage", null, false);
    }
}
