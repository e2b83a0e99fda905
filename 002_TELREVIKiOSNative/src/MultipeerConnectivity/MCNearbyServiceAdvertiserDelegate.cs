/*
 * Bridges the single native advertiser delegate callback, which reports a failure to start
 * advertising, into one overridable C# method. _InitImplementedMethods registers a native handler
 * and reports the optional selector only when a subclass overrides DidNotStartAdvertisingPeer.
 * When the native side fires, a static adapter turns the advertiser and error uuid strings back
 * into wrappers through _ObjectCache and calls the override.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.UIKit;
using TELREVIK.iOS.Native.ObjectiveC;
using TELREVIK.iOS.Native.EventKit;
using TELREVIK.iOS.Native.EventKitUI;
using TELREVIK.iOS.Native.CoreLocation;
using TELREVIK.iOS.Native.MapKit;
using TELREVIK.iOS.Native.AddressBook;
using TELREVIK.iOS.Native.AddressBookUI;
using TELREVIK.iOS.Native.MessageUI;
using TELREVIK.iOS.Native.Twitter;
using TELREVIK.iOS.Native.AVFoundation;
using TELREVIK.iOS.Native.CoreMedia;
using TELREVIK.iOS.Native.CoreVideo;
using TELREVIK.iOS.Native.CoreMotion;
using TELREVIK.iOS.Native.CoreGraphics;
using TELREVIK.iOS.Native.CoreImage;
using TELREVIK.iOS.Native.MediaPlayer;
using TELREVIK.iOS.Native.AssetsLibrary;
using TELREVIK.iOS.Native.Accounts;
using TELREVIK.iOS.Native.Social;
using TELREVIK.iOS.Native.GameKit;
using TELREVIK.iOS.Native.QuickLook;
using TELREVIK.iOS.Native.AudioToolbox;
namespace TELREVIK.iOS.Native.MultipeerConnectivity {
/// <summary>
/// Concrete, unlike the browser view controller delegate, because its only method has an empty
/// default body.
/// </summary>
public class MCNearbyServiceAdvertiserDelegate : _IosBaseDelegate {
#region calls
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceAdvertiserDelegate_set__advertiser_didNotStartAdvertisingPeer__handler")]
protected static extern void UP_MCNearbyServiceAdvertiserDelegate_set__advertiser_didNotStartAdvertisingPeer__handler(string objUuid, string value);
#endregion
#region handler objects
/// <summary>
/// Keeps the registered handler instance referenced from this object.
/// </summary>
private Action<MCNearbyServiceAdvertiser, NSError> _advertiser_didNotStartAdvertisingPeer__handler_ref;
#endregion
#region constructors
/// <summary>
/// Passes the shared default helper and the native class name
/// "UP_MCNearbyServiceAdvertiserDelegate" to the base.
/// </summary>
public MCNearbyServiceAdvertiserDelegate(): base(_IosBaseClass._newHelper, "UP_MCNearbyServiceAdvertiserDelegate") {}
protected MCNearbyServiceAdvertiserDelegate(_NewHelper helper, string className) : base(helper, className) {}
#endregion
#region static constructor
static MCNearbyServiceAdvertiserDelegate() {
	if (_MultipeerInit._initialized) {
	}
}
protected override void _InitImplementedMethods() {
	base._InitImplementedMethods();
	var cur = typeof(MCNearbyServiceAdvertiserDelegate);
	var list = new List<string>();
	// The bound delegate resolves to the most-derived override, so only a subclass override passes
	// this check; an instance of this class itself registers nothing.
	if (new Action<MCNearbyServiceAdvertiser, NSError>(this.DidNotStartAdvertisingPeer).Method.DeclaringType != cur) {
		_advertiser_didNotStartAdvertisingPeer__handler_ref = new Action<MCNearbyServiceAdvertiser, NSError>(this.DidNotStartAdvertisingPeer);
		_advertiser_didNotStartAdvertisingPeer__handler = _advertiser_didNotStartAdvertisingPeer__handler_ref;
		list.Add("advertiser:didNotStartAdvertisingPeer:");
	}
	// Skipped entirely when nothing is overridden; otherwise the selector list is sent as one
	// serialized string.
	if (list.Count > 0) {
		_IosBaseDelegate.UP_ProtocolBase_add_optionals(this.Uuid, _Serializer._Serialize(list));
	}
}
#endregion
#region methods
/// <summary>
/// Empty default, reached only by direct C# calls because the native handler is registered only for
/// overrides.
/// </summary>
public virtual void DidNotStartAdvertisingPeer(MCNearbyServiceAdvertiser advertiser, NSError error) {
}
#endregion
#region delegate props
private Action<MCNearbyServiceAdvertiser, NSError> _advertiser_didNotStartAdvertisingPeer__handler {
	set {
		// A null handler sends an empty handle; otherwise _CallbackCache returns a handle string
		// for the adapter, the handler and this instance.
		UP_MCNearbyServiceAdvertiserDelegate_set__advertiser_didNotStartAdvertisingPeer__handler(this.Uuid, (value == null) ? "" : _CallbackCache._Add(new _CallbackCache.HelperDelegate(_set__advertiser_didNotStartAdvertisingPeer__handler_value_callback), value, this));
	}
}
private static object _set__advertiser_didNotStartAdvertisingPeer__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args) {
	var _callbackSpecific = _callbackGeneric as Action<MCNearbyServiceAdvertiser, NSError>;
	var __advertiser = _ObjectCache._Create(typeof(MCNearbyServiceAdvertiser), args["advertiser"] as string) as MCNearbyServiceAdvertiser;
	// Both arguments arrive as uuid strings; a value that is not a string becomes null before the
	// lookup.
	var __error = _ObjectCache._Create(typeof(NSError), args["error"] as string) as NSError;
	_callbackSpecific(__advertiser, __error);
	// Nothing is returned to native code for this callback.
	return null;
}
#endregion
}
}
