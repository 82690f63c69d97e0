/*
 * Shows the Android screen brightness on a slider and steps it up or down in units of 16 on a 0 to
 * 255 scale. A static Instance exposes it. The cached value is read from UnityAndroidBridge on
 * enable or on Refresh. Up and Down send the cached value plus or minus one step but do not update
 * the cache or the slider, so Refresh is needed to show the change.
 */
using Client.Util;
using Client.ByAndroid.Bridge;

using UnityEngine;

namespace Client.UI.Extension
{
	public class BrightnessSlider: MonoBehaviour
	{
		public static BrightnessSlider Instance { get; private set; }

		private const int BRIGHTNESS_PER_LEVEL = 16; 
		private float _maxBrightness = 255;
		
		private int BrightnessLevel;
		private int _currentBrightness = 0;
		private UnityEngine.UI.Slider _slider;
		private RectTransform _rectTransform;

		void Awake()
		{
			_slider = transform.GetComponent<UnityEngine.UI.Slider>();
			_rectTransform = transform.GetComponent<RectTransform>();
			
			Instance = this;
		}

		void OnDestroy()
		{
			Instance = null;
		}
		
		void OnEnable()
		{
			_Refresh();
		}
		
		public void BrightnessUp()
		{
			LogUtil.LogWithPrefix("BrightnessUp");
			
			UnityAndroidBridge.SetScreenBrightness(Mathf.Min(_currentBrightness + BRIGHTNESS_PER_LEVEL, _maxBrightness));
		}

		public void BrightnessDown()
		{
			LogUtil.LogWithPrefix("BrightnessDown");
			
			UnityAndroidBridge.SetScreenBrightness(Mathf.Max(_currentBrightness - BRIGHTNESS_PER_LEVEL, 0f));
		}

		public void Refresh()
		{
			_Refresh();
		}

		private void _Refresh()
		{
			_currentBrightness = UnityAndroidBridge.GetCurrentBrightness();
			LogUtil.LogWithPrefix("GetCurrentBrightness: " + _currentBrightness);
			
			// The float division maps 0 to 255 onto 0 to 1, so 128 gives about 0.50; any reading
			// above 255 is clamped to 1.
			_slider.value = Mathf.Min(_currentBrightness / _maxBrightness, 1f);
			LogUtil.LogWithPrefix("New BrightnessLevel: " + _slider.value);
		}
	}
}
