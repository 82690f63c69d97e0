/*
 * Shows a "Buffering" child in front of the viewer while the media player is buffering and the
 * movie UI is hidden. It also queues one toast that suggests switching to standard definition.
 * Each Update asks _UpdateBufferingState whether the current buffering has lasted past the 2 s
 * delay. When the image first appears, the object is placed _distance units along the head's
 * forward direction, with roll removed. The toast has two triggers: 10 s of continuous buffering,
 * or three delayed buffering episodes within 20 s. Both apply only while videoDefinition is 1 and
 * DefinitionHasShow is false, and either trigger sets that flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Client.UI.Message;
using Client.Util;
using Client.SDK;

namespace Client.UI.Extension
{
	public class SceneStateUI : MonoBehaviour
	{
		public static SceneStateUI Instance { get; private set; }

		private bool _lastBufferingState;
		private GameObject _bufferingImage;
		private float _distance = 2f;
		private Queue<float> _bufferingTimestampQueue = new Queue<float> ();
		private Counter _bufferingCounter = new Counter (10f);
		private Counter _delayCounter;
		private float _delaySeconds = 2f;

		void Awake ()
		{
			_bufferingImage = transform.Find ("Buffering").gameObject;
			Instance = this;
		}

		// Use this for initialization
		void Start ()
		{
			_delayCounter = new Counter (_delaySeconds);
		}

		void OnDestroy ()
		{
			Instance = null;
		}

		// Update is called once per frame
		void Update ()
		{
			bool isShowBuffering = false;
			if (null != MediaPlayerCtrl.Instance && null != MovieUI.Instance) {
				// The non-short-circuit & makes _UpdateBufferingState run every frame, even while
				// MovieUI is active, so its counters and history keep advancing.
				isShowBuffering = !MovieUI.Instance.gameObject.activeInHierarchy & _UpdateBufferingState ();
			}

			// The object is positioned only on the frame the image turns on. It stays fixed in the
			// world while shown.
			if (isShowBuffering && !_bufferingImage.gameObject.activeInHierarchy) {
				Quaternion headRotation = SDKAdapter.Instance.GetHeadQuaternion ();
				Vector3 headPosition    = SDKAdapter.Instance.GetHeadPosition ();

				Vector3 forward         = headRotation * Vector3.forward;
				transform.position      = headPosition + forward * _distance;

				Vector3 euler           = headRotation.eulerAngles;
				// Zeroing roll keeps the image upright when the head is tilted.
				euler.z                 = 0;
				transform.rotation      = Quaternion.Euler (euler);
			}

			_bufferingImage.gameObject.SetActive (isShowBuffering);
		}

		/// <summary>
		/// Clears the 10 s counter and the episode history. It leaves the 2 s delay counter
		/// untouched.
		/// </summary>
		public void Reset ()
		{
			_bufferingCounter.Reset ();
			_bufferingTimestampQueue.Clear ();
		}

		private bool _UpdateBufferingState ()
		{
			bool isCurBuffering = MediaPlayerCtrl.Instance.IsBuffering;
			if (isCurBuffering) {
				float deltaTime = Time.deltaTime;
				if (_bufferingCounter.Increase (deltaTime)) {
					if (null != MediaPlayerCtrl.Instance && !MediaPlayerCtrl.Instance.DefinitionHasShow && ApplicationModel.videoDefinition == 1) {
						MediaPlayerCtrl.Instance.DefinitionHasShow = true;
						UIToastQueue.Enqueue ("可能网络不够给力，可在播放设置中切换为标清");
					}
					_bufferingCounter.Reset ();
				}
				if (_delayCounter.Increase (deltaTime)) {
					//2秒后，当前正在缓冲，并且上一次判断是没有在缓冲
					if (!_lastBufferingState && !MediaPlayerCtrl.Instance.DefinitionHasShow && ApplicationModel.videoDefinition == 1) {
						// A timestamp is recorded only when the previous call returned false, so
						// one episode past the delay adds one entry.
						_bufferingTimestampQueue.Enqueue (Time.time);

						//保存最近三次缓冲的时间戳，如果第一次和第三次的时间间隔少于20s，认为连续缓冲
						if (_bufferingTimestampQueue.Count > 2) {
							float queueFrontValue = _bufferingTimestampQueue.Dequeue();
							if (Time.time - queueFrontValue < 20) {
								MediaPlayerCtrl.Instance.DefinitionHasShow = true;
								UIToastQueue.Enqueue ("可能网络不够给力，可在播放设置中切换为标清");
								_bufferingTimestampQueue.Clear ();
							}
						}
					}
					_lastBufferingState = true;
					return true;
				}
				_lastBufferingState = false;
				return false;
			}

			// Buffering has stopped, so both counters restart and the next episode must wait the
			// full delay again.
			_delayCounter.Reset ();
			_bufferingCounter.Reset ();
			_lastBufferingState = false;
			return false;
		}
	}
}
