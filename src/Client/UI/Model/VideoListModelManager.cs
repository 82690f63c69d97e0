/*
 * Holds the video list model the UI reads from and replaces it when the chosen content item
 * changes, starting with a LocalVideoListModel. Choosing an item with ID -1 returns to local
 * videos. Any other item gets an online model built from its cached content, or from null while
 * the bridge is asked for that item's local and remote 3D modules. Content that arrives later is
 * kept in a per-item cache, and the two Action fields tell listeners when the model was replaced
 * or more content was appended.
 */
using System;
using System.Collections.Generic;
using Client.ByAndroid.Bridge;
using Client.ByAndroid.Data;
using UnityEngine;
using Client.UI.Data;
using Client.Util;
namespace Client.UI.Model
{
    public class VideoListModelManager
    {
        /// <summary>
        /// Starts as a local list, so GetVideoListModel returns a model before any item has been
        /// chosen.
        /// </summary>
        private VideoListModel _videoListModel = new LocalVideoListModel();

        public Action OnDataChanged;

        public Action OnMoreDataReceived;

        private static VideoListModelManager _instance = new VideoListModelManager();

        private ContentItem _currentContentItem;

        /// <summary>
        /// Holds content per item. Only OnVideoMainList3DContentLoad adds entries, and lookups use
        /// ContentItem's own key comparison. Nothing here removes an entry, so returning to an item
        /// reuses its content and sends no new requests.
        /// </summary>
        private Dictionary<ContentItem, VideoMainList3DContentData> _cachedResult = new Dictionary<ContentItem, VideoMainList3DContentData>();

        public VideoListModelManager()
        {

        }

        public static VideoListModelManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public VideoListModel GetVideoListModel()
        {
            return _videoListModel;
        }

        /// <summary>
        /// A null item changes nothing. The item becomes current first, so later replies can be
        /// matched against it. For an item that is not cached, the model is built from null at once
        /// and replaced when its content arrives.
        /// </summary>
        public void LoadVideoListModel(ContentItem contentItem)
        {
            if (contentItem != null)
            {
                _currentContentItem = contentItem;
                if (contentItem.ID == -1)
                {
                    _videoListModel = new LocalVideoListModel();
                    if (OnDataChanged != null)
                    {
                        OnDataChanged();
                    }
                }
                else
                {
                    VideoMainList3DContentData videoMainList3DContentData = null;
                    if (!_cachedResult.TryGetValue(contentItem, out videoMainList3DContentData))
                    {
                        UnityAndroidBridge.GetLocalVideo3DModule(contentItem.ID, contentItem.ContentType);
                        UnityAndroidBridge.GetRemoteVideo3DModule(contentItem.ID, contentItem.ContentType);
                    }
                    _videoListModel = new OnlineVideoListModel(videoMainList3DContentData);
                    if (OnDataChanged != null)
                    {
                        OnDataChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Appends a further batch to the item's cached content, using key parsed as a 64-bit
        /// number. If the item is not cached or the key is not numeric, the batch is dropped with a
        /// log line and OnMoreDataReceived still fires. A null item or null data does nothing.
        /// </summary>
        public void OnVideoMoreDataContentLoad(ContentItem contentItem, VideoMainList3DContent data, bool hasMore, string key)
        {
            if (contentItem != null && data != null)
            {
                VideoMainList3DContentData cachedData = null;
                LogUtil.LogWithPrefix("OnVideoMoreDataContentLoad", "Obdator: ");
                if (_cachedResult.ContainsKey(contentItem))
                {
                    cachedData = _cachedResult[contentItem];
                    // append data
                    long keyLong = 0;
                    if (Int64.TryParse(key, out keyLong))
                    {
                        cachedData.AppendContent(data, hasMore, keyLong);
                    }
                    else
                    {
                        LogUtil.LogWithPrefix("OnVideoMoreDataContentLoad key error", "Obdator: ");
                    }
                }
                else
                {
                    LogUtil.LogWithPrefix("OnVideoMoreDataContentLoad not found!", "Obdator: ");
                }
                if (OnMoreDataReceived != null)
                {
                    OnMoreDataReceived();
                }
            }
        }

        /// <summary>
        /// Stores the first content for an item, or replaces the main content of an existing entry
        /// through SetMainContent, which keeps that entry in the cache.
        /// </summary>
        public void OnVideoMainList3DContentLoad(ContentItem contentItem, VideoMainList3DContent data)
        {
            if (contentItem != null && data != null)
            {
                VideoMainList3DContentData cachedData = null;
                LogUtil.LogWithPrefix("OnVideoMainList3DContentLoad", "Obdator: ");
                if (_cachedResult.ContainsKey(contentItem))
                {
                    cachedData = _cachedResult[contentItem];
                    cachedData.SetMainContent(data);
                }
                else
                {
                    cachedData = new VideoMainList3DContentData(contentItem, data);
                    _cachedResult.Add(contentItem, cachedData);
                }

                // The model is switched only while this item is still the chosen one; a late reply
                // for an earlier choice is only cached.
                if (contentItem.Equals(_currentContentItem))
                {
                    _videoListModel = new OnlineVideoListModel(cachedData);
                    if (OnDataChanged != null)
                    {
                        OnDataChanged();
                    }
                }
            }
        }
    }
}
