/*
 * Computes a world position for a UI element relative to a center point. It adds xPixel and yPixel
 * scaled by uiScale, then shifts by half the UI size toward the edges set in the locaterType bit
 * flags. With isZForward false, horizontal offsets go along negative Z instead of X. A null
 * locater returns Vector3.zero.
 */
using UnityEngine;

namespace Client.UI.Extension
{
	public class UILocater : MonoBehaviour
	{
		public enum LocaterType
		{
			Center = 0,
			Down = 1,
			Up = 2,
			Left = 4,
			Right = 8
		}

		public int locaterType;
		public int xPixel;
		public int yPixel;

		public static Vector3 CalculateLocation (UILocater locater, Vector3 center, Vector2 uiWidthHeight, Vector2 uiScale, bool isZForward = true)
		{
			if (null != locater) {
				Vector3 offset = Vector3.zero;
				if (isZForward) {
					offset += new Vector3 (locater.xPixel * uiScale.x, locater.yPixel * uiScale.y, 0);
				} else {
					offset += new Vector3 (0, locater.yPixel * uiScale.y, -locater.xPixel * uiScale.x);
				}

				// Down takes precedence over Up, and Left over Right, when both bits are set.
				// Example: type 5 (Down|Left) with a 400×200 size adds (−200, −100, 0) when Z is
				// forward.
				if ((locater.locaterType & (int)LocaterType.Down) != 0) {
					offset += new Vector3 (0, -uiWidthHeight.y * 0.5f, 0);
				} else if ((locater.locaterType & (int)LocaterType.Up) != 0) {
					offset += new Vector3 (0, uiWidthHeight.y * 0.5f, 0);
				}

				if ((locater.locaterType & (int)LocaterType.Left) != 0) {
					if (isZForward) {
						offset += new Vector3 (-uiWidthHeight.x * 0.5f, 0, 0);
					} else {
						offset += new Vector3 (0, 0, uiWidthHeight.x * 0.5f);
					}
				} else if ((locater.locaterType & (int)LocaterType.Right) != 0) {
					if (isZForward) {
						offset += new Vector3 (uiWidthHeight.x * 0.5f, 0, 0);
					} else {
						offset += new Vector3 (0, 0, -uiWidthHeight.x * 0.5f);
					}
				}

				return center + offset;
			}
			return Vector3.zero;
		}
	}
}
