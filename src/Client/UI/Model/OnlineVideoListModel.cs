/*
 * Adapts one page-based content data object to the video list model, passing page count, per-page
 * layout boxes, per-page videos and more-data requests through to it. A null content makes every
 * query answer as empty: zero pages, no boxes, no videos, and main content reported empty. Videos
 * are built lazily as the enumerator advances.
 */
using Client.ByAndroid.Data;
using Client.UI.Data;
using Client.UI.Layout;
using Client.Util;
using System.Collections.Generic;
using Client.ByAndroid.Bridge;
using UnityEngine;
using Bounds = UnityEngine.Bounds;

namespace Client.UI.Model
{
    public class OnlineVideoListModel : VideoListModel
    {
        private VideoMainList3DContentData _content;
        public OnlineVideoListModel(VideoMainList3DContentData content)
        {
            _content = content;
        }

        public override int GetTotalPageNum()
        {
            if (_content != null)
                return _content.GetTotalPageNum();
            return 0;
        }

        public override IEnumerator<Bounds> GetBoundsEnumerator(int pageIndex)
        {
            if (_content != null)
            {
                // A page whose layout comes back null yields no boxes.
                var layout = _content.GetLayout(pageIndex);
                if (layout != null)
                {
                    var boundsEnumerator = layout.GetBoundsEnumerator();
                    while (boundsEnumerator.MoveNext())
                    {
                        yield return boundsEnumerator.Current;
                    }
                }
            }


        }
        public override IEnumerator<Video> GetVideoEnumerator(int page)
        {
            // Because this is an iterator, this logging and the content lookup only run when the
            // caller first calls MoveNext, not when the method is called.
            LogUtil.LogWithPrefix("GetVideoEnumerator In OnlineVideoListModel!", "Obdator: ");
            if (null != _content)
            {            
                LogUtil.LogWithPrefix("OnlineVideoListModel GetVideoEnumerator!", "Obdator: ");
                var enumerator = _content.GetContentItemEnumerator(page);
                while (enumerator.MoveNext())
                {
                    Video video = _ConstructVideo(enumerator.Current);
                    // The source item is kept on the video, and a duration is read only when that
                    // item is a VideoResItem; any other item type gets 0 milliseconds.
                    video.OnlineContent = enumerator.Current;

                    VideoResItem vri = video.OnlineContent as VideoResItem;
                    video.DurationInMillisecond = null != vri ? vri.Duration : 0;

                    yield return video;
                }
            }



            yield break;
        }

        public override void PreLoadMoreData()
        {
            if (_content != null)
            {
                _content.RequestMoreData();
            }
        }

        /// <summary>
        /// Checks the main content's own page count rather than this model's GetTotalPageNum, and
        /// also treats a missing content or main content as empty.
        /// </summary>
        public override bool IsMainContentEmpty()
        {
            if (_content != null)
            {
                var mainContent = _content.GetMainContent();
                if (mainContent != null)
                {
                    return mainContent.GetTotalPageNum() == 0;
                }

            }

            return true;
        }

        private Video _ConstructVideo(ContentItem contentItem)
        {
            Video video = new Video
            {
                Name = contentItem.Name,
            };

            return video;
        }


    }
}
