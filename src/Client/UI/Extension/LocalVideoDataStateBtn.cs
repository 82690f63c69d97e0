/*
 * Spins and enlarges the refresh button while ApplicationModel reports a local video scan. A click
 * starts a scan through the Android bridge only when no scan is running.
 */
using Client.ByAndroid.Bridge;
using Client.Util;

using UnityEngine;
using UnityEngine.UI;

namespace Client.UI.Extension
{
	public class LocalVideoDataStateBtn : MonoBehaviour
	{
		private Button _refreshBtn;

		private float RotateSpeed = -400;
		private bool _rotated = false;
		
		private RectTransform _currTransform;
		private readonly float _bigFacter = 1.15f;
		
		void Awake()
		{
			_refreshBtn = transform.Find("RefreshBtn").GetComponent<Button>();
			
			_refreshBtn.onClick.RemoveAllListeners();
			_refreshBtn.onClick.AddListener(_OnClickRefreshBtn);
			_currTransform = _refreshBtn.gameObject.GetComponent<RectTransform>();
		}

		void Update()
		{
			if (ApplicationModel.isLoadingLocalVideoData)
			{
				_currTransform.localScale = new Vector3(_bigFacter, _bigFacter, 1f);
				// The speed is in degrees per second, so at 60 frames a second each frame turns
				// about -6.7 degrees around z.
				_currTransform.Rotate(new Vector3(0f, 0f, Time.deltaTime * RotateSpeed));
				_rotated = true;

				LogUtil.LogWithPrefix("rotattion=" + _currTransform.rotation, "test-rotation");
			}
			else if (_rotated)
			{
				//Reset to normal state
				_currTransform.localScale = new Vector3(1f, 1f, 1f);
				// The _rotated flag makes this reset run once after loading ends, not on every
				// idle frame.
				_currTransform.localRotation = Quaternion.identity;
				
				_rotated = false;
			}
		}
		
		private void _OnClickRefreshBtn()
		{
			LogUtil.LogWithPrefix("_OnClickRefreshBtn");
			
			// Clicks during a scan are ignored, so a second scan is never started on top of the
			// first.
			if (!ApplicationModel.isLoadingLocalVideoData)
			{
				UnityAndroidBridge.StartScanLocalVideo();
			}
		}
	}
}
