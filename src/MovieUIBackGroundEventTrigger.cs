/*
 * Passes pointer down and up on the overlay background to VideoController after EventTrigger's own
 * handling, so entries set up in the inspector still fire; skipped when no VideoController exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Client.UI;

public class MovieUIBackGroundEventTrigger : EventTrigger
{
    public override void OnPointerDown (PointerEventData eventData)
    {
        base.OnPointerDown (eventData);

        if (null != VideoController.Instance)
        {
            VideoController.Instance.OnPointerDown();
        }
    }

    public override void OnPointerUp (PointerEventData eventData)
    {
        base.OnPointerUp (eventData);

        if (null != VideoController.Instance)
        {
            VideoController.Instance.OnPointerUp();
        }
    }
}
