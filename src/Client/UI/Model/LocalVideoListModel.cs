/*
 * Pages through the locally stored videos, eight per page, taking the count and each video from
 * ApplicationModel, and lays each page out as a grid of two rows by four columns. PlayVideo loads
 * the chosen local file and switches the scene by the cinema mode that follows from the load
 * result.
 */
using System.Collections.Generic;
using Client.UI.Data;
using UnityEngine;
using System.Collections;
using Client.ByAndroid.Data;
namespace Client.UI.Model
{
    public class LocalVideoListModel : VideoListModel
    {
        private readonly int VIDEO_NUM_EACH_PAGE = 8;
    
        public LocalVideoListModel()
        {
        }

        /// <summary>
        /// Rounds up to whole pages: 17 videos give (17 - 1) / 8 + 1 = 3 pages, and a count of zero
        /// or less gives 0.
        /// </summary>
        public override int GetTotalPageNum()
        {
            if (ApplicationModel.VideoCount <= 0)
            {
                return 0;
            }
            return (ApplicationModel.VideoCount - 1) / VIDEO_NUM_EACH_PAGE + 1;
        }

        /// <summary>
        /// Yields eight slot bounds in row-major order, the same for every page because page is not
        /// read. Each slot is 0.25 wide and 0.5 high. The 1.2 and -0.53 factors spread the centres,
        /// so column 0 sits at x -0.45 and column 3 at 0.45, and row 0 at y 0.1325 sits above row 1
        /// at -0.1325.
        /// </summary>
        public override IEnumerator<Bounds> GetBoundsEnumerator(int page)
        {
            int rowNum = 2;
            int colNum = 4;
            float width = 1.0f / colNum;
            float height = 1.0f / rowNum;
            Bounds[] bounds = new Bounds[rowNum * colNum];
            int boundIndex = 0;
            for (int row = 0; row < rowNum; ++row)
            {
                for (int col = 0; col < colNum; ++col)
                {
                    float x = (col * width + width / 2 - 0.5f) * 1.2f;
                    float y = (row * height + height / 2 - 0.5f) * -0.53f;
                    bounds[boundIndex] = new Bounds(new Vector3(x, y), new Vector3(width, height));
                    ++boundIndex;
                }
            }

            for (int index = 0; index < bounds.Length; ++index)
            {
                yield return bounds[index];
            }
        }

        /// <summary>
        /// Yields nothing for a page outside 0 to GetTotalPageNum() - 1. For page 2 of 17 videos
        /// the range runs from 16 up to min(24, 17) = 17, so the last page holds one video.
        /// </summary>
        public override IEnumerator<Video> GetVideoEnumerator(int page)
        {
            Util.LogUtil.LogWithPrefix("GetVideoEnumerator Page: " + page, "Obdator: ");
            int totalPageNum = GetTotalPageNum();
            Util.LogUtil.LogWithPrefix("TotalPageNum: " + totalPageNum, "Obdator: ");
            if (page >= 0 && page < totalPageNum)
            {
                int startVideoIndex = page * VIDEO_NUM_EACH_PAGE;
                Util.LogUtil.LogWithPrefix("ApplicationModel VideoCount: " + ApplicationModel.VideoCount, "Obdator: ");
                int endVideoIndex = Mathf.Min((page + 1) * VIDEO_NUM_EACH_PAGE, ApplicationModel.VideoCount);
                for (int videoIndex = startVideoIndex; videoIndex < endVideoIndex; ++videoIndex)
                {
                    yield return ApplicationModel.FindLocalVideoData(videoIndex);

                }
            }
        }

        /// <summary>
        /// Returns false without loading when no local video is found for the index. Otherwise the
        /// load result is stored in m_videoType before the cinema mode is updated and the scene is
        /// loaded.
        /// </summary>
        public override bool PlayVideo(int videoIndex)
        {
            Video videoData = ApplicationModel.FindLocalVideoData(videoIndex);
            if (videoData != null)
            {
                int result = ApplicationModel.loadVideo(videoData.LocalPath);
                ApplicationModel.m_videoType = result;
                ApplicationModel.UpdateCinemaMode();
                ApplicationModel.LoadSceneByCinemaMode();
                return true;
            }
            return false;
        }
    }
}
