using System;
using System.Collections.Generic;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>One wrapper per native object.</summary>
	static class _ObjectCache
	{
		static readonly Dictionary<string, _IosBaseClass> _objects = new Dictionary<string, _IosBaseClass> ();

		internal static void _Add (string uuid, _IosBaseClass obj)
		{
			lock (_objects) _objects [uuid] = obj;
		}

		/// <summary>The wrapper of uuid ("" or null is nil), made through type's (_NewHelper, uuid) constructor the first time.</summary>
		public static object _Create (Type type, string uuid)
		{
			if (string.IsNullOrEmpty (uuid))
				return null;
			lock (_objects) {
				_IosBaseClass obj;
				if (!_objects.TryGetValue (uuid, out obj))
					obj = (_IosBaseClass)Activator.CreateInstance (type, _IosBaseClass._newHelper, uuid);
				return obj;
			}
		}
	}
}
