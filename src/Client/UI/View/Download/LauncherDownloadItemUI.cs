/*
 * Shows one download request as a row with thumbnail, title, size, progress bar, speed, remaining
 * time and a pause or resume button, and lets a click toggle that download. Awake finds the child
 * elements by fixed paths. Show fills them from a request or hides the row when given null.
 * OnClick pauses or resumes through DownloadListModel.Instance and then sends the list back to the
 * native side. Thumbnails come from SpriteManager when already loaded, or later through
 * OnTextureLoaded.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Client.ByAndroid.Data;
using Client.Controller;
using Client.Util;
using Client.UI.Model;
namespace Client.UI.View.Download
{
    public class LauncherDownloadItemUI : MonoBehaviour
    {
        private DownloadRequest _downloadRequest;

        private Image _thumbnail;

        private Text _title;

        private Text _size;

        private LauncherDownloadProgressUI _progress;

        private Text _downloadSpeed;

        private Button _resumeDownloadBtn;

        private Button _pauseDownloadBtn;

        private Text _leftTime;

        private void Awake()
        {
            _Init();
        }

        /// <summary>
        /// Hides the whole row for a null request, so a caller can pass null for the empty slots of
        /// a short page.
        /// </summary>
        public void Show(DownloadRequest downloadRequest)
        {
            if (downloadRequest != null)
            {
                gameObject.SetActive(true);
                _Show(downloadRequest);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        public bool Visible
        {
            get
            {
                return gameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// Applies a loaded texture only while the row is active and the url still matches the
        /// request it now shows, so a texture that arrives after the row was reused for another
        /// request is ignored. The current sprite's pivot is kept.
        /// </summary>
        public void OnTextureLoaded(string url, Texture texture)
        {
            if (Visible && url == _downloadRequest.ThumbnailUrl)
            {
                Texture2D texture2D = texture as Texture2D;
                _thumbnail.sprite = Sprite.Create(texture2D, new Rect(0, 0, texture.width, texture.height), _thumbnail.sprite.pivot);
            }
        }

        /// <summary>
        /// Acts only on Pending, which it pauses, and Paused, which it resumes; any other status,
        /// such as Succeeded, does nothing. The row itself is not redrawn here.
        /// </summary>
        public void OnClick()
        {
            LogUtil.LogWithPrefix("LauncherDownloadItemUI OnClick!~~~~~~", "Obdator: ");
            if (_downloadRequest != null)
            {
                if (_downloadRequest.DownloadStatus == (int)DownloadStatus.Pending)
                {
                    DownloadListModel.Instance.Pause(_downloadRequest);
                    DownloadListModel.Instance.SynchronizeDownloadingInfo();
                }
                else if (_downloadRequest.DownloadStatus == (int)DownloadStatus.Paused)
                {
                    DownloadListModel.Instance.Resume(_downloadRequest);
                    DownloadListModel.Instance.SynchronizeDownloadingInfo();
                }
            }
        }

        private void _Show(DownloadRequest downloadRequest)
        {
            _title.text = downloadRequest.Title;
            _downloadSpeed.text = downloadRequest.DownloadSpeedStr;
            // Avoids dividing by zero for a request whose total size is 0. Otherwise the division
            // is done in double, so 250 of 1000 bytes gives 0.25.
            if (downloadRequest.TotalSize == 0)
            {
                _progress.Progress = 0;

            }
            else
            {

                _progress.Progress = (float)((double)downloadRequest.DownloadedSize / downloadRequest.TotalSize);
            }
            _size.text = Formatter.GetFileSizeString(downloadRequest.TotalSize);
            _leftTime.text = downloadRequest.RequiredTimeStr;
            Texture texture = SpriteManager.Instance.GetTexture(downloadRequest.ThumbnailUrl);
            if (null != texture)
            {
                Texture2D texture2D = texture as Texture2D;
                _thumbnail.sprite = Sprite.Create(texture2D, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            }

            // Succeeded hides both buttons and clears the speed text; Paused shows only the resume
            // button; every other status shows only the pause button.
            if (downloadRequest.DownloadStatus == (int)DownloadStatus.Succeeded)
            {
                _resumeDownloadBtn.gameObject.SetActive(false);
                _pauseDownloadBtn.gameObject.SetActive(false);
                _downloadSpeed.text = string.Empty;
            }
            else if (downloadRequest.DownloadStatus == (int)DownloadStatus.Paused)
            {
                _resumeDownloadBtn.gameObject.SetActive(true);
                _pauseDownloadBtn.gameObject.SetActive(false);
            }
            else
            {
                _resumeDownloadBtn.gameObject.SetActive(false);
                _pauseDownloadBtn.gameObject.SetActive(true);
            }
            // Stored only after the row shows the request; OnTextureLoaded and OnClick read it.
            _downloadRequest = downloadRequest;
        }

        /// <summary>
        /// Each path must exist under this object and carry the named component; otherwise Find or
        /// GetComponent returns null and the calls that follow throw.
        /// </summary>
        private void _Init()
        {
            Transform transform = this.transform;
            _thumbnail = transform.Find("Thumbnail").GetComponent<Image>();
            _title = transform.Find("Title").GetComponent<Text>();
            _size = transform.Find("Size").GetComponent<Text>();
            _progress = transform.Find("Progress").GetComponent<LauncherDownloadProgressUI>();
            _downloadSpeed = transform.Find("Speed").GetComponent<Text>();
            _resumeDownloadBtn = transform.Find("DownloadStateBtn/ResumeDownloadBtn").GetComponent<Button>();
            _pauseDownloadBtn = transform.Find("DownloadStateBtn/PauseDownloadBtn").GetComponent<Button>();
            _leftTime = transform.Find("LeftTime").GetComponent<Text>();
        }
    }
}
