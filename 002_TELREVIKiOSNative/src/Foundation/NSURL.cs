/*
 * Wraps a native NSURL by uuid. The string constructor builds a file URL from a path, and path
 * reads it back on each access.
 */
using System.Runtime.InteropServices;

using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	public class NSURL : NSObject {
		[DllImport ("__Internal")] protected static extern string UP_NSURL_alloc_initFileURLWithPath_(string className, string path);
		[DllImport ("__Internal")] protected static extern string UP_NSURL_get_path(string objUuid);

		public NSURL(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("NSURL", uuid);
		}
		/// <summary>A file URL for path.</summary>
		public NSURL(string path) : base(_IosBaseClass._newHelper) {
			// Native code returns the new object's uuid. _Init registers it, so deserialization
			// later finds this same wrapper.
			_Init("NSURL", UP_NSURL_alloc_initFileURLWithPath_("NSURL", path));
		}

		public virtual string path {
			get {
				return UP_NSURL_get_path(Uuid);
			}
		}
	}
}
