/*
 * Holds one response of pages read from a Java object and exposes it page by page: item
 * enumerators over all pages or over one page, a layout choice per page, and the page count.
 * IsValid records whether a source object was given; with null there are no pages and HasLayout
 * and HasMore stay false.
 */
using System.Collections.Generic;
using Client.ByAndroid.Message;
using Client.UI.Layout;
using Client.UI.Model;
using Client.Util;
using UnityEngine;

namespace Client.ByAndroid.Data
{
    public class VideoMainList3DContent
    {
        private List<PageItem> _pageItemList = new List<PageItem>();

        public bool IsValid { get; private set; }
        public bool HasLayout { get; private set; }
        public bool HasMore { get; private set; }

        public VideoMainList3DContent(AndroidJavaObject data)
        {
            if (data != null)
            {
                LogUtil.LogWithPrefix("VideoMainList3DContent is not null");
                AndroidJavaObject pageArray = data.Call<AndroidJavaObject>("getPageItemList");
                int pageCount = data.Call<int>("getPageItemCount");
                LogUtil.LogWithPrefix("pageItemCount:" + pageCount);
                for (int i = 0; i < pageCount; i++)
                {
                    AndroidJavaObject pageObj = pageArray.Call<AndroidJavaObject>("get", i);
                    PageItem pageItem = new PageItem(pageObj);
                    _pageItemList.Add(pageItem);
                }
                // HasLayout decides in GetLayout whether a page gets DefinedLayout, and
                // VideoMainList3DContentData reads HasMore to decide whether more data may be
                // requested.
                HasLayout = data.Call<bool>("isHasLayout");
                HasMore = data.Call<bool>("hasMore");
                LogUtil.LogWithPrefix("HasLayout:" + HasLayout);
                LogUtil.LogWithPrefix("HasMore:" + HasMore);
                LogUtil.LogWithPrefix("VideoMainList3DContent Constructed!");
                // It is set only after every page and both flags have been read without an
                // exception.
                IsValid = true;
            }
            else
            {
                IsValid = false;
                LogUtil.LogWithPrefix("VideoMainList3DContent Contruct data is Null!");
            }
        }

        /// <summary>
        /// Flattens all pages in order: every item of page 0 comes first, then page 1, and so on.
        /// </summary>
        public IEnumerator<ContentItem> GetContentItemEnumerator()
        {
            LogUtil.LogWithPrefix("_pageItemList Count:" + _pageItemList.Count);
            for (int i = 0; i < _pageItemList.Count; i++)
            {
                PageItem pageItem = _pageItemList[i];
                IEnumerator<ContentItem> iterator = pageItem.GetContentItemEnumerator();
                while(iterator.MoveNext())
                {
                    yield return iterator.Current;
                }
            }
        }

        public IEnumerator<ContentItem> GetContentItemEnumerator(int pageIndex)
        {
            LogUtil.LogWithPrefix("GetContentItemEnumerator in VideoMainList3DContent");
            // An index out of range yields an empty sequence instead of throwing.
            if (pageIndex < _pageItemList.Count && pageIndex >= 0)
            {
                LogUtil.LogWithPrefix("GetContentItemEnumerator By pageIndex!");
                PageItem pageItem = _pageItemList[pageIndex];
                IEnumerator<ContentItem> iterator = pageItem.GetContentItemEnumerator();
                while (iterator.MoveNext())
                {
                    yield return iterator.Current;
                }
            }
        }

        /// <summary>
        /// Picks the layout for one page: DefinedLayout when HasLayout is set, otherwise a 2 by 4
        /// ContentLayout unless the page's first item is a resource; resource pages and indexes out
        /// of range get the VideoLayout created here.
        /// </summary>
        public ILayout GetLayout(int pageIndex)
        {
            ILayout layout = new VideoLayout();
            LogUtil.LogWithPrefix("GetContentBoundsEnumerator in VideoMainList3DContent");
            if (pageIndex < _pageItemList.Count && pageIndex >= 0)
            {
                LogUtil.LogWithPrefix("GetContentItemEnumerator By pageIndex!");
                PageItem pageItem = _pageItemList[pageIndex];
                if(HasLayout)
                {
                    LogUtil.LogWithPrefix("**********HasLayout**********");
                    return new DefinedLayout(pageItem);
                }
                else
                {
                    int contentType = pageItem.GetContentType();
                    // Only type 5 is excluded, so video pages (type 6) and empty pages (-1) also
                    // get ContentLayout(2, 4).
                    if (contentType != ContentItem.CONTENT_TYPE_RESOURCE)
                    {
                        LogUtil.LogWithPrefix("ContentLayout");
                        return new ContentLayout(2, 4);
                    }
                }
            }
            return layout;
        }

        public int GetTotalPageNum()
        {
            return _pageItemList.Count;
        }
    }
}
