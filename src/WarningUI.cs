/*
 * Acts as a start screen that calls StartSceneScript.ApplicationStart on a click of this UI, a
 * mouse release or a nonzero "A" axis. The _hasStartLauncher flag makes the start run only once,
 * however many inputs arrive.
 */
using Client.Util;
using Client.ByAndroid.Bridge;

using UnityEngine;


public class WarningUI: MonoBehaviour
{
	void Awake()
	{
		LogUtil.LogWithPrefix("WarningUI Awake!");
	}

	private bool _hasStartLauncher;
	void Start()
	{
		LogUtil.LogWithPrefix("WarningUI Start!");
	}

	private bool _hasMouseClick;
	private int _counter;

	public void OnClickWarningUI()
	{
		UnityAndroidBridge.RecordCount(Constants.CATEGORY_OVERVIEW, Constants.KEY_WARNINGUI_CLICK);

		gameObject.SetActive(false);
		_StartApplication();
	}
	
	void Update()
	{
		// Polled every frame, so a mouse release anywhere on screen starts the application, not
		// only one on this UI.
		_hasMouseClick = Input.GetMouseButtonUp(0) || Input.GetAxis("A") != 0;
		if (_hasMouseClick)
		{
			_StartApplication();
		}
	}

	private void _StartApplication()
	{
		if(!_hasStartLauncher)
		{
			// The scene must contain an object named StartSceneObject that carries
			// StartSceneScript.
			StartSceneScript startScrip = GameObject.Find("StartSceneObject").GetComponent<StartSceneScript>();
			startScrip.ApplicationStart();
			_hasStartLauncher = true;
		}
	}
}
