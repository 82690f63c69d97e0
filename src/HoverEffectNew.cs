/*
 * Shows a child named Hover while the pointer is over the object and hides it on exit. The public
 * OnHoverIn and OnHoverOut also let SendMessage callers drive it. Without that child every call
 * does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HoverEffectNew : EventTrigger 
{
	private GameObject _hoverObj;

	void Awake()
	{
		Transform hoverTransform = transform.Find("Hover");
		if (null != hoverTransform)
		{
			_hoverObj = hoverTransform.gameObject;
		}
	}

	public void OnHoverIn()
	{
		if (null != _hoverObj)
		{
			_hoverObj.SetActive(true);
		}
	}
	
	public void OnHoverOut()
	{
		if (null != _hoverObj)
		{
			_hoverObj.SetActive(false);
		}
	}
	
	public override void OnPointerEnter(PointerEventData eventData)
	{
		base.OnPointerEnter(eventData);
		OnHoverIn();
	}
	
	public override void OnPointerExit(PointerEventData eventData)
	{
		base.OnPointerExit(eventData);
		OnHoverOut();
	}
}
