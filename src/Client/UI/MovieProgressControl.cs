/*
 * Keeps a video progress Slider in step with the MediaPlayerCtrl found on "EventSystem" and lets
 * the user seek by tapping. Update polls the player position every 0.05 s unless drag mode is on.
 * OnPointerUp, forwarded by MovieProgressEventTrigger, turns the tap's x position into a fraction,
 * seeks there and resumes playback if paused. Slider value changes update MovieUI's current-time
 * display. Duration comes from ApplicationModel.VideoData when positive, otherwise from the
 * player.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Client.Util;

namespace Client.UI
{
	public class MovieProgressControl : MonoBehaviour
	{
		public static MovieProgressControl Instance { get; private set; }

		private Slider _slider;
		private RectTransform _sliderRect;
		private GameObject _parentGameObject;
		/// <summary>
		/// About 20 position polls per second.
		/// </summary>
		private Counter _updateCounter = new Counter(0.05f);
		private Transform _previewTransform;
		private Image _previewImage;
		private MediaPlayerCtrl _mMediaPlayerCtrl;
		/// <summary>
		/// While this is true, Update and UpdateProgress leave the slider alone.
		/// </summary>
		private bool _isInDragMode; //是否是手动拖动模式
		private RectTransform _rectTransform;
		private Vector3 startPosition = new Vector3(float.MinValue, 0f, 0f);

		void Awake()
		{
			_parentGameObject = transform.parent.gameObject;
			_slider = GetComponent<Slider>();
			_sliderRect = _slider.GetComponent<RectTransform>();
			_previewTransform = transform.FindChild ("Preview");
			_previewImage = transform.FindChild ("Preview/Image").GetComponent<Image> ();
			_rectTransform = GetComponent<RectTransform> ();
			// Also looked up here, so the first OnEnable (the first show, or a head drag's
			// DragBegin) already resyncs the bar to the player.
			_mMediaPlayerCtrl = GameObject.Find("EventSystem").GetComponent<MediaPlayerCtrl>();

			if (_slider != null) {
				_slider.onValueChanged.AddListener (_OnSliderValueChanged);
			}

			ShowPreview (false);

			Instance = this;
		}

		void Start()
		{
			// Update assumes this lookup succeeded.
			_mMediaPlayerCtrl = GameObject.Find("EventSystem").GetComponent<MediaPlayerCtrl>();
		}

		void OnEnable(){
			if (null != _mMediaPlayerCtrl) {
				int duration = _GetTotalDuration ();
				// A zero duration gives 0 rather than dividing by zero.
				_slider.value = duration != 0 ? ((float)_mMediaPlayerCtrl.GetSeekPosition ()) / duration : 0;
			}
		}

		void OnDestroy(){
			if (_slider != null) {
				_slider.onValueChanged.RemoveAllListeners ();
			}
			Instance = null;
		}

		void Update()
		{
			if (!_isInDragMode && _updateCounter.Increase(Time.deltaTime)) {
				_updateCounter.Reset ();
				int curPosition = _mMediaPlayerCtrl.GetSeekPosition ();
				int duration = _GetTotalDuration();
				if (duration != 0) {
					_slider.value = (float)curPosition / duration;
				} else {
					_slider.value = 0;
				}
			}

		}

		public void OnPointerUp (PointerEventData eventData)
		{
			Vector2 local;
			// The pointer must be released inside the slider rect, and its conversion to local
			// coordinates must succeed.
			if (RectTransformUtility.RectangleContainsScreenPoint (_sliderRect, eventData.position, eventData.enterEventCamera) && RectTransformUtility.ScreenPointToLocalPointInRectangle (_sliderRect, eventData.position, eventData.pressEventCamera, out local))
			{
				// This assumes a centered pivot, so local x from −w/2 to w/2 maps to 0–1. Example:
				// width 800 and x −200 → (−200 + 400) / 800 = 0.25.
				var val = (local.x + _sliderRect.sizeDelta.x * 0.5f) / _sliderRect.sizeDelta.x;
				// Setting the value fires onValueChanged, which updates the time label through
				// _OnSliderValueChanged.
				_slider.value = val;
				int totalDuration = _GetTotalDuration();
				// Example: 0.25 of 120000 → 30000.
				int targetSeekTo = (int)(totalDuration * val);
				_mMediaPlayerCtrl.SeekTo (targetSeekTo, true);
				if (null != VideoController.Instance && null != ApplicationModel.VideoData) {
					VideoController.Instance.ResetHiddenCounter ();
				}

				// A seek made while paused also resumes playback.
				if (_mMediaPlayerCtrl.GetCurrentState () == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED) {
					_mMediaPlayerCtrl.Play ();
				}
			}
		}

		public void UpdateProgress ()
		{
			// A finished seek resyncs the bar to the player, as Update does.
			if (!_isInDragMode) {
				int duration = _GetTotalDuration ();
				_slider.value = duration != 0 ? ((float)_mMediaPlayerCtrl.GetSeekPosition ()) / duration : 0;
			}
		}

		public void ShowPreview (bool isShow)
		{
			_previewTransform.gameObject.SetActive (isShow);
		}

		public void UpdateHoverPosition (Vector3 worldPosition)
		{
			Vector3 localPosition = transform.InverseTransformPoint (worldPosition);
			// The preview follows the hover point along X only and keeps its own Y and Z.
			_previewTransform.localPosition = new Vector3 (localPosition.x, _previewTransform.localPosition.y, _previewTransform.localPosition.z);
			float width = _rectTransform.rect.width;
			// The percentage is only logged.
			float percent = (localPosition.x + (width / 2f)) / width;
			LogUtil.LogWithPrefix ("Percent:" + percent, "Obdator: ");
		}

		public void DragBegin(){
			// When this bar is inactive in the hierarchy, MovieUI's object is turned on before
			// drag mode starts.
			if (!gameObject.activeInHierarchy && null != MovieUI.Instance) {
				MovieUI.Instance.gameObject.SetActive (true);
			}
			_isInDragMode = true;
			LogUtil.LogWithPrefix ("DragBegin", "Obdator: ");
		}

		public void DragEnd(){
			_isInDragMode = false;
			LogUtil.LogWithPrefix ("DragEnd", "Obdator: ");
		}

		public float Progress{
			get {
				return _slider.value;
			}

			set {
				// The value is clamped to 0–1; for example, 1.3 becomes 1.
				value = Mathf.Clamp01 (value);
				if (value != _slider.value) {
					_OnSliderValueChanged (value);
				}
				_slider.value = value;
			}
		}

		/// <summary>
		/// Converts the slider fraction to milliseconds for MovieUI. In any state other than
		/// playing or paused, it shows 0. Example: 0.5 of 60000 → 30000.
		/// </summary>
		private void _OnSliderValueChanged (float value)
		{
			MediaPlayerCtrl.MEDIAPLAYER_STATE state = _mMediaPlayerCtrl.GetCurrentState();
			if (state == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING || state == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED) {
				int totalDuration = _GetTotalDuration ();
				int targetSeekTo = (int)(totalDuration * _slider.value);
				if (null != MovieUI.Instance) {
					MovieUI.Instance.UpdateCurrentTime (targetSeekTo);
				}
			} else if (null != MovieUI.Instance) {
				MovieUI.Instance.UpdateCurrentTime (0);
			}
		}

		private int _GetTotalDuration ()
		{
			int toatlDuration = 0;
			// Prefers VideoData's duration, cast to int, when it is positive; otherwise asks the
			// player.
			if (null != ApplicationModel.VideoData && ApplicationModel.VideoData.DurationInMillisecond > 0) {
				toatlDuration = (int)ApplicationModel.VideoData.DurationInMillisecond;
			} else {
				toatlDuration = _mMediaPlayerCtrl.GetDuration ();
			}
			return toatlDuration;
		}
	}
}
