/*
 * Static constructor sets up the core layer, runs native multipeer init and CoreXT._CheckTrial
 * only on a device, then sets _initialized.
 */
using System.Runtime.InteropServices;

using TELREVIK.Core;

namespace TELREVIK.iOS.Native.Internals
{
	class _MultipeerInit
	{
		[DllImport ("__Internal")]
		private static extern bool UP_MultipeerXT_init ();
        
		internal static bool _initialized = false;
		
		static _MultipeerInit ()
		{
			CoreXT._Init ();
			
			if (CoreXT.IsDevice) {
				UP_MultipeerXT_init ();
				CoreXT._CheckTrial ();
			}

			_initialized = true;
		}
	}
}
