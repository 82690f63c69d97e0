/*
 * Drives the in-video control overlay. The main panel shows the title, the current and total time,
 * and the lock, recenter, volume, brightness and return buttons. The setting panel offers nine
 * play modes. Awake finds child widgets and the scene's sphere materials, wires click handlers,
 * then hides the object. Enabling the overlay shows the reticle and dims the background materials,
 * and disabling it undoes both. Mode buttons write stereo and 360/180 flags into ApplicationModel,
 * hide the overlay, and then either reload the scene or switch the running player's stereo mode in
 * place.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Client.SDK;
using Client.UI.Extension;
using Client.ByAndroid.Bridge;
using Client.Util;
using Client.UI.Disc;
using Client.UI.Data;

namespace Client.UI
{
    public class MovieUI : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake before the object hides itself, so other code can reach the hidden
        /// overlay through it to call Show or Toggle; cleared in OnDestroy.
        /// </summary>
        public static MovieUI Instance { get; private set; }

        private Transform _transform;

        //Main Panel Buttons
        private Button _lockButton;
        private Button _recenterButton;
        private Button _returnToLauncherButton;
        private Text _movieTitleText;
        private Text _movieTotalTimeText;
        private Text _movieCurrentTimeText;

        //Setting Panel Buttons
        public Button SettingBackBtn;
        public Button Normal2DBtn;
        public Button LeftRight3DBtn;
        public Button TopDown3DBtn;
        public Button NormalFullViewBtn;
        public Button LeftRightFullViewBtn;
        public Button TopDownFullViewBtn;
        public Button Normal180ViewBtn;
        public Button LeftRight180ViewBtn;
        public Button TopDown180ViewBtn;
        /// <summary>
        /// Found under MainPanel by _FindComponents and handed out by GetProgressControl.
        /// </summary>
        private MovieProgressControl _movieProgressControl;
        /// <summary>
        /// Taken from the "EventSystem" object; _ReloadCinema uses it to unload the player or to
        /// switch its stereo mode.
        /// </summary>
        private MediaPlayerCtrl _mediaPlayerCtrl;

        public Button VolumeUpButton;
        public Button VolumnDownButton;
        public VolumnSlider VolumnSlider;

        public Button BrightnessUpBtn;
        public Button BrightnessDownBtn;
        public BrightnessSlider BrightnessSlider;

        public Button SettingButton;
        public Image ResolutionImg;
        public GameObject VolumeHoverGo;

        public Sprite AutoDef;
        public Sprite StandardDef;
        public Sprite HighDef;

        /// <summary>
        /// Buttons that get an extra listener from _AddAnyButtonClickListeners; filled at the end
        /// of _AddListeners.
        /// </summary>
        private List<Button> _buttons = new List<Button>();

        private static float VIDEO_PLAYMODE_PANEL_OFFSET = 400;

        //两个播放模式UI面板的父节点
        public Transform MainPanel;
        public Transform SettingPanel;

        /// <summary>
        /// _FindComponents must run before _AddListeners because the listeners attach to the
        /// buttons it finds; hiding comes last so the overlay starts invisible.
        /// </summary>
        void Awake()
        {
            Instance = this;
            _transform = transform;
            _FindComponents();
            _AddListeners();
            gameObject.SetActive(false);//默认隐藏自己
        }

        /// <summary>
        /// Runs every time Show or Toggle activates the overlay, not only the first time.
        /// </summary>
        void OnEnable()
        {
            _OnEnable();
        }

        /// <summary>
        /// Reverses what _OnEnable turned on: hides the reticle and restores _AlphaMask to 1.0 on
        /// both sphere materials.
        /// </summary>
        void OnDisable()
        {
            SDKAdapter.Instance.ShowReticle(false);
            _MaskBackground(false);
        }

        void OnDestroy()
        {
            Instance = null;
        }

        //显示或隐藏
        public void Toggle()
        {
            Show(!gameObject.activeInHierarchy);
        }

		/// <summary>
		/// Each time the overlay ends up visible, the panels are reset so it reopens on the main
		/// panel even if it was hidden from the setting panel; _OnClickSettingBackBtn relies on
		/// this reset.
		/// </summary>
		public void Show(bool isShow){
            if (null != gameObject)
            {
                gameObject.SetActive(isShow);

                //显示的时候，恢复为初始状态：显示普通播放面板
                if (gameObject.activeInHierarchy)
                {
                    MainPanel.gameObject.SetActive(true);
                    SettingPanel.gameObject.SetActive(false);
                }
            }
		}

        /// <summary>
        /// False whenever a parent is inactive, even if this object's own active flag is on.
        /// </summary>
        public bool Visible
        {
            get
            {
                return gameObject.activeInHierarchy;
            }
        }

        public MovieProgressControl GetProgressControl()
        {
            return _movieProgressControl;
        }

        /// <summary>
        /// Uses the same formatter that receives DurationInMillisecond for the total time, so
        /// callers should pass the same unit.
        /// </summary>
        public void UpdateCurrentTime(int currentTime)
        {
            if (null != _movieCurrentTimeText)
            {
                _movieCurrentTimeText.text = Formatter.HourMinuteSecond(currentTime);
            }
        }

        /// <summary>
        /// Online videos hide the setting button and show a resolution sprite picked from
        /// ApplicationModel.videoDefinition. Local videos get the setting button instead, so play
        /// modes can only be chosen for local videos.
        /// </summary>
        void _OnEnable()
        {
            _UpdateMovieInfo();

            SDKAdapter.Instance.ShowReticle(true);
            _MaskBackground(true);

            if (ApplicationModel.IsOnlineVideo())
            {
                SettingButton.gameObject.SetActive(false);
                ResolutionImg.sprite = VideoBpsPanel.getSpriteByMode(ApplicationModel.videoDefinition);
                ResolutionImg.gameObject.SetActive(true);
            }
            else
            {
                SettingButton.gameObject.SetActive(true);
                ResolutionImg.gameObject.SetActive(false);
            }

            VolumeHoverGo.SetActive(true);
        }

        /// <summary>
        /// Child names must match exactly; a missing child makes FindChild return null and the
        /// following GetComponent throw. The sphere materials depend on the scene type, and reading
        /// renderer.material gives each renderer its own material instance, so the dimming in
        /// _MaskBackground affects only these two renderers.
        /// </summary>
        private void _FindComponents()
        {
            _movieProgressControl = MainPanel.FindChild("MovieProgressSlider").GetComponent<MovieProgressControl>();
            _lockButton = MainPanel.FindChild("Lock").GetComponent<Button>();
            _recenterButton = MainPanel.FindChild("Recenter").GetComponent<Button>();
            _movieTitleText = MainPanel.FindChild("MovieTitle").GetComponent<Text>();
            _movieTotalTimeText = MainPanel.FindChild("TotalTime").GetComponent<Text>();
            _movieCurrentTimeText = MainPanel.FindChild("CurrentTime").GetComponent<Text>();
            _returnToLauncherButton = MainPanel.FindChild("ReturnToLauncher").GetComponent<Button>();
            _mediaPlayerCtrl = GameObject.Find("EventSystem").GetComponent<MediaPlayerCtrl>();

            if (SceneUtil.Is360Scene)
            {
                LeftMaterial = GameObject.Find("SphereLeft").GetComponent<MeshRenderer>().material;
                RightMaterial = GameObject.Find("SphereRight").GetComponent<MeshRenderer>().material;
            }
            else
            {
                LeftMaterial = GameObject.Find("left").GetComponent<MeshRenderer>().material;
                RightMaterial = GameObject.Find("right").GetComponent<MeshRenderer>().material;
            }
        }

        /// <summary>
        /// Each button first gets its own handler; the registered buttons then get a second
        /// listener. The brightness buttons are not added to _buttons, so clicking them does not
        /// reset the hidden counter.
        /// </summary>
        private void _AddListeners()
        {
            _lockButton.onClick.AddListener(_OnClickLockButton);
            VolumeUpButton.onClick.AddListener(_OnClickVolumeUpButton);
            VolumnDownButton.onClick.AddListener(_OnClickVolumeDownButton);
            _recenterButton.onClick.AddListener(_OnClickRecenterButton);
            SettingButton.onClick.AddListener(_OnClickSettingButton);
            _returnToLauncherButton.onClick.AddListener(_OnClickReturnLauncherButton);

            SettingBackBtn.onClick.AddListener(_OnClickSettingBackBtn);
            Normal2DBtn.onClick.AddListener(_OnClickNormal2DBtn);
            LeftRight3DBtn.onClick.AddListener(_OnClickLeftRight3DBtn);
            TopDown3DBtn.onClick.AddListener(_OnClickTopDown3DBtn);
            NormalFullViewBtn.onClick.AddListener(_OnClickNormalFullViewBtn);
            LeftRightFullViewBtn.onClick.AddListener(_OnClickLeftRightFullViewBtn);
            TopDownFullViewBtn.onClick.AddListener(_OnClickTopDownFullViewBtn);
            Normal180ViewBtn.onClick.AddListener(_OnClickNormal180ViewBtn);
            LeftRight180ViewBtn.onClick.AddListener(_OnClickLeftRight180ViewBtn);
            TopDown180ViewBtn.onClick.AddListener(_OnClickTopDown180ViewBtn);

            BrightnessUpBtn.onClick.AddListener(_OnClickBrightnessUpBtn);
            BrightnessDownBtn.onClick.AddListener(_OnClickBrightnessDownBtn);

            _buttons.Add(_lockButton);
            _buttons.Add(VolumeUpButton);
            _buttons.Add(VolumnDownButton);
            _buttons.Add(_recenterButton);
            _buttons.Add(SettingButton);
            _buttons.Add(SettingBackBtn);
            _buttons.Add(_returnToLauncherButton);
            _buttons.Add(Normal2DBtn);
            _buttons.Add(LeftRight3DBtn);
            _buttons.Add(TopDown3DBtn);
            _buttons.Add(LeftRight3DBtn);
            _buttons.Add(NormalFullViewBtn);
            _buttons.Add(LeftRightFullViewBtn);
            _buttons.Add(TopDownFullViewBtn);
            _buttons.Add(Normal180ViewBtn);
            _buttons.Add(LeftRight180ViewBtn);
            _buttons.Add(TopDown180ViewBtn);
            _AddAnyButtonClickListeners();
        }

        /// <summary>
        /// The null check lets the buttons keep working in scenes where no VideoController exists.
        /// </summary>
        private void _AddAnyButtonClickListeners()
        {
            for(int i = 0; i < _buttons.Count; i++)
            {
                Button button = _buttons[i];
                button.onClick.AddListener(() =>
                {
                    if (null != VideoController.Instance)
                    {
                        VideoController.Instance.ResetHiddenCounter();
                    }
                });
            }
        }

        /// <summary>
        /// Outside the home scene the camera is locked without recentering first; in every case the
        /// overlay hides itself afterwards.
        /// </summary>
        private void _OnClickLockButton()
        {
            UnityAndroidBridge.RecordCount(Constants.CATEGORY_PLAYER, Constants.KEY_PLAYER_LOCK_BTN);
            if (SceneUtil.IsHomeScene)
            {
                //先重定位，然后再锁定
                SDKAdapter.Instance.Recenter();
                SDKAdapter.Instance.ResetCameraRotation();
            }
            SDKAdapter.Instance.LockCamera();
            Show(false);
        }

        /// <summary>
        /// The slider is refreshed after the bridge call so it shows the new system music volume.
        /// </summary>
        private void _OnClickVolumeUpButton()
        {
            UnityAndroidBridge.RecordCount(Constants.CATEGORY_PLAYER, Constants.KEY_PLAYER_VOL_UP_BTN);
            UnityAndroidBridge.AdjustIncreaseMusicVolume(false);
            VolumnSlider.UpdateUI();
        }

        private void _OnClickVolumeDownButton()
        {
            UnityAndroidBridge.RecordCount(Constants.CATEGORY_PLAYER, Constants.KEY_PLAYER_VOL_DOWN_BTN);
            UnityAndroidBridge.AdjustDecreaseMusicVolume(false);
            VolumnSlider.UpdateUI();
        }

        /// <summary>
        /// Hides the overlay after recentering, so the user returns straight to the video.
        /// </summary>
        private void _OnClickRecenterButton()
        {
            UnityAndroidBridge.RecordCount(Constants.CATEGORY_PLAYER, Constants.KEY_PLAYER_RELOC_BTN);
            SDKAdapter.Instance.Recenter();
            Show(false);
        }

        /// <summary>
        /// 视频播放模式
        /// </summary>
        private void _OnClickSettingButton()
        {
            UnityAndroidBridge.RecordCount(Constants.CATEGORY_PLAYER, Constants.KEY_PLAYER_SETTING_BTN);

            //切换视频模式面板
            MainPanel.gameObject.SetActive(false);
            SettingPanel.gameObject.SetActive(true);

            _UpdateModeButtons();
        }

        /// <summary>
        /// Clears all nine highlights, then lights exactly one based on the
        /// ApplicationModel.m_videoType bit flags. TYPE_180 is tested before TYPE_360, and
        /// LEFT_RIGHT before TOP_BOTTOM. For example, a type with both the TYPE_180 and
        /// TYPE_LEFT_RIGHT bits lights LeftRight180ViewBtn, and a type with none of these bits
        /// lights Normal2DBtn.
        /// </summary>
        private void _UpdateModeButtons()
        {
            UIUtil.HighLightSelectButton(LeftRight3DBtn, false);
            UIUtil.HighLightSelectButton(TopDown3DBtn, false);
            UIUtil.HighLightSelectButton(Normal2DBtn, false);
            UIUtil.HighLightSelectButton(LeftRightFullViewBtn, false);
            UIUtil.HighLightSelectButton(TopDownFullViewBtn, false);
            UIUtil.HighLightSelectButton(NormalFullViewBtn, false);
            UIUtil.HighLightSelectButton(Normal180ViewBtn, false);
            UIUtil.HighLightSelectButton(LeftRight180ViewBtn, false);
            UIUtil.HighLightSelectButton(TopDown180ViewBtn, false);

            if (0 != (ApplicationModel.m_videoType & Video.TYPE_180))
            {
                if (0 != (ApplicationModel.m_videoType & Video.TYPE_LEFT_RIGHT))
                {
                    UIUtil.HighLightSelectButton(LeftRight180ViewBtn, true);
                }
                else if (0 != (ApplicationModel.m_videoType & Video.TYPE_TOP_BOTTOM))
                {
                    UIUtil.HighLightSelectButton(TopDown180ViewBtn, true);
                }
                else
                {
                    UIUtil.HighLightSelectButton(Normal180ViewBtn, true);
                }
            }
            else if (0 != (ApplicationModel.m_videoType & Video.TYPE_360))
            {
                if (0 != (ApplicationModel.m_videoType & Video.TYPE_LEFT_RIGHT))
                {
                    UIUtil.HighLightSelectButton(LeftRightFullViewBtn, true);
                }
                else if (0 != (ApplicationModel.m_videoType & Video.TYPE_TOP_BOTTOM))
                {
                    UIUtil.HighLightSelectButton(TopDownFullViewBtn, true);
                }
                else
                {
                    UIUtil.HighLightSelectButton(NormalFullViewBtn, true);
                }
            }
            else if (0 != (ApplicationModel.m_videoType & Video.TYPE_LEFT_RIGHT))
            {
                UIUtil.HighLightSelectButton(LeftRight3DBtn, true);
            }
            else if (0 != (ApplicationModel.m_videoType & Video.TYPE_TOP_BOTTOM))
            {
                UIUtil.HighLightSelectButton(TopDown3DBtn, true);
            }
            else
            {
                UIUtil.HighLightSelectButton(Normal2DBtn, true);
            }
       }

        /// <summary>
        /// Starts an asynchronous load of the launcher scene without hiding the overlay first.
        /// </summary>
        private void _OnClickReturnLauncherButton()
        {
            UnityAndroidBridge.RecordCount(Constants.CATEGORY_PLAYER, Constants.KEY_PLAYER_BACK_BTN);

            AsyncSceneLoader.Instance.LoadScene(SceneType.SCENE_LAUNCHER, null);
        }

        /// <summary>
        /// 返回视频信息面板
        /// </summary>
        private void _OnClickSettingBackBtn()
        {
            // Show(true) is used only for its panel reset: it activates MainPanel and deactivates
            // SettingPanel.
            Show(true);
        }

        /// <summary>
        /// 2D模式
        /// </summary>
        private void _OnClickNormal2DBtn()
        {
            // The flat modes clear both cinema flags and pass Is360Scene, so the scene reloads
            // only when the current scene is a 360 scene; otherwise the stereo mode is switched in
            // place.
            ApplicationModel.StereoMode = MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_NON;
            ApplicationModel.is360CinemaMode = false;
            ApplicationModel.is180CinemaMode = false;

            Show(false);
            _ReloadCinema(SceneUtil.Is360Scene);
        }

        /// <summary>
        /// 左右3D
        /// </summary>
        private void _OnClickLeftRight3DBtn()
        {
            ApplicationModel.StereoMode = MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_LEFT_RIGHT;
            ApplicationModel.is360CinemaMode = false;
            ApplicationModel.is180CinemaMode = false;

            Show(false);
            _ReloadCinema(SceneUtil.Is360Scene);
        }

        /// <summary>
        /// 上下3D
        /// </summary>
        private void _OnClickTopDown3DBtn()
        {
            ApplicationModel.StereoMode = MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_TOP_BOTTOM;
            ApplicationModel.is360CinemaMode = false;
            ApplicationModel.is180CinemaMode = false;

            Show(false);
            _ReloadCinema(SceneUtil.Is360Scene);
        }

        /// <summary>
        /// 全景2D
        /// </summary>
        private void _OnClickNormalFullViewBtn()
        {
            // The 360 modes set is360CinemaMode and pass !Is360Scene, so the scene reloads only
            // when the current scene is flat. The flags must be set before _ReloadCinema, which
            // saves them and picks the scene from them.
            ApplicationModel.StereoMode = MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_NON;
            ApplicationModel.is360CinemaMode = true;
            ApplicationModel.is180CinemaMode = false;
            
            Show(false);
            _ReloadCinema(!SceneUtil.Is360Scene);
        }

        /// <summary>
        /// 全景左右3D
        /// </summary>
        private void _OnClickLeftRightFullViewBtn()
        {
            ApplicationModel.StereoMode = MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_LEFT_RIGHT;
            ApplicationModel.is360CinemaMode = true;
            ApplicationModel.is180CinemaMode = false;

            Show(false);
            _ReloadCinema(!SceneUtil.Is360Scene);
        }

        /// <summary>
        /// 全景上下3D
        /// </summary>
        private void _OnClickTopDownFullViewBtn()
        {
            ApplicationModel.StereoMode = MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_TOP_BOTTOM;
            ApplicationModel.is360CinemaMode = true;
            ApplicationModel.is180CinemaMode = false;

            Show(false);
            _ReloadCinema(!SceneUtil.Is360Scene);
        }

        /// <summary>
        /// 180度全景 2D
        /// </summary>
        private void _OnClickNormal180ViewBtn()
        {
            // The 180 modes set both cinema flags, so they share the 360 scene with the 360 modes
            // and differ only in is180CinemaMode.
            ApplicationModel.StereoMode = MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_NON;
            ApplicationModel.is360CinemaMode = true;
            ApplicationModel.is180CinemaMode = true;
            Show(false);
            _ReloadCinema(!SceneUtil.Is360Scene);
        }

        /// <summary>
        /// 180度全景 左右3D
        /// </summary>
        private void _OnClickLeftRight180ViewBtn()
        {
            ApplicationModel.StereoMode = MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_LEFT_RIGHT;
            ApplicationModel.is360CinemaMode = true;
            ApplicationModel.is180CinemaMode = true;

            Show(false);
            _ReloadCinema(!SceneUtil.Is360Scene);
        }

        /// <summary>
        /// 180度全景 上下3D
        /// </summary>
        private void _OnClickTopDown180ViewBtn()
        {
            ApplicationModel.StereoMode = MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_TOP_BOTTOM;
            ApplicationModel.is360CinemaMode = true;
            ApplicationModel.is180CinemaMode = true;

            Show(false);
            _ReloadCinema(!SceneUtil.Is360Scene);
        }

        /// <summary>
        /// 亮度加
        /// </summary>
        private void _OnClickBrightnessUpBtn()
        {
            BrightnessSlider.BrightnessUp();
        }

        /// <summary>
        ///  亮度减
        /// </summary>
        private void _OnClickBrightnessDownBtn()
        {
            BrightnessSlider.BrightnessDown();
        }

        /// <summary>
        /// With no VideoData, both texts are blanked rather than left showing the previous video's
        /// info.
        /// </summary>
        private void _UpdateMovieInfo()
        {
            if (null != ApplicationModel.VideoData)
            {
                _movieTitleText.text = ApplicationModel.VideoData.Name;
                _movieTotalTimeText.text = Formatter.HourMinuteSecond(ApplicationModel.VideoData.DurationInMillisecond);
            }
            else
            {
                _movieTitleText.text = string.Empty;
                _movieTotalTimeText.text = string.Empty;
            }
        }

        /// <summary>
        /// Resources.Load returns null when nothing exists at Textures/UI/&lt;spriteName&gt;, which
        /// leaves the button's Image without a sprite.
        /// </summary>
        private void _UpdateButtonSprite(Button button, string spriteName)
        {
            string path = "Textures/UI/" + spriteName;
            Sprite sprite = Resources.Load<Sprite>(path);
            button.GetComponent<Image>().sprite = sprite;
        }

        /// <summary>
        /// 加载视频材质
        /// </summary>
        private void _ReloadCinema(bool reloadScene = false)
        {
            if (reloadScene)
            {
                //重新加载播放场景
                _mediaPlayerCtrl.UnLoad();
                ApplicationModel.SaveVideoType();
                ApplicationModel.LoadSceneByCinemaMode();
            }
            else
            {
                _UpdateMovieInfo();
                ApplicationModel.SaveVideoType();

                string pmKey = string.Empty;
                if (SceneUtil.Is360Scene)
                {

                    if (ApplicationModel.StereoMode == MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_LEFT_RIGHT)
                    {
                        pmKey = ApplicationModel.is180CinemaMode ? Constants.KEY_PLAYMOD_180_LR : Constants.KEY_PLAYMOD_360_LR;
                    }
                    else if (ApplicationModel.StereoMode == MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_TOP_BOTTOM)
                    {
                        pmKey = ApplicationModel.is180CinemaMode ? Constants.KEY_PLAYMOD_180_UD : Constants.KEY_PLAYMOD_360_UD;
                    }
                    else
                    {
                        pmKey = ApplicationModel.is180CinemaMode ? Constants.KEY_PLAYMOD_180 : Constants.KEY_PLAYMOD_360;
                    }
                }
                else
                {
                    if (ApplicationModel.StereoMode == MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_LEFT_RIGHT)
                    {
                        pmKey = Constants.KEY_PLAYMOD_SQ_LR;
                    }
                    else if (ApplicationModel.StereoMode == MediaPlayerCtrl.STEREO_MODE.STEREO_MODE_TOP_BOTTOM)
                    {
                        pmKey = Constants.KEY_PLAYMOD_SQ_UD;
                    }
                    else
                    {
                        pmKey = Constants.KEY_PLAYMOD_SQ;
                    }
                }
                UnityAndroidBridge.RecordCount(Constants.CATEGORY_PLAYER, pmKey);

                _mediaPlayerCtrl.SetStereoMode(ApplicationModel.StereoMode);
            }
        }
        
        /// <summary>
        /// Set together in _FindComponents; _MaskBackground null-checks only LeftMaterial, so
        /// finding one and not the other would throw there.
        /// </summary>
        private Material LeftMaterial;
        private Material RightMaterial;
        /// <summary>
        /// Public entry for other code that needs the same dimming as opening the overlay.
        /// </summary>
        public void MaskBackground(bool useMask)
        {
            _MaskBackground(useMask);
        }

        /// <summary>
        /// Writes the "_AlphaMask" shader float: 0.4 while masking, when the overlay opens, and 1.0
        /// to restore. Does nothing when no material was found.
        /// </summary>
        private void _MaskBackground(bool useMask)
        {
            if (null != LeftMaterial)
            {
                if (useMask)
                {
                    LeftMaterial.SetFloat("_AlphaMask", 0.4f);
                    RightMaterial.SetFloat("_AlphaMask", 0.4f);
                }
                else
                {
                    LeftMaterial.SetFloat("_AlphaMask", 1.0f);
                    RightMaterial.SetFloat("_AlphaMask", 1.0f);
                }
            }
        }
    }
}
