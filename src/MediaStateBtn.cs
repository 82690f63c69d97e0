/*
 * Shows a play or pause button to match the media player's state, which is polled every frame.
 * Both clicks go to VideoController.OnPlayClick. Both buttons start hidden and are hidden in any
 * state other than paused or playing. While no player exists, they keep their last visibility.
 */
using UnityEngine;
using UnityEngine.UI;

public class MediaStateBtn: MonoBehaviour
{
	private Button _playBtn;
	private Button _pauseBtn;
	
	void Awake()
	{
		_playBtn = transform.FindChild("PlayBtn").GetComponent<Button>();
		_pauseBtn = transform.FindChild("PauseBtn").GetComponent<Button>();
		_playBtn.onClick.AddListener(_OnClickPlayBtn);
		_pauseBtn.onClick.AddListener(_OnClickPauseBtn);
	}

	void Start()
	{
		_playBtn.gameObject.SetActive(false);
		_pauseBtn.gameObject.SetActive(false);
	}
	
	void Update()
	{
		_Refresh();
	}

	public void Show(bool isShow)
	{
		gameObject.SetActive(isShow);
	}

	private void _OnClickPlayBtn()
	{
		// On a non-Wi-Fi network with the reminder turned on, only confirming the dialog calls
		// OnPlayClick.
		if (ApplicationModel.isUrl(ApplicationModel.videoPath) && Client.ByAndroid.Bridge.UnityAndroidBridge.HasNetwork()){
			// Only URL playback with a network connection reaches this check; local files and
			// offline cases play at once.
			if(!Client.ByAndroid.Bridge.UnityAndroidBridge.IsWifiNetwork() && Client.ByAndroid.Bridge.UnityAndroidBridge.IsRemindNotWifiNetwork()){
				Client.UI.Common.MessageBoxUI.Instance.ShowOKCancelStyle("当前为非Wifi网络", "是否继续播放视频", () =>{
					VideoController.Instance.OnPlayClick();
				}, null);
				// Returning here leaves playback to the dialog's confirm callback; cancel has no
				// callback.
				return;
			}
		}
		VideoController.Instance.OnPlayClick();
	}
	
	private void _OnClickPauseBtn()
	{
		// Pause records a count first, then makes the same call as play.
		Client.ByAndroid.Bridge.UnityAndroidBridge.RecordCount(Constants.CATEGORY_PLAYER, Constants.KEY_PLAYER_PAUSE_BTN);
		VideoController.Instance.OnPlayClick();
	}
	
	private void _Refresh()
	{
		if (null != MediaPlayerCtrl.Instance)
		{
			MediaPlayerCtrl.MEDIAPLAYER_STATE state = MediaPlayerCtrl.Instance.GetCurrentState();
			if (state == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED)
			{
				_playBtn.gameObject.SetActive(true);
				_pauseBtn.gameObject.SetActive(false);
			}
			else if (state == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
			{
				_playBtn.gameObject.SetActive(false);
				_pauseBtn.gameObject.SetActive(true);
			}
			else
			{
				_playBtn.gameObject.SetActive(false);
				_pauseBtn.gameObject.SetActive(false);
			}
		}
	}
}
