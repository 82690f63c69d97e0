/*
 * On hover in, hides its own GameObject and activates HoverInObj, which must be assigned.
 */
using UnityEngine;

public class VolumeHoverIn : MonoBehaviour
{
    public GameObject HoverInObj;
	public void OnHoverIn()
	{
		this.gameObject.SetActive(false);
		HoverInObj.SetActive(true);
	}
}
