/*
 * Pages through one catalog entry: the first response becomes the main content, and further
 * responses requested through UnityAndroidBridge are appended as extra chunks. Global page indexes
 * run through the main content first and then through each chunk in arrival order. GetLayout and
 * GetContentItemEnumerator turn a global index into a chunk and a local page. A request flag and a
 * client message key stored at reset allow at most one request at a time and reject replies whose
 * key is not above that key.
 */
using System.Collections.Generic;
using Client.ByAndroid.Bridge;
using Client.ByAndroid.Message;
using Client.UI.Layout;
using Client.UI.Model;
using Client.Util;

namespace Client.ByAndroid.Data
{
    public class VideoMainList3DContentData
    {
        private const int DEFAULT_PAGE_COUNT = 8;
        private const int SORT_TYPE_NEW_TO_OLD = 2;
        private long _contentId;
        private int _contentType;
        private VideoMainList3DContent _mainContent;
        private List<VideoMainList3DContent> _moreDataList = new List<VideoMainList3DContent>();
        private bool _hasMore = false;
        private bool _isRequestingData = false;
        private long _currentClientMessageKey = 0;

        /// <summary>
        /// mainContent must not be null, because SetMainContent reads its HasMore.
        /// </summary>
        public VideoMainList3DContentData(ContentItem contentItem, VideoMainList3DContent mainContent)
        {
            _contentId = contentItem.ID;
            _contentType = contentItem.ContentType;
            SetMainContent(mainContent);
        }

        /// <summary>
        /// Resets paging: earlier chunks are discarded and any pending request is forgotten. The
        /// current ClientMessageKey is stored, so AppendContent rejects any reply whose key is not
        /// above it.
        /// </summary>
        public void SetMainContent(VideoMainList3DContent mainContent)
        {
            _mainContent = mainContent;
            _moreDataList.Clear();
            _hasMore = _mainContent.HasMore;
            _isRequestingData = false;
            _currentClientMessageKey = MessageHandlerKeyManger.Instance.ClientMessageKey;
            LogUtil.LogWithPrefix("SetMainContent _currentClientMessageKey:" + _currentClientMessageKey);
        }

        /// <summary>
        /// Accepts a reply only while a request is pending and its key is newer than the one
        /// recorded in SetMainContent; anything else is dropped without a change.
        /// </summary>
        public void AppendContent(VideoMainList3DContent content, bool hasMore, long clientKey)
        {
            LogUtil.LogWithPrefix("clientKey: " + clientKey + ", _currentClientMessageKey: " + _currentClientMessageKey);
            if (_isRequestingData && clientKey > _currentClientMessageKey)
            {
                _moreDataList.Add(content);
                _hasMore = hasMore;
                _isRequestingData = false;
            }
         }

        public VideoMainList3DContent GetMainContent()
        {
            return _mainContent;
        }

        public void RequestMoreData()
        {
            // Skips the call while a request is pending or after a reply reported no more data, so
            // repeated calls send at most one request until AppendContent accepts a reply.
            if (!_isRequestingData && _hasMore)
            {
                // Passes SortContent together with the page count and sort type: the
                // LastUpdateTime of the last item in the newest chunk, or an empty string before
                // any chunk has arrived.
                UnityAndroidBridge.GetRemoteVideo3DMoreList(_contentId, _contentType, DEFAULT_PAGE_COUNT, SORT_TYPE_NEW_TO_OLD, SortContent);
                _isRequestingData = true;
            }
        }

        public string SortContent
        {
            get
            {
                if (_moreDataList.Count > 0)
                {
                    // Walks the whole enumerator to reach the last item of the newest chunk; if
                    // that chunk has no items, the result is also an empty string.
                    VideoMainList3DContent finalContent = _moreDataList[_moreDataList.Count - 1];
                    ContentItem item = null;
                    var enumerator = finalContent.GetContentItemEnumerator();
                    while (enumerator.MoveNext())
                    {
                        item = enumerator.Current;
                    }
                    if (item != null)
                    {
                        return item.LastUpdateTime.ToString();
                    }
                }
                return string.Empty;
            }
        }

        public int GetTotalPageNum()
        {
            int pageNum = 0;
            pageNum += (_mainContent == null ? 0 : _mainContent.GetTotalPageNum());
            for (int i = 0; i < _moreDataList.Count; i++)
            {
                pageNum += (_moreDataList[i] == null ? 0 : _moreDataList[i].GetTotalPageNum());
            }
            return pageNum;
        }

        public ILayout GetLayout(int pageIndex)
        {
            // Example with a main content of 3 pages and chunks of 2 and 2 pages: index 4 becomes
            // local page 1 of the first chunk. Index 7 passes every chunk and returns null, as
            // does any negative index.
            if (pageIndex >= 0)
            {
                int curPageNum = _mainContent.GetTotalPageNum();
                if (pageIndex < curPageNum)
                {
                    return _mainContent.GetLayout(pageIndex);
                }
                pageIndex -= curPageNum;
                for (int i = 0; i < _moreDataList.Count; i++)
                {
                    int pageNum = _moreDataList[i].GetTotalPageNum();
                    if (pageIndex < pageNum)
                    {
                        // Appended chunks always get a 2 by 4 ContentLayout, whatever their own
                        // HasLayout says.
                        return new ContentLayout(2, 4);
                    }
                    pageIndex -= pageNum;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same index mapping as GetLayout, so a page's items and its layout come from the
        /// same chunk; an index out of range yields no items.
        /// </summary>
        public IEnumerator<ContentItem> GetContentItemEnumerator(int pageIndex)
        {
            if (pageIndex >= 0)
            {
                int mainContentPageCount = _mainContent.GetTotalPageNum();
                if (pageIndex < mainContentPageCount)
                {
                    IEnumerator<ContentItem> itr = _mainContent.GetContentItemEnumerator(pageIndex);
                    while (itr.MoveNext())
                    {
                        yield return itr.Current;
                    }
                   yield break;
                }
                pageIndex -= mainContentPageCount;
                for (int i = 0; i < _moreDataList.Count; i++)
                {
                    int contentPageCount = _moreDataList[i].GetTotalPageNum();
                    if (pageIndex < contentPageCount)
                    {
                        IEnumerator<ContentItem> itr = _moreDataList[i].GetContentItemEnumerator(pageIndex);
                        while (itr.MoveNext())
                        {
                            yield return itr.Current;
                        }
                        yield break;
                    }
                    pageIndex -= contentPageCount;
                }
            }
        }
    }
}
