/*
 * Bridges the native multipeer browser view controller's delegate callbacks into overridable C#
 * methods. During initialization, _InitImplementedMethods wraps each callback it will serve in a
 * delegate and passes it to a native setter entry point as a string handle from _CallbackCache. It
 * also keeps that delegate in a field. When the native side fires, a static value_callback
 * receives the stored delegate and a string-keyed argument map. It rebuilds wrapper objects from
 * their uuid strings through _ObjectCache, decodes dictionaries with _Serializer, and invokes the
 * method. DidFinish and WasCancelled are always wired, while ShouldPresentNearby is wired and
 * announced as an optional selector only when a subclass overrides it.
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
/// Abstract because DidFinish and WasCancelled have no default body: a concrete subclass must
/// supply both and may also override ShouldPresentNearby.
/// </summary>
public abstract class MCBrowserViewControllerDelegate : _IosBaseDelegate {
#region calls
/// <summary>
/// Each setter takes this delegate object's uuid and a callback handle string; the property setters
/// below send an empty string in place of a null C# handler.
/// </summary>
[DllImport("__Internal", EntryPoint="UP_MCBrowserViewControllerDelegate_set__browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler")]
protected static extern void UP_MCBrowserViewControllerDelegate_set__browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler(string objUuid, string value);
[DllImport("__Internal", EntryPoint="UP_MCBrowserViewControllerDelegate_set__browserViewControllerDidFinish__handler")]
protected static extern void UP_MCBrowserViewControllerDelegate_set__browserViewControllerDidFinish__handler(string objUuid, string value);
[DllImport("__Internal", EntryPoint="UP_MCBrowserViewControllerDelegate_set__browserViewControllerWasCancelled__handler")]
protected static extern void UP_MCBrowserViewControllerDelegate_set__browserViewControllerWasCancelled__handler(string objUuid, string value);
#endregion
#region handler objects
/// <summary>
/// These fields hold the same delegate instances handed to _CallbackCache, so each registered
/// handler stays referenced from this object for as long as the object lives.
/// </summary>
private Func<MCBrowserViewController, MCPeerID, Dictionary<object, object>, Boolean> _browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler_ref;
private Action<MCBrowserViewController> _browserViewControllerDidFinish__handler_ref;
private Action<MCBrowserViewController> _browserViewControllerWasCancelled__handler_ref;
#endregion
#region constructors
/// <summary>
/// Passes the shared default helper and the native-side class name
/// "UP_MCBrowserViewControllerDelegate" to _IosBaseDelegate.
/// </summary>
public MCBrowserViewControllerDelegate(): base(_IosBaseClass._newHelper, "UP_MCBrowserViewControllerDelegate") {}
/// <summary>
/// Lets a subclass supply its own helper and native class name instead of the defaults.
/// </summary>
protected MCBrowserViewControllerDelegate(_NewHelper helper, string className) : base(helper, className) {}
#endregion
#region static constructor
/// <summary>
/// Reading _MultipeerInit._initialized makes the runtime run that type's static initialization
/// first; the empty body does nothing further.
/// </summary>
static MCBrowserViewControllerDelegate() {
	if (_MultipeerInit._initialized) {
	}
}
protected override void _InitImplementedMethods() {
	// Base registrations run before this class adds its own, so the optional-selector list sent
	// below covers only this protocol's methods.
	base._InitImplementedMethods();
	var cur = typeof(MCBrowserViewControllerDelegate);
	var list = new List<string>();
	// A delegate bound to a virtual method resolves to the most-derived override, so DeclaringType
	// equals this base type only when no subclass overrides ShouldPresentNearby; in that case
	// nothing is registered natively.
	if (new Func<MCBrowserViewController, MCPeerID, Dictionary<object, object>, Boolean>(this.ShouldPresentNearby).Method.DeclaringType != cur) {
		_browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler_ref = new Func<MCBrowserViewController, MCPeerID, Dictionary<object, object>, Boolean>(this.ShouldPresentNearby);
		// The _ref field is set first so the instance passed to the native side is the one this
		// object keeps; assigning the private property performs the native registration.
		_browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler = _browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler_ref;
		// The Objective-C selector is collected so the native object can be told this optional
		// method is implemented.
		list.Add("browserViewController:shouldPresentNearbyPeer:withDiscoveryInfo:");
	}
	// Abstract methods are always overridden in any instantiable subclass, so these two are
	// registered without the declaring-type check and are never added to the optional list.
	_browserViewControllerDidFinish__handler_ref = new Action<MCBrowserViewController>(this.DidFinish);
	_browserViewControllerDidFinish__handler = _browserViewControllerDidFinish__handler_ref;
	_browserViewControllerWasCancelled__handler_ref = new Action<MCBrowserViewController>(this.WasCancelled);
	_browserViewControllerWasCancelled__handler = _browserViewControllerWasCancelled__handler_ref;
	// The native call is skipped when no optional method is overridden; otherwise the whole list
	// goes across as one serialized string.
	if (list.Count > 0) {
		_IosBaseDelegate.UP_ProtocolBase_add_optionals(this.Uuid, _Serializer._Serialize(list));
	}
}
#endregion
#region methods
public abstract void DidFinish(MCBrowserViewController browserViewController);

public abstract void WasCancelled(MCBrowserViewController browserViewController);

/// <summary>
/// Default answer of false is reached only by direct C# calls, because the native handler is
/// registered only when this method is overridden.
/// </summary>
public virtual Boolean ShouldPresentNearby(MCBrowserViewController browserViewController, MCPeerID peerID, Dictionary<object, object> info) {
	return false;
}
#endregion
#region delegate props
private Func<MCBrowserViewController, MCPeerID, Dictionary<object, object>, Boolean> _browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler {
	set {
		// A null handler clears the native side with an empty string; otherwise _CallbackCache
		// stores the static adapter, the handler and this instance, and returns the handle string
		// sent to native code.
		UP_MCBrowserViewControllerDelegate_set__browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler(this.Uuid, (value == null) ? "" : _CallbackCache._Add(new _CallbackCache.HelperDelegate(_set__browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler_value_callback), value, this));
	}
}
private static object _set__browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args) {
	// Native arguments arrive keyed by parameter name: object arguments as uuid strings, info as
	// serialized text.
	var _callbackSpecific = _callbackGeneric as Func<MCBrowserViewController, MCPeerID, Dictionary<object, object>, Boolean>;
	var __browserViewController = _ObjectCache._Create(typeof(MCBrowserViewController), args["browserViewController"] as string) as MCBrowserViewController;
	var __peerID = _ObjectCache._Create(typeof(MCPeerID), args["peerID"] as string) as MCPeerID;
	// Any value that does not deserialize to a Dictionary<object, object> reaches the handler as a
	// null info.
	var __info = _Serializer._Deserialize(args["info"]) as Dictionary<object, object>;
	// The Boolean answer is serialized before it goes back to the native caller.
	var __res = _Serializer._Serialize(_callbackSpecific(__browserViewController, __peerID, __info));
	return __res;
}
private Action<MCBrowserViewController> _browserViewControllerDidFinish__handler {
	set {
		UP_MCBrowserViewControllerDelegate_set__browserViewControllerDidFinish__handler(this.Uuid, (value == null) ? "" : _CallbackCache._Add(new _CallbackCache.HelperDelegate(_set__browserViewControllerDidFinish__handler_value_callback), value, this));
	}
}
private static object _set__browserViewControllerDidFinish__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args) {
	var _callbackSpecific = _callbackGeneric as Action<MCBrowserViewController>;
	var __browserViewController = _ObjectCache._Create(typeof(MCBrowserViewController), args["browserViewController"] as string) as MCBrowserViewController;
	_callbackSpecific(__browserViewController);
	// Void callbacks return null because no value goes back to native code.
	return null;
}
private Action<MCBrowserViewController> _browserViewControllerWasCancelled__handler {
	set {
		UP_MCBrowserViewControllerDelegate_set__browserViewControllerWasCancelled__handler(this.Uuid, (value == null) ? "" : _CallbackCache._Add(new _CallbackCache.HelperDelegate(_set__browserViewControllerWasCancelled__handler_value_callback), value, this));
	}
}
private static object _set__browserViewControllerWasCancelled__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args) {
	var _callbackSpecific = _callbackGeneric as Action<MCBrowserViewController>;
	// Same adapter shape as the DidFinish one above; the two differ only in which native setter
	// registered them.
	var __browserViewController = _ObjectCache._Create(typeof(MCBrowserViewController), args["browserViewController"] as string) as MCBrowserViewController;
	_callbackSpecific(__browserViewController);
	return null;
}
#endregion
}
}
