/*
 * Two one-shot callbacks, each bound to the content item that started a request. Each turns the
 * reply's Java data into VideoMainList3DContent and passes it to VideoListModelManager: the first
 * as the item's module content, the second as a further page along with whether more pages exist
 * and the message key.
 */
using Client.ByAndroid.Data;
using Client.ByAndroid.Message;
using Client.UI.Model;
using Client.Util;

namespace Client.ByAndroid.Handler
{
    public class Video3DModuleHandler : IHandler
    {
        public Video3DModuleHandler(ContentItem contentItem)
		{
			_contentItem = contentItem;
		}
        #region IHandler Members
        public void OnAndroidCallBack(BaseMessage message)
		{
			VideoMainList3DContent content = new VideoMainList3DContent(message.Data);
			VideoListModelManager.Instance.OnVideoMainList3DContentLoad(_contentItem, content);
		}
		#endregion
		private ContentItem _contentItem;
	}
    public class Video3DMoreDataHandler : IHandler
    {
        public Video3DMoreDataHandler(ContentItem contentItem)
		{
			_contentItem = contentItem;
		}
        #region IHandler Members
        public void OnAndroidCallBack(BaseMessage message)
		{
			// Requires a MoreDataMessage, because HasMore and Key are read from it below.
			MoreDataMessage moreDataMessage = message as MoreDataMessage;
            LogUtil.LogWithPrefix("Video3DMoreDataHandler Start Construct!", "Obdator: ");
			VideoMainList3DContent content = new VideoMainList3DContent(moreDataMessage.Data);
            LogUtil.LogWithPrefix("Video3DMoreDataHandler Finish Construct!", "Obdator: ");
			VideoListModelManager.Instance.OnVideoMoreDataContentLoad(_contentItem, content, moreDataMessage.HasMore, moreDataMessage.Key);
		}
		#endregion
		private ContentItem _contentItem;
	}
}
