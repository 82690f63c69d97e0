using System;
using UnityEngine;
using Text = UnityEngine.UI.Text;
using Client.Util;
namespace Client.UI.View.Download
{
    /// <summary>
    /// Shows progress by resizing a bar relative to the full width that was read in Awake.
    /// </summary>
    public class LauncherDownloadProgressUI : MonoBehaviour
    {
        private float _totalWidth;

        private RectTransform _progress;

        private Text _progressText;

        private CurvedUIVertexEffect _curvedEffect;

        private void Awake()
        {
            _progressText = transform.Find("Text").GetComponent<Text>();
            _progress = transform.Find("Image").GetComponent<RectTransform>();
            // The full width is measured once, so later changes to the layout are not picked up.
            _totalWidth = transform.GetComponent<RectTransform>().rect.width;
            _curvedEffect = _progress.GetComponent<CurvedUIVertexEffect>();
            Progress = 0;
        }

        public float Progress
        {
            get
            {
                return _progress.rect.width / _totalWidth;
            }
            set
            {
                // Clamped so the bar never goes past its full width or below zero; 0.456 shows as
                // "45%" because the cast cuts off the decimals.
                float progress = Mathf.Clamp01(value);
                _progress.sizeDelta = new Vector2(_totalWidth * progress,_progress.sizeDelta.y);
                LogUtil.LogWithPrefix("Width: " + _progress.sizeDelta.x, "Obdator: ");
                _progressText.text = ((int)(progress * 100)) + "%";
                // The curved effect has to be rebuilt, or the bar keeps its old shape.
                _curvedEffect.ReconstructGraphic();
            }
        }
    }
}
