/*
 * Two send modes: Reliable is 0 and Unreliable is 1 by implicit numbering.
 */
namespace TELREVIK.iOS.Native.MultipeerConnectivity
{	
	public enum MCSessionSendDataMode
	{
		Reliable,
		Unreliable
	};
}
