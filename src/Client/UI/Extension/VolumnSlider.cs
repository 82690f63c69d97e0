/*
 * Mirrors the device music volume on a Slider, reading both values through the Android bridge.
 * Awake fetches the maximum and sizes the slider. OnEnable, Show(true) and UpdateUI reread the
 * current volume.
 */
using UnityEngine;
using UnityEngine.UI;
using Client.ByAndroid.Bridge;
using Client.Util;

namespace Client.UI.Extension
{
	public class VolumnSlider : MonoBehaviour
	{
		const int SLIDER_HEIGHT_PER_VOLUMN = 16;

		private float _maxVolumn;
		private RectTransform _rectTransform;
		private Slider _slider;

		void Awake ()
		{
			_slider = transform.GetComponent<Slider> ();
			_rectTransform = transform.GetComponent<RectTransform> ();

			_maxVolumn = UnityAndroidBridge.GetMaxMusicVolume ();
			LogUtil.LogWithPrefix ("GetMaxMusicVolume In Start: " + _maxVolumn, "Obdator: ");
			// The height is 16 units per volume step; for example, a maximum of 15 gives 240.
			_rectTransform.sizeDelta = new Vector2 (_rectTransform.sizeDelta.x, _maxVolumn * SLIDER_HEIGHT_PER_VOLUMN);
		}

		void OnEnable ()
		{
			_Refresh ();
		}

		public void Show (bool isShow)
		{
			if (null != gameObject) {
				gameObject.SetActive (isShow);
			}
			if (isShow) {
				_Refresh ();
			}
		}

		public void UpdateUI ()
		{
			Show (true);
			_Refresh ();
		}

		private void _Refresh ()
		{
			int currentVolumn = UnityAndroidBridge.GetCurrentMusicVolume ();
			LogUtil.LogWithPrefix ("GetCurrentMusicVolume In _Refresh: " + currentVolumn, "Obdator: ");
			// The division is float because _maxVolumn is a float; for example, 6 / 15 → 0.4.
			_slider.value = currentVolumn / _maxVolumn;
		}
	}
}
