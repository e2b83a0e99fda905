/*
 * Read-only wrapper of a native NSError known by uuid. code and localizedDescription query native
 * code on every access.
 */
using System.Runtime.InteropServices;

using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	public class NSError : NSObject {
		[DllImport ("__Internal")] protected static extern int UP_NSError_get_code(string objUuid);
		[DllImport ("__Internal")] protected static extern string UP_NSError_get_localizedDescription(string objUuid);

		/// <summary>
		/// _ObjectCache._Create calls this constructor to rebuild errors from deserialized uuids.
		/// </summary>
		public NSError(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("NSError", uuid);
		}

		public virtual int code {
			get {
				return UP_NSError_get_code(Uuid);
			}
		}
		public virtual string localizedDescription {
			get {
				return UP_NSError_get_localizedDescription(Uuid);
			}
		}
	}
}
