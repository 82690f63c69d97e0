/*
 * Keeps the list of download requests in two forms, as DownloadRequest wrappers for the UI and as
 * the Java list they were read from, with both in the same order so that an index in one names the
 * same entry in the other. SetData rebuilds the wrappers from a whole Java list,
 * OnReceiveDownloadRequest appends one entry to both, and SynchronizeDownloadingInfo hands the
 * Java list to the native side through UnityAndroidBridge; a list passed to
 * OnSynchronizeDownloadingInfo goes through SetData again. Pages, page counts and the pending
 * count come from scanning the wrappers by DownloadStatus, and Pause, Resume and
 * BatchDownloadState change a status in the wrapper, in the Java entry and natively.
 */
using System;
using Client.ByAndroid.Data;
using System.Collections.Generic;
using Client.UI.Data;
using UnityEngine;
using System.Collections;
using Client.ByAndroid.Bridge;
using Client.Util;
namespace Client.UI.Model
{
    public class DownloadListModel
    {
        /// <summary>
        /// Raised by SetData after a rebuild, and only for non-null input; OnReceiveDownloadRequest
        /// raises ReceiveDownloadRequestCallBack instead.
        /// </summary>
        public Action OnDataChanged;
        /// <summary>
        /// Shared instance used by the download item views; the public constructor still allows
        /// other instances, each with its own lists.
        /// </summary>
        public static DownloadListModel Instance = new DownloadListModel();

        public Action ReceiveDownloadRequestCallBack;

        /// <summary>
        /// Holds the wrappers in the same order as the entries of _cachedDownloadRequestList.
        /// Pause, Resume and BatchDownloadState depend on that order to reach the matching Java
        /// entry by index.
        /// </summary>
        private List<DownloadRequest> _downloadRequestList = new List<DownloadRequest>();

        /// <summary>
        /// Holds the Java list that was last received or built here. It stays null until SetData or
        /// OnReceiveDownloadRequest supplies or creates one; while it is null, status changes are
        /// not written into Java entries and no sync is sent.
        /// </summary>
        private AndroidJavaObject _cachedDownloadRequestList = null;
        public DownloadListModel()
        {
        }

        /// <summary>
        /// Replaces the whole wrapper list with one wrapper per entry of the Java list, read
        /// through its size and get methods, and keeps the Java list for later index lookups. A
        /// null list leaves everything as it was and raises no event; an empty list clears the
        /// wrappers and still raises OnDataChanged.
        /// </summary>
        public void SetData(AndroidJavaObject data)
        {
            if (data != null)
            {
                _cachedDownloadRequestList = data;
                _downloadRequestList.Clear();
                int size = data.Call<int>("size");
                LogUtil.LogWithPrefix("DownloadListModel SetData Count: " + size, "Obdator: ");
                for (int index = 0; index < size; index ++ )
                {
                    AndroidJavaObject downloadRequestObj = data.Call<AndroidJavaObject>("get", index);

                    DownloadRequest downloadRequest = new DownloadRequest(downloadRequestObj);
                    _downloadRequestList.Add(downloadRequest);
                }
                if (OnDataChanged != null)
                {
                    LogUtil.LogWithPrefix("DownloadListModel OnDataChanged", "Obdator: ");
                    OnDataChanged();
                }
            }
        }

        /// <summary>
        /// Sends the cached Java list, including any statuses written into its entries, to the
        /// native side; does nothing before a list has been received or created.
        /// </summary>
        public void SynchronizeDownloadingInfo()
        {
            if (_cachedDownloadRequestList != null)
            {
                UnityAndroidBridge.QueryDownloadDetailInfo(_cachedDownloadRequestList);
            }
        }

        /// <summary>
        /// Appends one Java entry to both the Java list and the wrappers so their indexes stay
        /// matched, creating a java.util.ArrayList first if none is cached yet. A null entry only
        /// logs.
        /// </summary>
        public void OnReceiveDownloadRequest(AndroidJavaObject data)
        {
            if (data != null)
            {
                LogUtil.LogWithPrefix("OnReceiveDownloadRequest data Valid", "Obdator: ");
                if (_cachedDownloadRequestList == null)
                {
                    _cachedDownloadRequestList = new AndroidJavaObject("java.util.ArrayList");
                }
                if (_cachedDownloadRequestList != null)
                {
                    _cachedDownloadRequestList.Call<bool>("add", data);

                    DownloadRequest downloadRequest = new DownloadRequest(data);
                    _downloadRequestList.Add(downloadRequest);
                    LogUtil.LogWithPrefix("DownloadRequest Received: " + downloadRequest.RemoteId, "Obdator: ");
                }
                if (ReceiveDownloadRequestCallBack != null)
                {
                    ReceiveDownloadRequestCallBack();
                }
            }
            else
            {
                LogUtil.LogWithPrefix("OnReceiveDownloadRequest data is NULL", "Obdator: ");
            }
        }

        public void OnSynchronizeDownloadingInfo(AndroidJavaObject data)
        {
            SetData(data);
        }

        /// <summary>
        /// Finds the first wrapper whose RemoteId equals videoID, whatever its status, and reports
        /// that wrapper's progress; when none matches, downloadProgress is 0 and the result is
        /// false.
        /// </summary>
        public bool IsInDownloadList(long videoID, out float downloadProgress)
        {
            LogUtil.LogWithPrefix("IsInDownloadList:" + videoID, "Obdator: ");
            downloadProgress = 0;
            DownloadRequest downloadRequest = _downloadRequestList.Find(dr=>
                {
                    return dr.RemoteId == videoID;
                });

            if (downloadRequest != null)
            {
                downloadProgress = downloadRequest.DownloadProgress;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Yields one page of the requests whose status is anything but Succeeded, counted in list
        /// order. With pageIndex 1 and three per page, start is 3 and end is 6, so the fourth to
        /// sixth unfinished requests are yielded; the whole list is still scanned after the page is
        /// full.
        /// </summary>
        public IEnumerator<DownloadRequest> GetDownloadingEnumerator(int pageIndex, int numPerPage = 3)
        {
            int startIndex = numPerPage * pageIndex;
            int endIndex = numPerPage * (pageIndex + 1);
            int counter = 0;
            for (int index = 0; index < _downloadRequestList.Count; index ++ )
            {
                if (_downloadRequestList[index].DownloadStatus != (int)DownloadStatus.Succeeded)
                {
                    if (counter >= startIndex && counter < endIndex)
                    {
                        yield return _downloadRequestList[index];
                    }
                    ++counter;
                }
            }
        }

        /// <summary>
        /// Pages the same way as GetDownloadingEnumerator, but counts only Succeeded requests.
        /// </summary>
        public IEnumerator<DownloadRequest> GetDownloadedEnumerator(int pageIndex, int numPerPage = 3)
        {
            int startIndex = numPerPage * pageIndex;
            int endIndex = numPerPage * (pageIndex + 1);
            int counter = 0;
            for (int index = 0; index < _downloadRequestList.Count; index++)
            {
                if (_downloadRequestList[index].DownloadStatus == (int)DownloadStatus.Succeeded)
                {
                    if (counter >= startIndex && counter < endIndex)
                    {
                        yield return _downloadRequestList[index];
                    }
                    ++counter;
                }
            }
        }

        public int GetDownloadedPageCount(int numPerPage = 3)
        {
            int totalCount = 0;
            for (int index = 0; index < _downloadRequestList.Count; index++)
            {
                if (_downloadRequestList[index].DownloadStatus == (int)DownloadStatus.Succeeded)
                {
                    ++totalCount;
                }
            }
            // Rounds the count up to whole pages: 7 finished requests at 3 per page give (7 + 2) /
            // 3 = 3, and no finished requests give 0.
            return (totalCount + numPerPage - 1) / numPerPage;
        }

        /// <summary>
        /// Counts every request that has not Succeeded, paused and pending alike, and rounds up to
        /// pages as GetDownloadedPageCount does.
        /// </summary>
        public int GetDownloadingPageCount(int numPerPage = 3)
        {
            int totalCount = 0;
            for (int index = 0; index < _downloadRequestList.Count; index++)
            {
                if (_downloadRequestList[index].DownloadStatus != (int)DownloadStatus.Succeeded)
                {
                    ++totalCount;
                }
            }
            return (totalCount + numPerPage - 1) / numPerPage;
        }

        /// <summary>
        /// Counts only Pending requests; BatchDownloadState uses this count to choose between
        /// pausing and resuming.
        /// </summary>
        public int GetPendingItemCount()
        {
            int pendingCount = 0;
            for (int index = 0; index < _downloadRequestList.Count; index++)
            {
                if (_downloadRequestList[index].DownloadStatus == (int)DownloadStatus.Pending)
                {
                    ++pendingCount;
                }
            }
            return pendingCount;
        }

        /// <summary>
        /// Marks the request Paused in three places, in this order: the wrapper, the Java entry at
        /// the wrapper's index in the cached list, and the native downloader by DownloadId. When
        /// the wrapper is not in the list or no Java list is cached, only the wrapper and the
        /// native side are updated.
        /// </summary>
        public void Pause(DownloadRequest downloadRequest)
        {
            if (downloadRequest != null)
            {
                // Local
                downloadRequest.DownloadStatus = (int)DownloadStatus.Paused;
                int index = _downloadRequestList.IndexOf(downloadRequest);
                if (index != -1 && _cachedDownloadRequestList != null)
                {
                    AndroidJavaObject downloadRequestObj = _cachedDownloadRequestList.Call<AndroidJavaObject>("get", index);
                    downloadRequestObj.Call("setDownloadStatus", (int)DownloadStatus.Paused);
                }
                // Native
                UnityAndroidBridge.Pause(downloadRequest.DownloadId);
            }
        }

        /// <summary>
        /// Works like Pause, but sets the request back to Pending in the wrapper, in the Java entry
        /// and natively.
        /// </summary>
        public void Resume(DownloadRequest downloadRequest)
        {
            if (downloadRequest != null)
            {
                // Local
                downloadRequest.DownloadStatus = (int)DownloadStatus.Pending;
                int index = _downloadRequestList.IndexOf(downloadRequest);
                if (index != -1 && _cachedDownloadRequestList != null)
                {
                    AndroidJavaObject downloadRequestObj = _cachedDownloadRequestList.Call<AndroidJavaObject>("get", index);
                    downloadRequestObj.Call("setDownloadStatus", (int)DownloadStatus.Pending);
                }
                // Native
                UnityAndroidBridge.Resume(downloadRequest.DownloadId);
            }
        }

        /// <summary>
        /// Toggles every download at once. If any request is Pending, all Pending ones are paused;
        /// otherwise all Paused ones are resumed. The changed ids go to the native side in a single
        /// list, and requests in other states are left alone. With an empty list the resume branch
        /// runs and Resume receives an empty id list.
        /// </summary>
        public void BatchDownloadState()
        {
            List<long> idList = new List<long>();
            if (GetPendingItemCount() > 0)
            {
                for (int index = 0; index < _downloadRequestList.Count; index ++ )
                {
                    if (_downloadRequestList[index].DownloadStatus == (int)DownloadStatus.Pending)
                    {
                        _downloadRequestList[index].DownloadStatus = (int)DownloadStatus.Paused;
                        if (_cachedDownloadRequestList != null)
                        {
                            // The same loop index serves both lists, which is correct only while
                            // they are in the same order.
                            AndroidJavaObject downloadRequestObj = _cachedDownloadRequestList.Call<AndroidJavaObject>("get", index);
                            downloadRequestObj.Call("setDownloadStatus", (int)DownloadStatus.Paused);
                        }
                        idList.Add(_downloadRequestList[index].DownloadId);
                    }
                }
                UnityAndroidBridge.Pause(idList);
            }
            else
            {
                for (int index = 0; index < _downloadRequestList.Count; index++)
                {
                    if (_downloadRequestList[index].DownloadStatus == (int)DownloadStatus.Paused)
                    {
                        _downloadRequestList[index].DownloadStatus = (int)DownloadStatus.Pending;
                        if (_cachedDownloadRequestList != null)
                        {
                            AndroidJavaObject downloadRequestObj = _cachedDownloadRequestList.Call<AndroidJavaObject>("get", index);
                            downloadRequestObj.Call("setDownloadStatus", (int)DownloadStatus.Pending);
                        }
                        idList.Add(_downloadRequestList[index].DownloadId);
                    }
                }
                UnityAndroidBridge.Resume(idList);
            }
        }
    }
}
