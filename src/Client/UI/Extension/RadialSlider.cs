/*
 * Drives a radial fill Image on this object and a child "Text" label from one Progress value. The
 * fill is clamped to 0–1, while the label is formatted from the unclamped value.
 */
using UnityEngine;
using UnityEngine.UI;

using Client.Util;

namespace Client.UI.Extension
{
	public class RadialSlider : MonoBehaviour {

		private Image _radialImage;
		private Text _progressText;

		void Awake(){
			_radialImage = transform.GetComponent<Image> ();
			_progressText = transform.Find ("Text").GetComponent<Text> ();
		}

		public float Progress {
			set{
				LogUtil.LogWithPrefix ("RadialSlider set Progress: " + value, "Obdator: ");
				_radialImage.fillAmount = Mathf.Clamp01(value);
				_progressText.text = Formatter.ConvertPrecentString (value);
			}
		}
	}
}
