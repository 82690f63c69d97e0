/*
 * Shows the launcher's state panel with a download button and a "new download" mark. The mark is
 * driven by the static NeedShowMsgImage flag. A download request callback sets the flag, but only
 * while the panel is enabled, because OnEnable and OnDisable register and clear it. Clicking the
 * button clears the flag and hands over to the download UI. Awake must look up the children before
 * adding listeners and building the bounds, and Start then places the button with
 * MathSurfaceLocater. Update also polls the download model for progress on a Counter built with 2.
 */
using System.Collections.Generic;
using Client.ByAndroid.Bridge;
using Client.UI.Model;
using Client.Util;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI.View
{
    public class LauncherStateUI : MonoBehaviour
    {
        /// <summary>
        /// Set at the end of Awake, so it stays null until this component has woken.
        /// </summary>
        public static LauncherStateUI Instance { get; private set; }
        /// <summary>
        /// Static, so the mark survives this panel being hidden and re-shown.
        /// </summary>
        public static bool NeedShowMsgImage { get; private set; } = false;
        private Transform _t;

        /// <summary>
        /// Each frame adds deltaTime. When Increase returns true, the download info is synced and
        /// the counter is reset.
        /// </summary>
        private Counter _queryDownloadInfoCounter = new Counter(2);

        private Button _downloadButton;
        private GameObject _newDownloadMsgImageGo;

        private Bounds[] _boundArray;
        private GameObject _launcherUIObj;

        private void Awake()
        {
            _InitGameObject();
            _AddListeners();
            _ConstructLocaters();

            Instance = this;
        }

        private void OnEnable()
        {
            DownloadListModel.Instance.ReceiveDownloadRequestCallBack = _ReceiveDownloadRequestCallBack;
        }

        private void OnDisable()
        {
            DownloadListModel.Instance.ReceiveDownloadRequestCallBack = null;
        }

        private void Start()
        {
            // Falls back to a scene-wide search for an object named "launcherUI". Show needs it
            // and throws if none is found.
            if (null == _launcherUIObj)
            {
                _launcherUIObj = GameObject.Find("launcherUI");
            }
            _OnShow();
            UnityAndroidBridge.GetVideoDownloadList();
        }

        private void Update()
        {
            if (_queryDownloadInfoCounter.Increase(Time.deltaTime))
            {
                DownloadListModel.Instance.SynchronizeDownloadingInfo();
                _queryDownloadInfoCounter.Reset();
            }
        }

        public void Show(bool isShow)
        {
            gameObject.SetActive(isShow);
            _launcherUIObj.SetActive(isShow);
            // The mark follows NeedShowMsgImage, so a download not yet looked at stays marked.
            _newDownloadMsgImageGo.SetActive(NeedShowMsgImage);
            if (isShow == true)
            {
                UnityAndroidBridge.GetVideoDownloadList();
            }
        }

        private void _OnShow()
        {
            var locaterInstance = MathSurfaceLocater.Instance;
            _newDownloadMsgImageGo.SetActive(NeedShowMsgImage);
            // Pairs each bound with a game object from the two enumerators. Here there is one of
            // each, so the download button goes to the single bound.
            locaterInstance.LocateItems(_boundEnumerator(), _StateGameObjectEnumerator(),false);
        }

        private IEnumerator<Bounds> _boundEnumerator()
        {
            for (int index = 0; index < _boundArray.Length; index++)
            {
                yield return _boundArray[index];
            }
        }

        private IEnumerator<GameObject> _StateGameObjectEnumerator()
        {
            yield return _downloadButton.gameObject;
        }

        private void _InitGameObject()
        {
            _t = transform;
            // The button must be a direct child named "DownloadButton", with the mark image named
            // "NewDownloadMsgImage" under it.
            _downloadButton = _t.Find("DownloadButton").GetComponent<Button>();
            _newDownloadMsgImageGo = _t.Find("DownloadButton/NewDownloadMsgImage").gameObject;
        }

        private void _ConstructLocaters()
        {
            // One bound centred at (-0.9, 0.5, 0) with zero size. It gives only a position for the
            // single download button.
            _boundArray = new Bounds[1];
            _boundArray[0] = new Bounds(new Vector3(-0.9f, 0.5f), Vector3.zero);
        }

        private void _AddListeners()
        {
            _downloadButton.onClick.AddListener(_OnClickDownloadButton);
        }

        private void _OnClickDownloadButton()
        {
            UnityAndroidBridge.GetVideoDownloadList();
            if (null != LauncherDownloadUI.Instance)
            {
                LauncherDownloadUI.Instance.Show(true);
            }

            // Clicking counts as seeing the new download, so the mark is cleared before the panel
            // hides.
            NeedShowMsgImage = false;
            Show(false);
        }

        private void _ReceiveDownloadRequestCallBack()
        {
            LogUtil.LogWithPrefix("Before _ReceiveDownloadRequestCallBack","Obdator: ");

            // Setting the static flag as well as the image keeps the mark visible the next time
            // Show or _OnShow runs.
            NeedShowMsgImage = true;
            _newDownloadMsgImageGo.SetActive(true);
            LogUtil.LogWithPrefix("After _ReceiveDownloadRequestCallBack", "Obdator: ");

        }
    }
}
