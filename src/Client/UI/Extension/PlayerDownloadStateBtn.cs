/*
 * Shows a bound video's download state with three elements: a play button, a download button and a
 * status text. BindVideo stores the video and refreshes the state, and OnEnable and a half-second
 * counter in Update refresh it too. Each refresh picks a VideoLocation from the online item's
 * IsExisted flag, its download-list progress and a file check through the Android bridge, then
 * sets which elements are visible. Download clicks start the item's download. onClickPlayBtn plays
 * the item, or falls back to playing by the number at the end of the pressed button's name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Client.UI.View;
using Client.UI.Model;
using Client.UI.Data;
using Client.Util;
using Client.ByAndroid.Data;
using Client.ByAndroid.Bridge;

namespace Client.UI.Extension
{
	/// <summary>
	/// 下载状态一，下载或下载中，两个状态
	/// </summary>
	public class PlayerDownloadStateBtn :MonoBehaviour 
	{
		private Video _video;
		/// <summary>
		/// Sets how often Update refreshes the state: about every 0.5 s while the component is
		/// enabled.
		/// </summary>
		private Counter _updateStateCounter = new Counter(0.5f);
		public Text DownloadStateTxt;
		public Button DownloadBtn;
		public Image PlayBtn;

		private float LEFT_POSITION_OFFSET = -120f;
		private float CENTER_POSITION_OFFSET = -60f;

		void Awake ()
		{
			_AddListeners ();
		}

		void OnEnable ()
		{
			_UpdateVideoDownloadState ();
		}

		// Use this for initialization
		void Start ()
		{
			_updateStateCounter.Reset ();
		}

		// Update is called once per frame
		void Update ()
		{
			// Once the counter reports that its interval has passed, the state is refreshed and
			// the counter restarts.
			if (_updateStateCounter.Increase (Time.deltaTime)) {
				_UpdateVideoDownloadState ();
				_updateStateCounter.Reset ();
			}
		}

		public void BindVideo (Video video)
		{
			_video = video;
			_UpdateVideoDownloadState ();
		}

		/// <summary>
		/// None means the video's content is not a VideoResItem. Local covers a file that exists
		/// and a download that has finished.
		/// </summary>
		public enum VideoLocation 
		{
			None,
			Online,
			Downloading,
			Local
		}

		private void _UpdateVideoDownloadState ()
		{
			if (null != _video) {
				// Content that is missing or is not a VideoResItem counts as None, which shows
				// only the play button.
				if (null != _video && null != _video.OnlineContent && _video.OnlineContent is VideoResItem) {
					VideoResItem onlineVideo = _video.OnlineContent as VideoResItem;
					if (onlineVideo.IsExisted) {
						_SetPlayerDownloadStatusBtnState (VideoLocation.Local);
					} else {
						float percent;
						//判断是否已经开始下载
						if (DownloadListModel.Instance.IsInDownloadList (onlineVideo.ID, out percent)) {
							// A download-list entry at 100% or more counts as Local even though
							// IsExisted is still false.
							if (percent >= 1) {
								_SetPlayerDownloadStatusBtnState (VideoLocation.Local);
							} else {
								_SetPlayerDownloadStatusBtnState (VideoLocation.Downloading);
							}
						//下载列表中没有，但实际上文件已经存在
						} else if (UnityAndroidBridge.CheckVideoIsExisted (onlineVideo)) {
							// Caches the bridge result, so later refreshes take the IsExisted
							// branch and skip the file check.
							onlineVideo.IsExisted = true;
							_SetPlayerDownloadStatusBtnState (VideoLocation.Local);
						//文件不存在并且没有开始下载
						} else {
							_SetPlayerDownloadStatusBtnState (VideoLocation.Online);
							// This runs after the Online state has shown the download button. It
							// hides the button again when the item is not in download-play mode.
							if (!onlineVideo.isDownloadPlayMode) {
								DownloadBtn.gameObject.SetActive (false);
							}
						}
					}
				} else {
					_SetPlayerDownloadStatusBtnState (VideoLocation.None);
				}
			}
		}

		/// <summary>
		/// Applies one visibility combination per location. The play button is shown in every case.
		/// The download button shows only for Online, and the "downloading" text shows only for
		/// Downloading.
		/// </summary>
		private void _SetPlayerDownloadStatusBtnState (VideoLocation videoLocation)
		{
			LogUtil.LogWithPrefix ("_SetPlayerDownloadStatusBtnState: " + videoLocation, "Obdator: ");

			if (videoLocation == VideoLocation.Online) {
				PlayBtn.gameObject.SetActive(true);
				DownloadBtn.gameObject.SetActive(true);
				DownloadStateTxt.gameObject.SetActive (false);
			} else if (videoLocation == VideoLocation.Downloading) {
				PlayBtn.gameObject.SetActive(true);
				DownloadBtn.gameObject.SetActive(false);
				DownloadStateTxt.gameObject.SetActive (true);
				DownloadStateTxt.text = "下载中";
			} else if (videoLocation == VideoLocation.Local) {
				PlayBtn.gameObject.SetActive(true);
				DownloadBtn.gameObject.SetActive(false);
				DownloadStateTxt.gameObject.SetActive (false);
			} else {
				//未知视频来源
				PlayBtn.gameObject.SetActive(true);
				DownloadBtn.gameObject.SetActive(false);
				DownloadStateTxt.gameObject.SetActive (false);
			}
		}

		private void _AddListeners ()
		{
			DownloadBtn.onClick.AddListener (()=>{
				if(null != _video && null != _video.OnlineContent && _video.OnlineContent is VideoResItem){
					VideoResItem onlineVideo = _video.OnlineContent as VideoResItem;
					onlineVideo.Download();
				}
			});
		}

		/// <summary>
		/// The last branch runs only when no video or content is bound. It uses the pressed
		/// object's name to choose a launcher video.
		/// </summary>
		public void onClickPlayBtn (PointerEventData eventData)
		{
			if(null != _video && null != _video.OnlineContent && _video.OnlineContent is VideoResItem){
				VideoResItem onlineVideo = _video.OnlineContent as VideoResItem;
				onlineVideo.Play();
			}else if(null != _video && null != _video.OnlineContent){
				//游戏中视频，交给游戏逻辑去播放
			}else{
				GameObject btn = eventData.pointerPress;
				LauncherContentUI.Instance.PlayVideo (Formatter.NumPostfix(btn.name));
			}
		}
	}
}
