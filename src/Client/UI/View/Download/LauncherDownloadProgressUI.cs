/*
 * Draws a progress bar by setting the width of a child image to a fraction of this object's own
 * width and writing the whole percent into a text label.
 */
using System;
using UnityEngine;
using Text = UnityEngine.UI.Text;
using Client.Util;
namespace Client.UI.View.Download
{
    public class LauncherDownloadProgressUI : MonoBehaviour
    {
        private float _totalWidth;

        private RectTransform _progressBar;

        private Text _progressText;

        private CurvedUIVertexEffect _curvedEffect;

        private void Awake()
        {
            _progressText = transform.Find("Text").GetComponent<Text>();
            _progressBar = transform.Find("Image").GetComponent<RectTransform>();
            // The width of this object at Awake counts as 100 percent; later size changes are not
            // picked up.
            _totalWidth = transform.GetComponent<RectTransform>().rect.width;
            _curvedEffect = _progressBar.GetComponent<CurvedUIVertexEffect>();
            Progress = 0;
        }

        public float Progress
        {
            get
            {
                // Reads the bar's width back as a fraction, so it returns the clamped value that
                // was set last.
                return _progressBar.rect.width / _totalWidth;
            }
            set
            {
                // Clamps values to 0..1, so 0.256 gives a bar 0.256 of the full width and the text
                // 25%, and 1.5 gives 100%. The curved effect on the bar is rebuilt after each
                // change so it matches the new width.
                float progress = Mathf.Clamp01(value);
                _progressBar.sizeDelta = new Vector2(_totalWidth * progress,_progressBar.sizeDelta.y);
                LogUtil.LogWithPrefix("Width: " + _progressBar.sizeDelta.x, "Obdator: ");
                _progressText.text = ((int)(progress * 100)) + "%";
                _curvedEffect.ReconstructGraphic();
            }
        }
    }
}
