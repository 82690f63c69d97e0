/*
 * Spins this transform about its local Z axis at 200 degrees per second in the negative direction.
 * It scales by deltaTime so the speed does not depend on frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI.Extension
{
	public class RotateEffect : MonoBehaviour
	{
		private Transform _t;
		private float RotateSpeed = -200;

		void Awake ()
		{
			_t = transform;
		}

		// Update is called once per frame
		void Update ()
		{
			_t.Rotate(new Vector3 (0, 0, Time.deltaTime * RotateSpeed));
		}
	}
}
