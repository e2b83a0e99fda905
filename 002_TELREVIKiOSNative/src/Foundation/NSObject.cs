/*
 * Base of the Foundation wrappers. ClassExists asks native code whether NSObject instances answer
 * the init selector.
 */
using System.Runtime.InteropServices;

using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	public class NSObject : _IosBaseClass {
		[DllImport ("__Internal")] protected static extern bool UP_NSObject_instancesRespondToSelector(string className, string selectorName);

		/// <summary>
		/// Allocates nothing and sets no uuid, so subclasses must call _Init themselves.
		/// </summary>
		public NSObject(_IosBaseClass._NewHelper helper) : base(helper) {
		}
		public NSObject(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("NSObject", uuid);
		}

		public static bool InstancesRespondToSelector(string selectorName) {
			return UP_NSObject_instancesRespondToSelector("NSObject", selectorName);
		}
		public static bool ClassExists {
			get {
				return InstancesRespondToSelector("init");
			}
		}
	}
}
