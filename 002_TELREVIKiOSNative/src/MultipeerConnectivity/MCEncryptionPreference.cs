/*
 * Encryption preference values, marked Flags, with Optional as zero.
 */
using System;

namespace TELREVIK.iOS.Native.MultipeerConnectivity
{	
	[Flags]
	public enum MCEncryptionPreference
	{
		Optional = 0,
		Required = 1,
		None = 2
	};
}
