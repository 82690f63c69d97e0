/*
 * On hover out, hides its own GameObject and shows HoverOutObj in its place.
 */
using UnityEngine;

public class VolumeHoverOut : MonoBehaviour
{
    public GameObject HoverOutObj;
    public void OnHoverOut()
		{
			this.gameObject.SetActive(false);
			HoverOutObj.SetActive(true);
		}
}
