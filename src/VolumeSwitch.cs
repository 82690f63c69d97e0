/*
 * On click, deactivates ParentObj and activates VolumeSwitchObj, swapping which of the two objects
 * is visible.
 */
using UnityEngine;

public class VolumeSwitch : MonoBehaviour {
    public GameObject VolumeSwitchObj;
    public GameObject ParentObj;
	public void OnClickVolumeSwitch()
	{
		ParentObj.SetActive(false);
		VolumeSwitchObj.SetActive(true);
	}
}
