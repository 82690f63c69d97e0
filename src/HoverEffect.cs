/*
 * Adds a fading border to a UI item while the pointer is over it, and passes the hover on to other
 * scripts on the object. Entering shows the BorderImage child, plays the hover sound and sends
 * OnHoverIn, which HoverEffectNew handles when it is on the same object. Update then raises the
 * border alpha through a 0.3 s counter. Exiting hides the border and sends OnHoverOut.
 */
using Client.Util;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HoverEffect : EventTrigger 
{
	private bool _isHover;
	private Transform _t;

	private Vector3 _startPos = Vector3.zero;

	private Image _borderImage;
	private float _hoverDistance = 50f;
	private float _fadeTime = 0.3f;
	private Counter _borderFadeCounter;

	void Awake()
	{
		_t = transform;

		_borderFadeCounter = new Counter(_fadeTime);
		_borderImage = _t.Find("BorderImage").GetComponent<Image>();
		_borderImage.gameObject.SetActive(false);
	}

	void Update()
	{
		if (_isHover)
		{
			_borderFadeCounter.Increase(Time.deltaTime);
			_borderImage.color = new Color(1, 1, 1, _borderFadeCounter.GetPercentage());
		}
		else
		{
			// Resetting whenever the pointer is away means each new hover fades in from the start.
			_borderFadeCounter.Reset();
		}
	}

	void OnEnable()
	{
		_startPos = _t.position;
	}

	void OnDisable()
	{
		// Hiding on disable means a re-enabled item does not start with a visible border.
		_borderImage.gameObject.SetActive(false);
	}
	
	public override void OnPointerEnter(PointerEventData eventData)
	{
		base.OnPointerEnter(eventData);
		_isHover = true;
		_HoverIn();
		
		if (null != AudioManager.Instance)
		{
			AudioManager.Instance.PlayAudio(AudioManager.SceneAndioType.Hover, Vector3.zero);
		}
	}

	public override void OnPointerExit(PointerEventData eventData)
	{
		base.OnPointerExit(eventData);
		_isHover = false;
		_HoverOut();
	}

	private void _HoverIn()
	{
		Vector3 _finalPos = _t.TransformPoint(new Vector3(0, 0, -1 * _hoverDistance));

		_borderImage.gameObject.SetActive(true);

		gameObject.SendMessage("OnHoverIn", SendMessageOptions.DontRequireReceiver);
	}

	private void _HoverOut()
	{
		_borderImage.gameObject.SetActive(false);
		gameObject.SendMessage("OnHoverOut", SendMessageOptions.DontRequireReceiver);
	}
}
