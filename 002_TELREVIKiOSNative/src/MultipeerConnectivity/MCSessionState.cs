/*
 * Session connection states, where Connecting is 1 and Connected is 2, not their listed order.
 */
using System;

namespace TELREVIK.iOS.Native.MultipeerConnectivity
{	
	[Flags]
	public enum MCSessionState
	{
		NotConnected = 0,
		Connected = 2,
		Connecting = 1
	};
}
