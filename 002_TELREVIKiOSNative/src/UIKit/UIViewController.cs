/*
 * Wrapper of a native UIViewController. Its only constructor allocates nothing and sets no uuid.
 */
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
	public class UIViewController : NSObject {
		public UIViewController(_IosBaseClass._NewHelper helper) : base(helper) {
		}
	}
}
