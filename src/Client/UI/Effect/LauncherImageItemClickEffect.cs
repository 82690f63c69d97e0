/*
 * Forwards a pointer click on a launcher item to the play button of its LauncherImageItemUI,
 * passing the same event data. Nothing happens when that component is absent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Client.UI.View;

namespace Client.UI.Effect
{
	public class LauncherImageItemClickEffect : EventTrigger
	{
		public override void OnPointerClick(PointerEventData eventData)
		{
			base.OnPointerClick(eventData);

			LauncherImageItemUI imageItem = transform.GetComponent<LauncherImageItemUI>();
			if(null != imageItem)
			{
				imageItem.PlayDownloadStateBtn.onClickPlayBtn(eventData);
			}
		}
	}
}
