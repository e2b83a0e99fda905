/*
 * Bridges the three native browser delegate callbacks (failure to start, peer found, peer lost)
 * into overridable C# methods with empty defaults. _InitImplementedMethods checks each method
 * separately and registers a native handler only for those a subclass overrides. It sends their
 * selectors together as one serialized optional list. When the native side fires, the matching
 * static adapter rebuilds wrappers from uuid strings, deserializes the discovery info, and calls
 * the override.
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
/// Concrete because all three methods have empty default bodies, so an unmodified instance
/// registers no callbacks.
/// </summary>
public class MCNearbyServiceBrowserDelegate : _IosBaseDelegate {
#region calls
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceBrowserDelegate_set__browser_didNotStartBrowsingForPeers__handler")]
protected static extern void UP_MCNearbyServiceBrowserDelegate_set__browser_didNotStartBrowsingForPeers__handler(string objUuid, string value);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceBrowserDelegate_set__browser_foundPeer_withDiscoveryInfo__handler")]
protected static extern void UP_MCNearbyServiceBrowserDelegate_set__browser_foundPeer_withDiscoveryInfo__handler(string objUuid, string value);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceBrowserDelegate_set__browser_lostPeer__handler")]
protected static extern void UP_MCNearbyServiceBrowserDelegate_set__browser_lostPeer__handler(string objUuid, string value);
#endregion
#region handler objects
/// <summary>
/// Each field keeps its registered handler instance referenced from this object.
/// </summary>
private Action<MCNearbyServiceBrowser, NSError> _browser_didNotStartBrowsingForPeers__handler_ref;
private Action<MCNearbyServiceBrowser, MCPeerID, Dictionary<object, object>> _browser_foundPeer_withDiscoveryInfo__handler_ref;
private Action<MCNearbyServiceBrowser, MCPeerID> _browser_lostPeer__handler_ref;
#endregion
#region constructors
/// <summary>
/// Passes the shared default helper and the native class name "UP_MCNearbyServiceBrowserDelegate"
/// to the base.
/// </summary>
public MCNearbyServiceBrowserDelegate(): base(_IosBaseClass._newHelper, "UP_MCNearbyServiceBrowserDelegate") {}
protected MCNearbyServiceBrowserDelegate(_NewHelper helper, string className) : base(helper, className) {}
#endregion
#region static constructor
static MCNearbyServiceBrowserDelegate() {
	if (_MultipeerInit._initialized) {
	}
}
protected override void _InitImplementedMethods() {
	base._InitImplementedMethods();
	var cur = typeof(MCNearbyServiceBrowserDelegate);
	var list = new List<string>();
	// A delegate bound to a virtual method resolves to the most-derived override, so each check
	// passes only when a subclass overrides that method. For example, overriding just Found
	// registers one handler and sends a one-entry list.
	if (new Action<MCNearbyServiceBrowser, NSError>(this.DidNotStartBrowsingForPeers).Method.DeclaringType != cur) {
		_browser_didNotStartBrowsingForPeers__handler_ref = new Action<MCNearbyServiceBrowser, NSError>(this.DidNotStartBrowsingForPeers);
		// Assigning the property performs the native registration with the instance just stored in
		// the _ref field.
		_browser_didNotStartBrowsingForPeers__handler = _browser_didNotStartBrowsingForPeers__handler_ref;
		list.Add("browser:didNotStartBrowsingForPeers:");
	}
	if (new Action<MCNearbyServiceBrowser, MCPeerID, Dictionary<object, object>>(this.Found).Method.DeclaringType != cur) {
		_browser_foundPeer_withDiscoveryInfo__handler_ref = new Action<MCNearbyServiceBrowser, MCPeerID, Dictionary<object, object>>(this.Found);
		_browser_foundPeer_withDiscoveryInfo__handler = _browser_foundPeer_withDiscoveryInfo__handler_ref;
		list.Add("browser:foundPeer:withDiscoveryInfo:");
	}
	if (new Action<MCNearbyServiceBrowser, MCPeerID>(this.Lost).Method.DeclaringType != cur) {
		_browser_lostPeer__handler_ref = new Action<MCNearbyServiceBrowser, MCPeerID>(this.Lost);
		_browser_lostPeer__handler = _browser_lostPeer__handler_ref;
		list.Add("browser:lostPeer:");
	}
	// Skipped when nothing is overridden; otherwise all collected selectors go across in one
	// serialized string.
	if (list.Count > 0) {
		_IosBaseDelegate.UP_ProtocolBase_add_optionals(this.Uuid, _Serializer._Serialize(list));
	}
}
#endregion
#region methods
/// <summary>
/// Empty defaults are reached only by direct C# calls, because native handlers exist only for
/// overridden methods.
/// </summary>
public virtual void DidNotStartBrowsingForPeers(MCNearbyServiceBrowser browser, NSError error) {
}

public virtual void Found(MCNearbyServiceBrowser browser, MCPeerID peerID, Dictionary<object, object> info) {
}

public virtual void Lost(MCNearbyServiceBrowser browser, MCPeerID peerID) {
}
#endregion
#region delegate props
private Action<MCNearbyServiceBrowser, NSError> _browser_didNotStartBrowsingForPeers__handler {
	set {
		// A null handler sends an empty handle; otherwise _CallbackCache returns a handle string
		// for the adapter, the handler and this instance.
		UP_MCNearbyServiceBrowserDelegate_set__browser_didNotStartBrowsingForPeers__handler(this.Uuid, (value == null) ? "" : _CallbackCache._Add(new _CallbackCache.HelperDelegate(_set__browser_didNotStartBrowsingForPeers__handler_value_callback), value, this));
	}
}
private static object _set__browser_didNotStartBrowsingForPeers__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args) {
	var _callbackSpecific = _callbackGeneric as Action<MCNearbyServiceBrowser, NSError>;
	var __browser = _ObjectCache._Create(typeof(MCNearbyServiceBrowser), args["browser"] as string) as MCNearbyServiceBrowser;
	// Object arguments arrive as uuid strings keyed by parameter name and are turned into wrappers
	// through _ObjectCache.
	var __error = _ObjectCache._Create(typeof(NSError), args["error"] as string) as NSError;
	_callbackSpecific(__browser, __error);
	return null;
}
private Action<MCNearbyServiceBrowser, MCPeerID, Dictionary<object, object>> _browser_foundPeer_withDiscoveryInfo__handler {
	set {
		UP_MCNearbyServiceBrowserDelegate_set__browser_foundPeer_withDiscoveryInfo__handler(this.Uuid, (value == null) ? "" : _CallbackCache._Add(new _CallbackCache.HelperDelegate(_set__browser_foundPeer_withDiscoveryInfo__handler_value_callback), value, this));
	}
}
private static object _set__browser_foundPeer_withDiscoveryInfo__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args) {
	var _callbackSpecific = _callbackGeneric as Action<MCNearbyServiceBrowser, MCPeerID, Dictionary<object, object>>;
	var __browser = _ObjectCache._Create(typeof(MCNearbyServiceBrowser), args["browser"] as string) as MCNearbyServiceBrowser;
	var __peerID = _ObjectCache._Create(typeof(MCPeerID), args["peerID"] as string) as MCPeerID;
	// Discovery info arrives as serialized text; anything that does not decode to a
	// Dictionary<object, object> reaches the handler as null.
	var __info = _Serializer._Deserialize(args["info"]) as Dictionary<object, object>;
	_callbackSpecific(__browser, __peerID, __info);
	// Nothing is returned to native code for any browser callback.
	return null;
}
private Action<MCNearbyServiceBrowser, MCPeerID> _browser_lostPeer__handler {
	set {
		UP_MCNearbyServiceBrowserDelegate_set__browser_lostPeer__handler(this.Uuid, (value == null) ? "" : _CallbackCache._Add(new _CallbackCache.HelperDelegate(_set__browser_lostPeer__handler_value_callback), value, this));
	}
}
private static object _set__browser_lostPeer__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args) {
	var _callbackSpecific = _callbackGeneric as Action<MCNearbyServiceBrowser, MCPeerID>;
	var __browser = _ObjectCache._Create(typeof(MCNearbyServiceBrowser), args["browser"] as string) as MCNearbyServiceBrowser;
	var __peerID = _ObjectCache._Create(typeof(MCPeerID), args["peerID"] as string) as MCPeerID;
	// Only the browser and peer are passed on, since the lost-peer callback supplies no info.
	_callbackSpecific(__browser, __peerID);
	return null;
}
#endregion
}
}
