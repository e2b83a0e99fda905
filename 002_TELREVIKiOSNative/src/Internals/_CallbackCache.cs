using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>The managed callbacks that native code holds by id.</summary>
	static class _CallbackCache
	{
		public delegate object HelperDelegate (Delegate callback, Dictionary<string, object> args);

		internal static readonly Dictionary<string, KeyValuePair<HelperDelegate, Delegate>> _callbacks = new Dictionary<string, KeyValuePair<HelperDelegate, Delegate>> ();
		static int _lastId;

		public static string _Add (HelperDelegate helper, Delegate callback, object owner)
		{
			lock (_callbacks) {
				string id = (++_lastId).ToString ();
				_callbacks [id] = new KeyValuePair<HelperDelegate, Delegate> (helper, callback);
				return id;
			}
		}

		/// <summary>The entry native code calls (CoreXT._Init registers it): runs the callback of id with the JSON args and
		/// returns its result (malloc'd UTF-8 or null). Null args: native let go of a one-shot block, so the id is dropped.</summary>
		[UnmanagedCallersOnly]
		internal static IntPtr _Call (IntPtr id, IntPtr args)
		{
			string key = Marshal.PtrToStringUTF8 (id);
			KeyValuePair<HelperDelegate, Delegate> entry;
			lock (_callbacks) {
				if (args == IntPtr.Zero)
					_callbacks.Remove (key);
				if (args == IntPtr.Zero || !_callbacks.TryGetValue (key, out entry))
					return IntPtr.Zero;
			}
			var map = ((Dictionary<object, object>)_Serializer._Deserialize (Marshal.PtrToStringUTF8 (args))).ToDictionary (kv => (string)kv.Key, kv => kv.Value);
			return Marshal.StringToCoTaskMemUTF8 (entry.Key (entry.Value, map) as string);
		}
	}
}
