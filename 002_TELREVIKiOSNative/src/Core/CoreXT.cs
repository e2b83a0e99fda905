using System;
using System.Runtime.InteropServices;

using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.Core
{
	public static class CoreXT
	{
		#region calls
		[DllImport ("__Internal")] static extern void UP_CoreXT_setCallback (IntPtr callback);
		#endregion

		/// <summary>True only on an iOS device.</summary>
		public static bool IsDevice { get { return OperatingSystem.IsIOS (); } }

		/// <summary>Hands native code the one managed entry that every callback comes back through.</summary>
		public static unsafe void _Init ()
		{
			UP_CoreXT_setCallback ((IntPtr)(delegate* unmanaged<IntPtr, IntPtr, IntPtr>)&_CallbackCache._Call);
		}

		/// <summary>The product's trial check. This build carries no licence, so it refuses.</summary>
		public static void _CheckTrial ()
		{
			throw new InvalidOperationException ("TELREVIK iOS Native is a trial version: no licence on this build.");
		}
	}
}
