/*
 * Wraps one catalog entry read from a Java object. The constructor copies id, name, type,
 * thumbnail, update time and a layout rectangle through getter calls, and CreateContentItem picks
 * the VideoResItem subtype for resource and video types. Equality and hashing use only the pair of
 * ID and ContentType.
 */
using Client.ByAndroid.Bridge;
using Client.ByAndroid.Message;
using Client.UI.Model;
using Client.Util;
using UnityEngine;

namespace Client.ByAndroid.Data
{
    public class ContentItem
    {
        public const int CONTENT_TYPE_MAIN_TAB = 0;
        public const int CONTENT_TYPE_BANNER = 1;
        public const int CONTENT_TYPE_AGGREGATION = 2;
        public const int CONTENT_TYPE_ZONE = 3;
        public const int CONTENT_TYPE_CONTENT_CATEGORY = 4;
        public const int CONTENT_TYPE_RESOURCE = 5;
        public const int CONTENT_TYPE_VIDEO = 6;

        private AndroidJavaObject _layoutObject;

        public long ID { get; private set; }
        public string Name { get; private set; }
        public int ContentType { get; private set; }
        public string ThumbnailUrl { get; private set; }
        public Bounds Bound { get; private set; }
        public long LastUpdateTime { get; private set; }

        /// <summary>
        /// Each getter is called on the Java object in turn, so neither data nor the object
        /// returned by getLayout may be null.
        /// </summary>
        public ContentItem(AndroidJavaObject data)
        {
            ID = data.Call<long>("getId");
            LogUtil.LogWithPrefix("ContentItem getId:" + ID);
            Name = data.Call<string>("getName");
            LogUtil.LogWithPrefix("ContentItem getName:" + Name);
            ContentType = data.Call<int>("getContentType");
            LogUtil.LogWithPrefix("ContentItem getContentType:" + ContentType);
            ThumbnailUrl = data.Call<string>("getThumbnailUrl");
            LogUtil.LogWithPrefix("ContentItem getThumbnailUrl:" + ThumbnailUrl);
            LastUpdateTime = data.Call<long>("getLastUpdateTime");
            LogUtil.LogWithPrefix("ContentItem LastUpdateTime:" + LastUpdateTime);

            _layoutObject = data.Call<AndroidJavaObject>("getLayout");
            LogUtil.LogWithPrefix("After Call getLayout");
            int x = _layoutObject.Call<int>("getX");
            int y = _layoutObject.Call<int>("getY");
            int w = _layoutObject.Call<int>("getW");
            int h = _layoutObject.Call<int>("getH");
            // Unity's Bounds takes a center and a size, so x and y become the center, not a
            // corner: for x=10, y=20, w=4, h=6 the bounds span 8..12 by 17..23, with zero depth.
            Bound = new Bounds(new Vector3(x, y), new Vector3(w, h));
            LogUtil.LogWithPrefix(string.Format("X:{0}, Y:{1}, W:{2}, H:{3}", x, y, w, h));
        }

        /// <summary>
        /// Builds an item with only the two fields that Equals and GetHashCode use; Name,
        /// ThumbnailUrl and LastUpdateTime keep their defaults.
        /// </summary>
        public ContentItem(long id, int contentType)
        {
            ID = id;
            ContentType = contentType;
        }

        public ContentItem(long id, string name, int contentType)
        {
            ID = id;
            Name = name;
            ContentType = contentType;
        }

        public static ContentItem CreateContentItem(AndroidJavaObject data)
        {
            int contentType = data.Call<int>("getContentType");
            // Types 5 and 6 get the subtype; every other value, including unknown ones, becomes a
            // plain ContentItem.
            if (contentType == ContentItem.CONTENT_TYPE_RESOURCE || contentType == ContentItem.CONTENT_TYPE_VIDEO)
            {
                return new VideoResItem(data);
            }
            return new ContentItem(data);
        }

        public virtual void OnClick()
        {
            VideoListModelManager.Instance.LoadVideoListModel(this);
        }

        public override bool Equals(object obj)
        {
            //判断是否为空或者类型不同
            if (obj == null || GetType() != obj.GetType()) return false;
            // The exact GetType check above means a VideoResItem never equals a plain ContentItem,
            // even when ID and ContentType match.
            ContentItem item = obj as ContentItem;
            return ID == item.ID && ContentType == item.ContentType;
        }

        public override int GetHashCode()
        {
            int hash = 17;
            // Example with ID 5 and type 6: 17*23+5 = 396, then 396*23+6 = 9114; the
            // multiplication wraps on overflow instead of throwing.
            hash = hash * 23 + ID.GetHashCode();
            hash = hash * 23 + ContentType.GetHashCode();
            return hash;
        }
    }
}
