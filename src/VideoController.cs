/*
 * Drives video playback in the player scene and turns pointer input into UI actions. Start finds
 * MediaPlayerCtrl on the EventSystem object, applies the stereo mode and loads the current video.
 * A short tap toggles the movie UI. Holding for half a second while the camera is unlocked starts
 * a drag in which head yaw sets progress; releasing seeks the player and records a rewind or
 * fast-forward count. With no input, the movie UI hides after five seconds.
 */
using Client.FakeData;
using Client.SDK;
using Client.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

public class VideoController : MonoBehaviour
{
    public static VideoController Instance { get; private set; }

    private bool _isPointerDown = false;
    private float _longPressTimer = 0;
    private readonly float PRESS_TIME_SECONDS = 0.5f;
    private Client.Util.Counter _uiHiddenCounter = new Client.Util.Counter(5.0f);

    // Vertical progress adjust mode (Head direction)
    private bool _isHeadProgressMode = false;
    /// <summary>
    /// Head rotation and progress captured when a drag starts; all drag movement is measured
    /// relative to them.
    /// </summary>
    private Quaternion _startQuaternion = new Quaternion();
    private float _startProgress = 0f;
    private bool _isDragging = false;

    private MediaPlayerCtrl mMediaPlayerCtrl;
    private MovieUI _movieUI;
    private Text outputText;

    //引用
    private MovieProgressControl _movieProgressCtrl;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        mMediaPlayerCtrl = GameObject.Find("EventSystem").GetComponent<MediaPlayerCtrl>();
        _movieUI = MovieUI.Instance;
        _movieProgressCtrl = MovieUI.Instance.GetProgressControl();
        mMediaPlayerCtrl.SetStereoMode(ApplicationModel.StereoMode);
        _PlayVideo(0);
    }

    // Update is called once per frame
    void Update()
    {
        // A press held past PRESS_TIME_SECONDS (not while the camera is locked) starts the head-yaw
        // drag from the current head direction and progress.
        if (_isPointerDown && !_isDragging && !SDKAdapter.Instance.IsCameraLocked())
        {
            _longPressTimer += Time.deltaTime;
            if (_longPressTimer >= PRESS_TIME_SECONDS)
            {
                _isDragging = true;
                _startQuaternion = SDKAdapter.Instance.GetHeadQuaternion();
                // DragBegin first: it shows the movie UI, which wakes the progress control.
                _movieProgressCtrl.DragBegin();
                _startProgress = _movieProgressCtrl.Progress;
            }
        }

        if (_isDragging)
        {
            Quaternion quaternion = SDKAdapter.Instance.GetHeadQuaternion();
            float startY = _startQuaternion.eulerAngles.y;
            float endY = quaternion.eulerAngles.y;
            // The yaw difference is wrapped into the range -180 to 180. Start 350 and end 10 give
            // 340, corrected to -20, so a small turn across 0 degrees reads as small.
            float deltaY = startY - endY;

            if (deltaY > 180)
            {
                deltaY = startY - endY - 360;
            }
            else if (deltaY < -180)
            {
                deltaY = startY + 360 - endY;
            }
            // Negating makes a turn toward increasing yaw move progress forward, and doubling
            // gives two units per degree; in the example, -20 becomes 40.
            deltaY *= -2;

            _DragMovieProgress(deltaY);
        }
        else if (Input.GetMouseButton(0))
        {
            _uiHiddenCounter.Reset();
        }
        else if(_uiHiddenCounter.Increase(Time.deltaTime))
        {
            _movieUI.Show(false);
            _uiHiddenCounter.Reset();
        }

        mMediaPlayerCtrl.CustomUpdate();
    }

    private void _DragMovieProgress(float progress)
    {
        // 100 units make one unit of progress, so 40 adds 0.4. Because SeekTo multiplies Progress
        // by the duration, a 50-degree turn moves by the whole video length.
        _movieProgressCtrl.Progress = _startProgress + progress / 100.0f;
    }

    public void ResetHiddenCounter()
    {
        _uiHiddenCounter.Reset();
    }

    public void OnPointerDown()
    {
        _isPointerDown = true;
        _longPressTimer = 0;
        Debug.Log("OnPointerDown");
    }

    public void OnBeginDrag()
    {
    }

    public void OnEndDrag()
    {
    }

    public void OnPointerUp()
    {
        _isPointerDown = false;
        // While the camera is locked, a release only shows the unlock control; it neither toggles
        // the UI nor ends a drag.
        if (SDKAdapter.Instance.IsCameraLocked())
        {
            Client.UI.Disc.BriefControllerUI.Instance.Show(true, Client.UI.Disc.BriefControllerUI.ShowButtonType.Unlock);
        }
        else
        {
            if (_isDragging)
            {
                if (null != _movieProgressCtrl)
                {
                    // Compared with the progress at drag start: lower counts as a rewind, and
                    // anything else, including no change, counts as a fast-forward.
                    if (_startProgress > _movieProgressCtrl.Progress)
                    {
                        Client.ByAndroid.Bridge.UnityAndroidBridge.RecordCount(Constants.CATEGORY_PLAYER, Constants.KEY_PLAYER_REW_MOVE);
                    }
                    else
                    {
                        Client.ByAndroid.Bridge.UnityAndroidBridge.RecordCount(Constants.CATEGORY_PLAYER, Constants.KEY_PLAYER_FF_MOVE);
                    }
                    // The release ends the drag and seeks the player to the dragged position.
                    _movieProgressCtrl.DragEnd();
                    // The seek target is the duration scaled by the final progress: a duration of
                    // 600000 with progress 0.25 gives 150000.
                    mMediaPlayerCtrl.SeekTo((int)(mMediaPlayerCtrl.GetDuration() * _movieProgressCtrl.Progress), true);
                }
                _isDragging = false;
            }
            else
            {
                Client.Util.LogUtil.LogWithPrefix("VideoController OnPointerUp", "Obdator: ");
                MovieUI.Instance.Toggle();
            }
        }
    }

    /// <summary>
    /// Callback from MovieUI controls
    /// </summary>
    public void OnPlayClick()
    {
        if (this.mMediaPlayerCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
        {
            this.mMediaPlayerCtrl.Pause();
        }
        else if (this.mMediaPlayerCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED)
        {
            this.mMediaPlayerCtrl.Play();
        }
    }

    public void PlayVideo(string videoPath)
    {
        // A non-empty path equal to the current one returns without reloading; a null or empty
        // path still goes through loadVideo.
        if (!string.IsNullOrEmpty(videoPath) && videoPath.Equals(ApplicationModel.videoPath))
        {
            return;
        }

        int videoType = ApplicationModel.loadVideo(videoPath);

        _PlayVideo(videoType);
    }

    private void _PlayVideo(int videoType)
    {
        // A type of 0, or an unchanged type, just reloads the player. A changed type reloads the
        // scene in the launcher. Elsewhere, a switch between flat and 360/180 unloads the player
        // and loads a new scene, and a change within the same family updates the stereo mode and
        // reloads in place.
        if ((videoType != 0) && (videoType != ApplicationModel.m_videoType))
        {
            if (Client.Util.SceneUtil.IsLauncher)
            {
                // Launcher场景，不用unload mMediaPlayerCtrl
                ApplicationModel.m_videoType = videoType;
                ApplicationModel.UpdateCinemaMode();
                ApplicationModel.LoadSceneByCinemaMode();
            }
            else if (((videoType & (Client.UI.Data.Video.TYPE_360 | Client.UI.Data.Video.TYPE_180)) == 0) != ((ApplicationModel.m_videoType & (Client.UI.Data.Video.TYPE_360 | Client.UI.Data.Video.TYPE_180)) == 0))
            {
                this.mMediaPlayerCtrl.UnLoad();

                ApplicationModel.m_videoType = videoType;
                ApplicationModel.UpdateCinemaMode();
                ApplicationModel.LoadSceneByCinemaMode();
            }
            else
            {
                //the environment is not change only the video type
                ApplicationModel.m_videoType = videoType;
                ApplicationModel.UpdateCinemaMode();
                this.mMediaPlayerCtrl.SetStereoMode(ApplicationModel.StereoMode);
                if (ApplicationModel.isUrl(ApplicationModel.videoPath))
                {
                    this.mMediaPlayerCtrl.Load(ApplicationModel.videoPath);
                }
                else
                {
                    this.mMediaPlayerCtrl.Load("file://" + ApplicationModel.videoPath);
                }
            }
        }
        else
        {
            if (ApplicationModel.isUrl(ApplicationModel.videoPath))
            {
                this.mMediaPlayerCtrl.Load(ApplicationModel.videoPath);
            }
            else
            {
                this.mMediaPlayerCtrl.Load("file://" + ApplicationModel.videoPath);
            }
        }
    }

    public void OnShowCommand()
    {
        MovieUI.Instance.Toggle();
    }
}
