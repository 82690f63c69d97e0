/*
 * Holds one page of content items read from a Java object, together with its grid rows and
 * columns. Items are fetched by index up to getItemCount and built through
 * ContentItem.CreateContentItem, so any entry may be the video subtype.
 */
using System.Collections.Generic;
using Client.Util;
using UnityEngine;

namespace Client.ByAndroid.Data
{
    public class PageItem
    {
        private List<ContentItem> _contentItemList = new List<ContentItem>();
        public int Rows { get; private set; }
        public int Columns { get; private set; }

        public PageItem(AndroidJavaObject data)
        {
            // A null data leaves the page with no items and with Rows and Columns at 0.
            if (data != null)
            {
                LogUtil.LogWithPrefix("PageItem Construct!");
                AndroidJavaObject contentArray = data.Call<AndroidJavaObject>("getItemList");
                int contentCount = data.Call<int>("getItemCount");
                LogUtil.LogWithPrefix("contentCount:" + contentCount);
                for (int i = 0; i < contentCount; i++)
                {
                    AndroidJavaObject contentObj = contentArray.Call<AndroidJavaObject>("get", i);
                    ContentItem item = ContentItem.CreateContentItem(contentObj);
                    _contentItemList.Add(item);
                }
                Rows = data.Call<int>("getRows");
                Columns = data.Call<int>("getColumns");
                LogUtil.LogWithPrefix("Rows:" + Rows);
                LogUtil.LogWithPrefix("Columns:" + Columns);
            }
        }

        /// <summary>
        /// This is an iterator, so the log line and the list reads run only when MoveNext is first
        /// called, not when the method is called.
        /// </summary>
        public IEnumerator<ContentItem> GetContentItemEnumerator()
        {
            LogUtil.LogWithPrefix("_contentItemList:" + _contentItemList.Count);
            for (int i = 0; i < _contentItemList.Count; i++)
            {
                yield return _contentItemList[i];
            }
        }

        public int GetContentType()
        {
            for (int i = 0; i < _contentItemList.Count; i++)
            {
                if (_contentItemList[i] != null)
                {
                    return _contentItemList[i].ContentType;
                }
            }
            // An empty page reports -1, which matches none of the CONTENT_TYPE constants.
            return -1;
        }
    }
}
