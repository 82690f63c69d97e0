/*
 * UI message that carries the new network state: whether the device is connected and whether the
 * connection is Wi-Fi.
 */
using UnityEngine;

namespace Client.UI.Message
{
	public class NetWorkChangedUIMessage : UIMessageBase
	{
		public bool IsConnected;
		public bool IsWifi;

		public NetWorkChangedUIMessage(bool isConnected, bool isWifi){
			IsConnected = isConnected;
			IsWifi = isWifi;
		}
	}
}
