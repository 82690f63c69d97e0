/*
 * Turns a pointer click into an OnClick message to the scripts on the same object, and having no
 * receiver is not an error.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Client.UI.Extension
{
	public class DownloadItemEventTrigger: EventTrigger
	{
		public override void OnPointerClick(PointerEventData eventData)
		{
			gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}
