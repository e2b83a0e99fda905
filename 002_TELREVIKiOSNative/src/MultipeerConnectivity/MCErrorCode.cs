/*
 * Multipeer error codes, from Unknown at zero to Cancelled at five.
 */
namespace TELREVIK.iOS.Native.MultipeerConnectivity
{	
	public enum MCErrorCode
	{
		Unknown = 0,
		NotConnected = 1,
		InvalidParameter = 2,
		Unsupported = 3,
		TimedOut = 4,
		Cancelled = 5
	};
}
