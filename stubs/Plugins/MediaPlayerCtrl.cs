// Stand-in for the video player plug-in (MediaPlayerCtrl): states, position pumped by CustomUpdate, stereo mode, seek, buffering.
using System;
using UnityEngine;

/// <summary>
/// A stream buffers StartBufferSeconds before it plays; a file:// plays at once. Events go to the
/// registered player callback proxy by method name.
/// </summary>
public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED, ERROR }
    public enum STEREO_MODE { STEREO_MODE_NON, STEREO_MODE_LEFT_RIGHT, STEREO_MODE_TOP_BOTTOM }

    public static MediaPlayerCtrl Instance { get; private set; }

    public bool IsBuffering;
    public bool DefinitionHasShow;
    public bool manualSeek;

    // Host controls; a stream is also not seekable when the Java side's data says so.
    public bool Seekable = true;
    public float StartBufferSeconds = 1f;
    public string Url { get; private set; }
    public int Percent { get; private set; }

    private MEDIAPLAYER_STATE _state = MEDIAPLAYER_STATE.NOT_READY;
    private STEREO_MODE _stereoMode = STEREO_MODE.STEREO_MODE_NON;
    private float _positionMs;
    private float _bufferTotal;
    private float _bufferLeft;
    private int _reloadSeekMs = -1;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Load(string url)
    {
        Url = url;
        _positionMs = 0;
        _bufferLeft = 0;
        _reloadSeekMs = -1;
        IsBuffering = false;
        string path = _LocalPath(url);
        if (string.IsNullOrEmpty(path))
        {
            _state = MEDIAPLAYER_STATE.ERROR;
        }
        else if (url.StartsWith("file://"))
        {
            _state = MEDIAPLAYER_STATE.PLAYING;
        }
        else
        {
            _state = MEDIAPLAYER_STATE.READY;
            Stall(StartBufferSeconds);
        }
    }

    public void UnLoad()
    {
        Url = null;
        _state = MEDIAPLAYER_STATE.NOT_READY;
        _positionMs = 0;
        _bufferLeft = 0;
        IsBuffering = false;
    }

    public void Play()
    {
        if (_state == MEDIAPLAYER_STATE.END)
        {
            _positionMs = 0;
        }
        if (_state == MEDIAPLAYER_STATE.PAUSED || _state == MEDIAPLAYER_STATE.STOPPED || _state == MEDIAPLAYER_STATE.END
            || (_state == MEDIAPLAYER_STATE.READY && _bufferLeft <= 0))
        {
            _state = MEDIAPLAYER_STATE.PLAYING;
        }
    }

    public void Pause()
    {
        if (_state == MEDIAPLAYER_STATE.PLAYING || _state == MEDIAPLAYER_STATE.READY)
        {
            _state = MEDIAPLAYER_STATE.PAUSED;
        }
    }

    /// <summary>
    /// Loads the current URL again and goes on from the same position.
    /// </summary>
    public void Reload()
    {
        if (!string.IsNullOrEmpty(Url))
        {
            float position = _positionMs;
            Load(Url);
            // The player's own seek back to where it was, made in a later frame once the stream has
            // buffered (so its result follows the reload message): marked, so no user toast follows.
            manualSeek = true;
            _reloadSeekMs = (int)position;
        }
    }

    public void SeekTo(int ms, bool accurate)
    {
        if (!Seekable || (null != JavaSide.JavaHost.Current && !JavaSide.JavaHost.Current.IsSeekable(_LocalPath(Url))))
        {
            _Report("onNotSeekable");
            return;
        }
        int duration = GetDuration();
        _positionMs = Math.Max(0, duration > 0 ? Math.Min(ms, duration) : ms);
        if (_state == MEDIAPLAYER_STATE.END && _positionMs < duration)
        {
            _state = MEDIAPLAYER_STATE.PAUSED;
        }
        _Report("onSeekComplete");
    }

    public int GetSeekPosition()
    {
        return (int)_positionMs;
    }

    public int GetDuration()
    {
        string path = _LocalPath(Url);
        if (string.IsNullOrEmpty(path) || null == JavaSide.JavaHost.Current)
        {
            return 0;
        }
        return (int)JavaSide.JavaHost.Current.GetDurationMs(path);
    }

    public MEDIAPLAYER_STATE GetCurrentState()
    {
        return _state;
    }

    public void SetStereoMode(STEREO_MODE mode)
    {
        _stereoMode = mode;
    }

    public STEREO_MODE GetStereoMode()
    {
        return _stereoMode;
    }

    public void SetPercent(int percent)
    {
        Percent = percent;
        IsBuffering = percent < 100;
    }

    /// <summary>
    /// Host control: buffering for that long (buffering events each frame), then a playing event.
    /// </summary>
    public void Stall(float seconds)
    {
        if (_state == MEDIAPLAYER_STATE.NOT_READY || _state == MEDIAPLAYER_STATE.ERROR)
        {
            return;
        }
        _bufferTotal = _bufferLeft = Math.Max(seconds, 0.0001f);
        IsBuffering = true;
        _Report("onBufferingUpdate", 0);
    }

    /// <summary>
    /// Host control: the player fails and asks the scripts to reload it.
    /// </summary>
    public void Fail()
    {
        _state = MEDIAPLAYER_STATE.ERROR;
        _Report("onReload");
    }

    /// <summary>
    /// One frame of the player: buffering counts down, else a playing video advances and ends at
    /// its duration.
    /// </summary>
    public void CustomUpdate()
    {
        float dt = Time.deltaTime;
        if (_reloadSeekMs >= 0 && _bufferLeft <= 0)
        {
            int ms = _reloadSeekMs;
            _reloadSeekMs = -1;
            SeekTo(ms, true);
        }
        if (_bufferLeft > 0)
        {
            _bufferLeft -= dt;
            if (_bufferLeft > 0)
            {
                _Report("onBufferingUpdate", (int)(100 * (1 - _bufferLeft / _bufferTotal)));
                return;
            }
            _bufferLeft = 0;
            if (_state == MEDIAPLAYER_STATE.READY)
            {
                _state = MEDIAPLAYER_STATE.PLAYING;
            }
            _Report("onPlaying");
            return;
        }
        if (_state == MEDIAPLAYER_STATE.PLAYING)
        {
            _positionMs += dt * 1000;
            int duration = GetDuration();
            if (duration > 0 && _positionMs >= duration)
            {
                _positionMs = duration;
                _state = MEDIAPLAYER_STATE.END;
            }
        }
    }

    private static string _LocalPath(string url)
    {
        if (null != url && url.StartsWith("file://"))
        {
            return url.Substring("file://".Length);
        }
        return url;
    }

    private static void _Report(string method, params object[] args)
    {
        AndroidJavaProxy proxy = JavaSide.UnityCallback.PlayerControl;
        if (null != proxy)
        {
            proxy.Invoke(method, args);
        }
    }
}
