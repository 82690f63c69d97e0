/*
 * Base for the video list models, with empty defaults: no pages, no videos or bounds, and false
 * for playing, clicks and emptiness, so a subclass overrides only what it supports.
 * VideoListModelManager holds one of these and swaps in a LocalVideoListModel or
 * OnlineVideoListModel.
 */
using Client.UI.Data;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Client.ByAndroid.Data;
namespace Client.UI.Model
{
    public class VideoListModel
    {
        public VideoListModel()
        {
        }

        public virtual int GetTotalPageNum()
        {
            return 0;
        }

        public virtual IEnumerator<Video> GetVideoEnumerator(int page)
        {
            yield break;
        }

        public virtual IEnumerator<Bounds> GetBoundsEnumerator(int page)
        {
            yield break;
        }

        public virtual bool PlayVideo(int videoIndex)
        {
            return false;
        }

        public virtual bool OnContentItemClick(ContentItem contentItem, int from = 0)
        {
            return false;
        }

        public virtual void PreLoadMoreData()
        {
        }

        public virtual bool IsMainContentEmpty()
        {
            return false;
        }
    }
}
