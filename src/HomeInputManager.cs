/*
 * Each mouse release or nonzero A axis that the gaze input reports as not over a UI object opens
 * the brief controller with the recenter button.
 */
using UnityEngine;

using Client.UI.Disc;

public class HomeInputManager : MonoBehaviour {

	private CardBoardSDK.GazeInputModule _gazeInputModule;

	void Start () {
		_gazeInputModule = this.GetComponent<CardBoardSDK.GazeInputModule>();
	}

	void Update () {
		if(Input.GetMouseButtonUp(0) || 
		   Input.GetAxis("A") != 0)
		{
			if(!_gazeInputModule.IsPointerOverGameObject(0))
			{
				if(null != BriefControllerUI.Instance)
				{
					BriefControllerUI.Instance.Show(true, BriefControllerUI.ShowButtonType.Recenter);
				}
			}            
		}
	}
}
