/*
 * Wraps a native nearby-service advertiser object in a C# class and addresses it by a uuid string.
 * Constructors either ask native code to allocate the object and keep the returned uuid, or attach
 * to an uuid that already exists. Property getters and the start/stop methods forward that uuid to
 * native entry points. They turn returned strings back into wrappers through _ObjectCache or into
 * dictionaries through _Serializer. The DidNotStartAdvertisingPeer event rests on a private
 * _MCNearbyServiceAdvertiserDelegate: the first subscription creates it, each subscription makes
 * sure it is the native delegate, and the native callback then invokes the subscribed handlers.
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
/// Every instance member below passes this.Uuid to native code, so a wrapper whose creation failed
/// carries a null uuid into those calls.
/// </summary>
public class MCNearbyServiceAdvertiser : NSObject {
#region calls
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceAdvertiser_get_delegate")]
protected static extern string UP_MCNearbyServiceAdvertiser_get_delegate(string objUuid);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceAdvertiser_set_delegate")]
protected static extern void UP_MCNearbyServiceAdvertiser_set_delegate(string objUuid, string value);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceAdvertiser_get_discoveryInfo")]
protected static extern string UP_MCNearbyServiceAdvertiser_get_discoveryInfo(string objUuid);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceAdvertiser_get_myPeerID")]
protected static extern string UP_MCNearbyServiceAdvertiser_get_myPeerID(string objUuid);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceAdvertiser_get_serviceType")]
protected static extern string UP_MCNearbyServiceAdvertiser_get_serviceType(string objUuid);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceAdvertiser_alloc_initWithPeer_discoveryInfo_serviceType_")]
protected static extern string UP_MCNearbyServiceAdvertiser_alloc_initWithPeer_discoveryInfo_serviceType_(string className, string myPeerID, string info, string serviceType);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceAdvertiser_startAdvertisingPeer")]
protected static extern void UP_MCNearbyServiceAdvertiser_startAdvertisingPeer(string objUuid);
[DllImport("__Internal", EntryPoint="UP_MCNearbyServiceAdvertiser_stopAdvertisingPeer")]
protected static extern void UP_MCNearbyServiceAdvertiser_stopAdvertisingPeer(string objUuid);
#endregion
#region constructors
/// <summary>
/// Builds the wrapper without allocating or attaching to any native object.
/// </summary>
public MCNearbyServiceAdvertiser(_NewHelper helper)
	: base(helper)
{
}
/// <summary>
/// Attaches to a native advertiser that already exists under the given uuid rather than allocating
/// a new one.
/// </summary>
public MCNearbyServiceAdvertiser(_NewHelper helper, string uuid)
	: base(helper)
{
	this._Init("MCNearbyServiceAdvertiser", uuid);
}
/// <summary>The default constructor.</summary>
public MCNearbyServiceAdvertiser()
	: base(_IosBaseClass._newHelper)
{
	// Native allocation returns the new object's uuid; a null or empty string means creation
	// failed, and the wrapper keeps a null uuid.
	var _ret = _IosBaseClass.UP_NSObject_alloc_init("MCNearbyServiceAdvertiser");
	if (_ret!=null && _ret.Length > 0) {
		this._Init("MCNearbyServiceAdvertiser", _ret);
	} else {
		this._uuid = null; // failed creation
	}
}
/// <summary>Wrapper for the objective-c constructor</summary>
public MCNearbyServiceAdvertiser(MCPeerID myPeerID, Dictionary<object, object> info, string serviceType)
	: base(_IosBaseClass._newHelper)
{
	// A null peer is sent as an empty string, info is serialized to text, and serviceType is
	// passed through unchanged.
	var _ret = MCNearbyServiceAdvertiser.UP_MCNearbyServiceAdvertiser_alloc_initWithPeer_discoveryInfo_serviceType_("MCNearbyServiceAdvertiser", (myPeerID == null) ? "" : myPeerID.Uuid, _Serializer._Serialize(info), serviceType);
	if (_ret!=null && _ret.Length > 0) {
		this._Init("MCNearbyServiceAdvertiser", _ret);
	} else {
		this._uuid = null; // failed creation
	}
}
#endregion
#region static constructor
static MCNearbyServiceAdvertiser() {
	// Reading the flag forces _MultipeerInit's static initialization before this type is used; the
	// empty body does nothing else.
	if (_MultipeerInit._initialized) {
	}
}
#endregion
#region events
/// <summary>
/// Created on the first event subscription and shared by every later one, so all subscribers are
/// served by one native delegate.
/// </summary>
private _MCNearbyServiceAdvertiserDelegate _Delegate;
/// <summary>Creates a new delegate for the object and handles the given event with the given method.</summary>
public event EventHandler<DidNotStartAdvertisingPeerEventArgs> DidNotStartAdvertisingPeer {
	add {
		if (_Delegate == null) {
			_Delegate = new _MCNearbyServiceAdvertiserDelegate();
		}
		// The current delegate is read back from native code and replaced when it differs, so
		// subscribing overwrites any delegate assigned earlier through the Delegate property.
		if (Delegate != _Delegate) {
			Delegate = _Delegate;
		}
		_Delegate._DidNotStartAdvertisingPeerHandlers += value;
	}
	// Removing a handler leaves the internal delegate installed natively, even when its handler
	// list becomes empty.
	remove {
		if (_Delegate != null) {
			_Delegate._DidNotStartAdvertisingPeerHandlers -= value;
		}
	}
}
#endregion
#region static methods
/// <summary>Objective-C class method InstancesRespondToSelector</summary>
public static new Boolean InstancesRespondToSelector(string selectorName) {
	// Asks the native runtime about instances of the class named "MCNearbyServiceAdvertiser",
	// whatever C# subclass the call is made through.
	return NSObject.UP_NSObject_instancesRespondToSelector("MCNearbyServiceAdvertiser", selectorName);
}
#endregion
#region constant and static class members
/// <summary>Returns true if a class of the same name exists in the Objective-C environment.</summary>
public static new bool ClassExists { get { return MCNearbyServiceAdvertiser.InstancesRespondToSelector("init"); } }
#endregion
#region object properties
public virtual MCNearbyServiceAdvertiserDelegate Delegate { get {
	var __retString = MCNearbyServiceAdvertiser.UP_MCNearbyServiceAdvertiser_get_delegate(this.Uuid);
	// Native code returns the delegate's uuid, and _ObjectCache maps it to a wrapper of the
	// delegate type.
	var __retCache = _ObjectCache._Create(typeof(MCNearbyServiceAdvertiserDelegate), __retString) as MCNearbyServiceAdvertiserDelegate;
	return __retCache; } set {
	// A null value clears the native delegate by sending an empty string.
	MCNearbyServiceAdvertiser.UP_MCNearbyServiceAdvertiser_set_delegate(this.Uuid, (value==null) ? "" : value.Uuid);
}}

public virtual Dictionary<object, object> discoveryInfo { get {
	var __retString = MCNearbyServiceAdvertiser.UP_MCNearbyServiceAdvertiser_get_discoveryInfo(this.Uuid);
	// The value arrives as serialized text; anything that does not decode to a Dictionary<object,
	// object> yields null.
	var __retCache = _Serializer._Deserialize(__retString) as Dictionary<object, object>;
	return __retCache; }
}

public virtual MCPeerID myPeerID { get {
	var __retString = MCNearbyServiceAdvertiser.UP_MCNearbyServiceAdvertiser_get_myPeerID(this.Uuid);
	// The returned uuid string is turned into an MCPeerID wrapper through _ObjectCache.
	var __retCache = _ObjectCache._Create(typeof(MCPeerID), __retString) as MCPeerID;
	return __retCache; }
}

public virtual string serviceType { get {
	var __retString = MCNearbyServiceAdvertiser.UP_MCNearbyServiceAdvertiser_get_serviceType(this.Uuid);
	// The string is returned exactly as native code supplies it, without decoding.
	return __retString; }
}
#endregion
#region methods
/// <summary>Objective-C method wrapper for startAdvertisingPeer</summary>
public virtual void StartAdvertisingPeer() {
	MCNearbyServiceAdvertiser.UP_MCNearbyServiceAdvertiser_startAdvertisingPeer(this.Uuid);
}

/// <summary>Objective-C method wrapper for stopAdvertisingPeer</summary>
public virtual void StopAdvertisingPeer() {
	MCNearbyServiceAdvertiser.UP_MCNearbyServiceAdvertiser_stopAdvertisingPeer(this.Uuid);
}
#endregion
#region event args
/// <summary>Event args for DidNotStartAdvertisingPeer</summary>
public class DidNotStartAdvertisingPeerEventArgs : EventArgs {
	/// <summary>Event argument for error</summary>
	public readonly NSError error;
	/// <summary>Constructor for DidNotStartAdvertisingPeerEventArgs.</summary>
	public DidNotStartAdvertisingPeerEventArgs(NSError error) {
		// The error is captured once at construction; the readonly field cannot be reassigned by
		// handlers.
		this.error = error;
	}
}
#endregion
#region internal delegate class
/// <summary>
/// Because this class overrides DidNotStartAdvertisingPeer, the base _InitImplementedMethods
/// detects an override, so the failure selector is registered natively for every instance.
/// </summary>
internal class _MCNearbyServiceAdvertiserDelegate : MCNearbyServiceAdvertiserDelegate {
	/// <summary>Event handlers for DidNotStartAdvertisingPeer</summary>
	internal EventHandler<MCNearbyServiceAdvertiser.DidNotStartAdvertisingPeerEventArgs> _DidNotStartAdvertisingPeerHandlers;
	/// <summary>Empty constructor</summary>
	public _MCNearbyServiceAdvertiserDelegate() {
	}
	/// <summary>._MCNearbyServiceAdvertiserDelegate.DidNotStartAdvertisingPeer</summary>
	public override void DidNotStartAdvertisingPeer(MCNearbyServiceAdvertiser advertiser, NSError error) {
		// With no subscribers the callback is dropped; otherwise every subscriber receives the
		// advertiser as sender and the error wrapped in event args.
		if (_DidNotStartAdvertisingPeerHandlers != null) {
			_DidNotStartAdvertisingPeerHandlers(advertiser, new DidNotStartAdvertisingPeerEventArgs(error));
		}
	}
}
#endregion
}
}
