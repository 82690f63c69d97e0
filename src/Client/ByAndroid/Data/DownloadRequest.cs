/*
 * Holds a snapshot of one download's state copied from a Java object, and derives a progress
 * fraction from the sizes and status. A null object leaves every field at its default, which gives
 * a progress of 0.
 */
using UnityEngine;
using Client.ByAndroid.Bridge;
using Client.ByAndroid.Message;
using Client.Util;

namespace Client.ByAndroid.Data
{
    public class DownloadRequest
    {
        /// <summary>
        /// These are status codes as returned by getDownloadStatus; within this class, only
        /// COMPLETED changes how progress is computed.
        /// </summary>
        public const int DOWNLOAD_STATUS_PENDING = 1;
        public const int DOWNLOAD_STATUS_PAUSE = 4;
        public const int DOWNLOAD_STATUS_COMPLETED = 8;

        public long RemoteId { get; private set; }
        public long DownloadId { get; private set; }
        public string Title { get; private set; }
        public long TotalSize { get; private set; }
        public string ThumbnailUrl { get; private set; }
        public float DownloadSpeed { get; private set; }
        public string DownloadSpeedStr { get; private set; }
        public string RequiredTimeStr { get; private set; }
        public long DownloadedSize { get; private set; }
        /// <summary>
        /// Unlike the other fields, this one can be set from outside, so a caller can mark a
        /// request completed and make DownloadProgress report 1.
        /// </summary>
        public int DownloadStatus { get; set; }

        public float DownloadProgress
        {
            get
            {
                if (DownloadStatus == DOWNLOAD_STATUS_COMPLETED)
                {
                    return 1.0f;
                }
                else if (TotalSize != 0)
                {
                    // The division is done in double so it is not integer division: 250 of 1000
                    // bytes gives 0.25, and a downloaded size above the total is clamped to 1.
                    return Mathf.Clamp01((float) (1.0*DownloadedSize/TotalSize));
                }
                else
                {
                    // A zero TotalSize, as after a null source object, yields 0 instead of a
                    // division by zero.
                    return 0.0f;
                }
            }
        }

        public DownloadRequest(AndroidJavaObject downloadRequestObject)
        {
            if (downloadRequestObject != null)
            {
                RemoteId = downloadRequestObject.Call<long>("getRemoteId");
                LogUtil.LogWithPrefix("RemoteId: " + RemoteId);
                DownloadId = downloadRequestObject.Call<long>("getDownloadId");
                LogUtil.LogWithPrefix("DownloadId: " + DownloadId);
                Title = downloadRequestObject.Call<string>("getTitle");
                LogUtil.LogWithPrefix("Title: " + Title);
                TotalSize = downloadRequestObject.Call<long>("getTotalSize");
                ThumbnailUrl = downloadRequestObject.Call<string>("getThumbnailUrl");
                DownloadedSize = downloadRequestObject.Call<long>("getDownloadedSize");
                DownloadSpeedStr = downloadRequestObject.Call<string>("getDownloadSpeedStr");
                DownloadStatus = downloadRequestObject.Call<int>("getDownloadStatus");
                LogUtil.LogWithPrefix("DownloadStatus:" + DownloadStatus);
                RequiredTimeStr = downloadRequestObject.Call<string>("getRequiredTimeStr");
            }
            else
            {
                LogUtil.LogWithPrefix("downloadRequestObject is null!~~~~~~~~~~~~");
            }
        }
    }
}
