/*
 * Shows the video launcher's grid a page at a time, using two LauncherPageUI children in turn: the
 * page index modulo 2 picks which one is visible. PrevPage, NextPage and the video-list callbacks
 * all end in _OnShow, which shows the page, sets the shared LauncherControllButtonUI page buttons,
 * and asks the video list model to preload more once the last known page is reached. Texture-load
 * callbacks from SpriteManager are routed to the visible page only. The handlers are set by plain
 * assignment, so each replaces whatever handler the manager held before.
 */
using UnityEngine;

using Client.ByAndroid.Data;
using Client.UI.Model;
using Client.Controller;
using Client.Util;

namespace Client.UI.View
{
    public class LauncherContentUI : MonoBehaviour
    {
        public static LauncherContentUI Instance { get; private set; }

        private const string TAG_PREFIX = "Arlo: ";

        private int _currentPageIndex;
        /// <summary>
        /// Holds exactly two pages, found in _InitGameObject as children named "Page0" and "Page1".
        /// </summary>
        private LauncherPageUI[] _pages;

        private string pagePrefix = "Page";
        /// <summary>
        /// Videos per page, used to turn a slot on the current page into an index in the whole
        /// list.
        /// </summary>
        private int VIDEO_NUM_EACH_PAGE = 8;

        void Awake()
        {
            // The pages are looked up before Instance is published, so other components never see
            // an instance without pages.
            this._InitGameObject();
            Instance = this;
        }

        void Start()
        {
            _currentPageIndex = 0;
            // Subscribing in Start rather than Awake means the first _OnShow below already sees
            // the handlers in place.
            VideoListModelManager.Instance.OnDataChanged = this.OnVideoListModelChanged;
            VideoListModelManager.Instance.OnMoreDataReceived = this.OnMoreDataReceived;
            this._OnShow();
        }

        void OnEnable()
        {
            SpriteManager.Instance.OnTextureLoaded = this.OnTextureLoaded;
        }

        void OnDisable()
        {
            // Clears the sprite callback only if it still points here, so a handler set since by
            // another view is left alone.
            if (SpriteManager.Instance.OnTextureLoaded == this.OnTextureLoaded)
            {
                SpriteManager.Instance.OnTextureLoaded = null;
            }
        }

        void OnDestroy()
        {
            // The manager's handlers are released only while they still point here.
            if (VideoListModelManager.Instance.OnDataChanged == this.OnVideoListModelChanged)
            {
                VideoListModelManager.Instance.OnDataChanged = null;
                VideoListModelManager.Instance.OnMoreDataReceived = null;
            }
            Instance = null;
        }

        void Update()
        {

        }

        public bool Visible
        {
            get { return this.gameObject.activeInHierarchy; }
        }

        public void Show(bool isShow)
        {
            this.gameObject.SetActive(isShow);
        }

        public void PrevPage()
        {
            // Clamped at zero; there is no upper clamp here, so the next button's interactable
            // state from _OnShow is what keeps the index within the known pages.
            _currentPageIndex -= 1;
            if (_currentPageIndex < 0) { _currentPageIndex = 0; }
            this._OnShow();
        }

        public void NextPage()
        {
            _currentPageIndex += 1;
            this._OnShow();
        }

        public void PlayVideo(int uiIndex)
        {
            // Example: page 2, slot 3 gives 2 * 8 + 3 = 19.
            int videoIndex = _currentPageIndex * VIDEO_NUM_EACH_PAGE + uiIndex;
            VideoListModelManager.Instance.GetVideoListModel().PlayVideo(videoIndex);
        }

        public void OnVideoListModelChanged()
        {
            // Changes that arrive while hidden are dropped; the view is not refreshed until
            // something calls _OnShow again.
            if(this.gameObject.activeInHierarchy)
            {
                LogUtil.LogWithPrefix("LauncherContentUI OnVideoListModelChanged!", TAG_PREFIX);
                _currentPageIndex = 0;
                this._OnShow();
            }
        }
        public void OnMoreDataReceived()
        {
            LogUtil.LogWithPrefix("OnMoreDataReceived", TAG_PREFIX);
            // With an empty main content the whole page is redrawn; otherwise the visible page
            // stays as it is and only the buttons and preloading are updated for the new total.
            if (VideoListModelManager.Instance.GetVideoListModel().IsMainContentEmpty())
            {
                LogUtil.LogWithPrefix("Main Content Empty!", TAG_PREFIX);
                this._OnShow();
            }
            else
            {
                LogUtil.LogWithPrefix("MainContent is not Empty!", TAG_PREFIX);
                var controlButtonUI = LauncherControllButtonUI.Instance;
                if (null != controlButtonUI)
                {
                    int totalPage = VideoListModelManager.Instance.GetVideoListModel().GetTotalPageNum();
                    LogUtil.LogWithPrefix(string.Format("_currentPageIndex:{0}, totalPage:{1}",
                    _currentPageIndex.ToString(), totalPage.ToString()), TAG_PREFIX); 
                    controlButtonUI.EnablePrevButton(_currentPageIndex > 0);
                    controlButtonUI.EnableNextButton(_currentPageIndex < totalPage - 1);
                }
                
                if (_currentPageIndex >= VideoListModelManager.Instance.GetVideoListModel().GetTotalPageNum() -1)
                {
                    VideoListModelManager.Instance.GetVideoListModel().PreLoadMoreData();
                }
            }
        }

        public void OnTextureLoaded(string url, Texture texture)
        {
            LogUtil.LogWithPrefix("LauncherContentUI OnSpriteLoaded url:" + url, TAG_PREFIX);
            // Only the visible page gets the texture; the hidden page is redrawn by _OnShow when
            // it becomes current.
            this._pages[this._currentPageIndex % 2].OnTextureLoaded(url, texture);
        }

        private void _InitGameObject()
        {
            _pages = new LauncherPageUI[2];
            for (int i=0; i<_pages.Length; i++)
            {
                Transform tra = this.transform.Find(pagePrefix+i.ToString());
                _pages[i] = tra.GetComponent<LauncherPageUI>();
            }
        }

        private void _OnShow()
        {
            // Both pages get the same index; the hidden one is shown with false. Example: index 3
            // shows _pages[1] and hides _pages[0].
            this._pages[_currentPageIndex % 2].Show(true, _currentPageIndex);
            this._pages[(_currentPageIndex + 1) % 2].Show(false, _currentPageIndex);
            var controlButtonUI = LauncherControllButtonUI.Instance;
            // The button bar may not have run Awake yet, in which case its buttons are simply not
            // updated here.
            if (null != controlButtonUI)
            {
                controlButtonUI.EnablePrevButton(_currentPageIndex > 0);
                int lastPageIndex = VideoListModelManager.Instance.GetVideoListModel().GetTotalPageNum()-1;
                LogUtil.LogWithPrefix("totalPageNum:" + lastPageIndex.ToString(), TAG_PREFIX);
                controlButtonUI.EnableNextButton(_currentPageIndex < lastPageIndex);
            }
            // Example: with 3 pages, reaching index 2 asks for more data. With 0 pages the last
            // index is -1, so next stays disabled and a preload is requested at once.
            if (_currentPageIndex >= VideoListModelManager.Instance.GetVideoListModel().GetTotalPageNum() - 1)
            {
                VideoListModelManager.Instance.GetVideoListModel().PreLoadMoreData();
            }
        }
    }

}
