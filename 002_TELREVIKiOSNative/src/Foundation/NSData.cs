/*
 * Wraps a native NSData by uuid. One constructor adopts an existing native object. The other
 * copies a managed byte array into a new native one, and bytes reads the contents back.
 */
using System.Runtime.InteropServices;

using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	public class NSData : NSObject {
		[DllImport ("__Internal")] protected static extern string UP_NSData_alloc_initWithBytes_length_(string className, byte[] bytes, int length);
		[DllImport ("__Internal")] protected static extern int UP_NSData_get_length(string objUuid);
		[DllImport ("__Internal")] protected static extern void UP_NSData_getBytes_length_(string objUuid, [Out] byte[] buffer, int length);

		public NSData(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("NSData", uuid);
		}
		public NSData(byte[] bytes) : base(_IosBaseClass._newHelper) {
			// The whole array is copied, since its own length is passed along.
			_Init("NSData", UP_NSData_alloc_initWithBytes_length_("NSData", bytes, bytes.Length));
		}

		public virtual byte[] bytes {
			get {
				// The native length is read first so the buffer is sized exactly, and each read
				// returns a fresh array.
				byte[] buffer = new byte[UP_NSData_get_length(Uuid)];
				UP_NSData_getBytes_length_(Uuid, buffer, buffer.Length);
				return buffer;
			}
		}
	}
}
