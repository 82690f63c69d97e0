/*
 * Forwards pointer-up events on this object to the MovieProgressControl on the same transform. It
 * looks that control up once in Start and does nothing if there is none.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Client.UI.Extension
{
	public class MovieProgressEventTrigger : EventTrigger
	{
		private MovieProgressControl _progressControl;

		void Start()
		{
			_progressControl = transform.GetComponent<MovieProgressControl> ();
		}

		public override void OnPointerUp (PointerEventData eventData)
		{
			if (null != _progressControl) {
				_progressControl.OnPointerUp (eventData);
			}
		}
	}
}
