/*
 * Shows the child "Text" object while the pointer hovers and hides it on exit and on enable. If
 * there is no such child, the object's name is logged and every handler does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIHintTextEffect : EventTrigger {

	private GameObject _hintTextGo;

	void Awake(){
		Transform t = transform.FindChild ("Text");
		if (null != t) {
			_hintTextGo = t.gameObject;
		} else {
			UnityEngine.Debug.Log (gameObject.name);
		}
	}

	void OnEnable(){
		if (null != _hintTextGo) {
			_hintTextGo.SetActive (false);
		}
	}

	public override void OnPointerEnter (PointerEventData eventData)
	{
		base.OnPointerEnter(eventData);
		if (null != _hintTextGo) {
			_hintTextGo.SetActive (true);
		}
	}

	public override void OnPointerExit (UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnPointerExit( eventData);
		if (null != _hintTextGo) {
			_hintTextGo.SetActive (false);
		}
	}
}
