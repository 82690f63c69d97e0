/*
 * Scales a UI element up to 1.15 while the pointer is over it and back to 1 after it leaves.
 * Update recomputes the scale each frame from _from, _to and _startTime; enter and exit only set
 * those values. While hovered, it also keeps resetting VideoController's hidden counter. OnEnable
 * and OnDisable snap the scale back to 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Client.UI.Extension
{
	public class UIHoverEffect : EventTrigger
	{
		private RectTransform _rectTransform;
		private bool _isPointerEnter;
		private readonly float _bigFacter = 1.15f;
		private float _speed = 0.5f;
		private float _from = 1f;
		private float _to = 1f;
		private float _startTime;

		void Awake ()
		{
			_rectTransform = GetComponent<RectTransform> ();
		}

		void OnEnable ()
		{
			_to = _from = 1;
			_rectTransform.localScale = Vector3.one;
			_isPointerEnter = false;
		}

		void OnDisable ()
		{
			_to = _from = 1;
			_rectTransform.localScale = Vector3.one;
			_isPointerEnter = false;
		}

		// Update is called once per frame
		void Update ()
		{
			// Eases over 2 s (0.5 × 2 = 1) from the last enter or exit.
			float scale = Mathf.Lerp (_from, _to, _speed * (Time.time - _startTime));
			// Z stays 1, so only the width and height of the element grow.
			_rectTransform.localScale = new Vector3 (scale, scale, 1);

			if (_isPointerEnter && null != VideoController.Instance) {
				VideoController.Instance.ResetHiddenCounter ();
			}
		}

		public override void OnPointerEnter (PointerEventData eventData)
		{
			base.OnPointerEnter (eventData);
			_to = _bigFacter;
			_from = 1f;
			_startTime = Time.time;
			_isPointerEnter = true;
		}

		public override void OnPointerExit (PointerEventData eventData)
		{
			base.OnPointerExit (eventData);
			_to = 1f;
			// Exit always eases from 1.15, however far the enter ease had progressed.
			_from = _bigFacter;
			_startTime = Time.time;
			_isPointerEnter = false;
		}
	}
}
