/*
 * Treats the device as online whenever Unity reports a local IP address other than the loopback
 * 127.0.0.1.
 */
using UnityEngine;

namespace ELVONO.UI.Components
{
	public static class Internet
	{

		public static bool isConnected() {
			return Network.player.ipAddress != "127.0.0.1";
		}
	}
}
