/*
 * On click, takes the trailing number of the pressed object's name as the list index, has
 * MovieListUI play that video and hides the list. Item objects must therefore carry their index in
 * their names.
 */
using Client.UI;
using Client.Util;

using UnityEngine;
using UnityEngine.EventSystems;

public class LocalMovieItemClick : EventTrigger 
{
	public override void OnPointerClick(PointerEventData eventData)
	{
		base.OnPointerClick(eventData);

		GameObject selectItemGo = eventData.pointerPress;
		int itemIndex = Formatter.NumPostfix(selectItemGo.name);
		MovieListUI.Instance.PlayVideo(itemIndex);
		MovieListUI.Instance.Show(false);
	}
}
