/*
 * Wraps a native nearby-service browser object, addressed by a uuid string, in a C# class.
 * Constructors allocate the native object or attach to an existing uuid. Properties and the
 * invite, start and stop methods pass that uuid and any argument wrappers' uuids to native entry
 * points. The DidNotStartBrowsingForPeers, Found and Lost events all share one private
 * _MCNearbyServiceBrowserDelegate. Any first subscription creates it, each subscription makes sure
 * it is the native delegate, and it keeps one handler list per event. Those lists are invoked from
 * the delegate's overridden callbacks.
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
/// Every instance member below sends this.Uuid to native code, so a wrapper whose creation failed
/// passes a null uuid to those calls.
/// </summary>
public class MCNearbyServiceBrowser : NSObject {
#region calls
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceBrowser_get_delegate")]
protected static extern string UP_MCNearbyServiceBrowser_get_delegate(string objUuid);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceBrowser_set_delegate")]
protected static extern void UP_MCNearbyServiceBrowser_set_delegate(string objUuid, string value);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceBrowser_get_myPeerID")]
protected static extern string UP_MCNearbyServiceBrowser_get_myPeerID(string objUuid);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceBrowser_get_serviceType")]
protected static extern string UP_MCNearbyServiceBrowser_get_serviceType(string objUuid);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceBrowser_alloc_initWithPeer_serviceType_")]
protected static extern string UP_MCNearbyServiceBrowser_alloc_initWithPeer_serviceType_(string className, string myPeerID, string serviceType);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceBrowser_invitePeer_toSession_withContext_timeout_")]
protected static extern void UP_MCNearbyServiceBrowser_invitePeer_toSession_withContext_timeout_(string objUuid, string peerID, string session, string context, double timeout);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceBrowser_startBrowsingForPeers")]
protected static extern void UP_MCNearbyServiceBrowser_startBrowsingForPeers(string objUuid);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceBrowser_stopBrowsingForPeers")]
protected static extern void UP_MCNearbyServiceBrowser_stopBrowsingForPeers(string objUuid);
#endregion
#region constructors
/// <summary>
/// Builds the wrapper without allocating or attaching to a native object.
/// </summary>
public MCNearbyServiceBrowser(_NewHelper helper)
	: base(helper)
{
}
/// <summary>
/// Attaches to a native browser that already exists under the given uuid.
/// </summary>
public MCNearbyServiceBrowser(_NewHelper helper, string uuid)
	: base(helper)
{
	this._Init("MCNearbyServiceBrowser", uuid);
}
/// <summary>The default constructor.</summary>
public MCNearbyServiceBrowser()
	: base(_IosBaseClass._newHelper)
{
	// A null or empty uuid from native allocation marks creation as failed, and the wrapper keeps
	// a null uuid.
	var _ret = _IosBaseClass.UP_NSObject_alloc_init("MCNearbyServiceBrowser");
	if (_ret!=null && _ret.Length > 0) {
		this._Init("MCNearbyServiceBrowser", _ret);
	} else {
		this._uuid = null; // failed creation
	}
}
/// <summary>Wrapper for the objective-c constructor</summary>
public MCNearbyServiceBrowser(MCPeerID myPeerID, string serviceType)
	: base(_IosBaseClass._newHelper)
{
	// A null peer is sent as an empty string; serviceType is passed through unchanged.
	var _ret = MCNearbyServiceBrowser.UP_MCNearbyServiceBrowser_alloc_initWithPeer_serviceType_("MCNearbyServiceBrowser", (myPeerID == null) ? "" : myPeerID.Uuid, serviceType);
	if (_ret!=null && _ret.Length > 0) {
		this._Init("MCNearbyServiceBrowser", _ret);
	} else {
		this._uuid = null; // failed creation
	}
}
#endregion
#region static constructor
static MCNearbyServiceBrowser() {
	// Reading the flag forces _MultipeerInit's static initialization before this type is used; the
	// body does nothing else.
	if (_MultipeerInit._initialized) {
	}
}
#endregion
#region events
/// <summary>
/// Shared by all three events: whichever event is subscribed first creates it, and later
/// subscriptions to any event reuse it.
/// </summary>
private _MCNearbyServiceBrowserDelegate _Delegate;
/// <summary>Creates a new delegate for the object and handles the given event with the given method.</summary>
public event EventHandler<DidNotStartBrowsingForPeersEventArgs> DidNotStartBrowsingForPeers {
	add {
		if (_Delegate == null) {
			_Delegate = new _MCNearbyServiceBrowserDelegate();
		}
		// The native delegate is read back and replaced when it differs, so subscribing to any
		// event overwrites a delegate assigned earlier through the Delegate property.
		if (Delegate != _Delegate) {
			Delegate = _Delegate;
		}
		_Delegate._DidNotStartBrowsingForPeersHandlers += value;
	}
	remove {
		// Unsubscribing never uninstalls the internal delegate, even when all three handler lists
		// become empty.
		if (_Delegate != null) {
			_Delegate._DidNotStartBrowsingForPeersHandlers -= value;
		}
	}
}
/// <summary>Creates a new delegate for the object and handles the given event with the given method.</summary>
public event EventHandler<FoundEventArgs> Found {
	add {
		if (_Delegate == null) {
			_Delegate = new _MCNearbyServiceBrowserDelegate();
		}
		if (Delegate != _Delegate) {
			Delegate = _Delegate;
		}
		// Handlers for Found are kept separately from the other two events, so each callback
		// reaches only its own subscribers.
		_Delegate._FoundHandlers += value;
	}
	remove {
		if (_Delegate != null) {
			_Delegate._FoundHandlers -= value;
		}
	}
}
/// <summary>Creates a new delegate for the object and handles the given event with the given method.</summary>
public event EventHandler<LostEventArgs> Lost {
	add {
		if (_Delegate == null) {
			_Delegate = new _MCNearbyServiceBrowserDelegate();
		}
		if (Delegate != _Delegate) {
			Delegate = _Delegate;
		}
		// Same subscription steps as the other two events; only the handler list differs.
		_Delegate._LostHandlers += value;
	}
	remove {
		if (_Delegate != null) {
			_Delegate._LostHandlers -= value;
		}
	}
}
#endregion
#region static methods
/// <summary>Objective-C class method InstancesRespondToSelector</summary>
public static new Boolean InstancesRespondToSelector(string selectorName) {
	// The query is made for the class named "MCNearbyServiceBrowser", whatever C# subclass it is
	// called through.
	return NSObject.UP_NSObject_instancesRespondToSelector("MCNearbyServiceBrowser", selectorName);
}
#endregion
#region constant and static class members
/// <summary>Returns true if a class of the same name exists in the Objective-C environment.</summary>
public static new bool ClassExists { get { return MCNearbyServiceBrowser.InstancesRespondToSelector("init"); } }
#endregion
#region object properties
public virtual MCNearbyServiceBrowserDelegate Delegate { get {
	var __retString = MCNearbyServiceBrowser.UP_MCNearbyServiceBrowser_get_delegate(this.Uuid);
	// The returned uuid is mapped by _ObjectCache to a wrapper of the delegate type.
	var __retCache = _ObjectCache._Create(typeof(MCNearbyServiceBrowserDelegate), __retString) as MCNearbyServiceBrowserDelegate;
	return __retCache; } set {
	// A null value clears the native delegate with an empty string.
	MCNearbyServiceBrowser.UP_MCNearbyServiceBrowser_set_delegate(this.Uuid, (value==null) ? "" : value.Uuid);
}}

public virtual MCPeerID myPeerID { get {
	var __retString = MCNearbyServiceBrowser.UP_MCNearbyServiceBrowser_get_myPeerID(this.Uuid);
	// The returned uuid string becomes an MCPeerID wrapper through _ObjectCache.
	var __retCache = _ObjectCache._Create(typeof(MCPeerID), __retString) as MCPeerID;
	return __retCache; }
}

public virtual string serviceType { get {
	var __retString = MCNearbyServiceBrowser.UP_MCNearbyServiceBrowser_get_serviceType(this.Uuid);
	// Returned exactly as native code supplies it.
	return __retString; }
}
#endregion
#region methods
/// <summary>Objective-C method wrapper for invitePeer:toSession:withContext:timeout:</summary>
public virtual void InvitePeer(MCPeerID peerID, MCSession session, NSData context, double timeout) {
	// Each null object argument is sent as an empty string instead of a uuid; the timeout double
	// is passed through unchanged.
	MCNearbyServiceBrowser.UP_MCNearbyServiceBrowser_invitePeer_toSession_withContext_timeout_(this.Uuid, (peerID == null) ? "" : peerID.Uuid, (session == null) ? "" : session.Uuid, (context == null) ? "" : context.Uuid, timeout);
}

/// <summary>Objective-C method wrapper for startBrowsingForPeers</summary>
public virtual void StartBrowsing() {
	// Discovery results and failures come back only through the delegate callbacks, so an event
	// subscription or a Delegate set before this call decides who receives them.
	MCNearbyServiceBrowser.UP_MCNearbyServiceBrowser_startBrowsingForPeers(this.Uuid);
}

/// <summary>Objective-C method wrapper for stopBrowsingForPeers</summary>
public virtual void StopBrowsing() {
	MCNearbyServiceBrowser.UP_MCNearbyServiceBrowser_stopBrowsingForPeers(this.Uuid);
}
#endregion
#region event args
/// <summary>Event args for DidNotStartBrowsingForPeers</summary>
public class DidNotStartBrowsingForPeersEventArgs : EventArgs {
	/// <summary>Event argument for error</summary>
	public readonly NSError error;
	/// <summary>Constructor for DidNotStartBrowsingForPeersEventArgs.</summary>
	public DidNotStartBrowsingForPeersEventArgs(NSError error) {
		// The error is fixed at construction in a readonly field.
		this.error = error;
	}
}
/// <summary>Event args for Found</summary>
public class FoundEventArgs : EventArgs {
	/// <summary>Event argument for peerID</summary>
	public readonly MCPeerID peerID;
	/// <summary>Event argument for info</summary>
	public readonly Dictionary<object, object> info;
	/// <summary>Constructor for FoundEventArgs.</summary>
	public FoundEventArgs(MCPeerID peerID, Dictionary<object, object> info) {
		// peerID and info are stored as received; info may be null when the native discovery info
		// did not decode to a dictionary.
		this.peerID = peerID;
		this.info = info;
	}
}
/// <summary>Event args for Lost</summary>
public class LostEventArgs : EventArgs {
	/// <summary>Event argument for peerID</summary>
	public readonly MCPeerID peerID;
	/// <summary>Constructor for LostEventArgs.</summary>
	public LostEventArgs(MCPeerID peerID) {
		this.peerID = peerID;
	}
}
#endregion
#region internal delegate class
/// <summary>
/// Overrides all three browser callbacks, so the base _InitImplementedMethods sees an override for
/// each and registers all three selectors natively for every instance.
/// </summary>
internal class _MCNearbyServiceBrowserDelegate : MCNearbyServiceBrowserDelegate {
	/// <summary>Event handlers for DidNotStartBrowsingForPeers</summary>
	internal EventHandler<MCNearbyServiceBrowser.DidNotStartBrowsingForPeersEventArgs> _DidNotStartBrowsingForPeersHandlers;
	/// <summary>Event handlers for Found</summary>
	internal EventHandler<MCNearbyServiceBrowser.FoundEventArgs> _FoundHandlers;
	/// <summary>Event handlers for Lost</summary>
	internal EventHandler<MCNearbyServiceBrowser.LostEventArgs> _LostHandlers;
	/// <summary>Empty constructor</summary>
	public _MCNearbyServiceBrowserDelegate() {
	}
	/// <summary>._MCNearbyServiceBrowserDelegate.DidNotStartBrowsingForPeers</summary>
	public override void DidNotStartBrowsingForPeers(MCNearbyServiceBrowser browser, NSError error) {
		// Each override drops the callback when its list has no subscribers; otherwise the browser
		// becomes the event sender.
		if (_DidNotStartBrowsingForPeersHandlers != null) {
			_DidNotStartBrowsingForPeersHandlers(browser, new DidNotStartBrowsingForPeersEventArgs(error));
		}
	}
	/// <summary>._MCNearbyServiceBrowserDelegate.Found</summary>
	public override void Found(MCNearbyServiceBrowser browser, MCPeerID peerID, Dictionary<object, object> info) {
		if (_FoundHandlers != null) {
			// The peer and its discovery info are passed to subscribers together in one
			// FoundEventArgs.
			_FoundHandlers(browser, new FoundEventArgs(peerID, info));
		}
	}
	/// <summary>._MCNearbyServiceBrowserDelegate.Lost</summary>
	public override void Lost(MCNearbyServiceBrowser browser, MCPeerID peerID) {
		if (_LostHandlers != null) {
			// Lost carries only the peer, because the native callback supplies no discovery info.
			_LostHandlers(browser, new LostEventArgs(peerID));
		}
	}
}
#endregion
}
}
