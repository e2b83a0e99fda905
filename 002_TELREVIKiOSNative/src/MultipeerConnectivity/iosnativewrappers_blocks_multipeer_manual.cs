using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;



// PRAGMA MARK: - file MCPeerID 
namespace TELREVIK.iOS.Native.MultipeerConnectivity {
/// <summary>
/// Stores the identification of each player in a multipeer session.
/// </summary>
public class MCPeerID : TELREVIK.iOS.Native.Foundation.NSObject 
{
#region Properties (1 read-only)

/// <summary>
/// The user-friendly name of the peer. (read-only)
/// </summary>
public virtual string displayName {
    // The name is fetched from native on every read and is not cached here.
    get { return UP_MCPeerID_get_displayName (Uuid); }
}

#endregion // Properties


#region DLLImports

    /// <summary>
    /// "__Internal" binds to functions linked statically into the app binary, which is how iOS
    /// native plugins are exposed.
    /// </summary>
    [DllImport ("__Internal")] 
    protected static extern string UP_MCPeerID_get_displayName (string objUuid);

    [DllImport ("__Internal")] 
    protected static extern string UP_MCPeerID_alloc_initWithDisplayName_ (string className, string myDisplayName);



#endregion // DLLImports


#region Constructors
/// Constructor for C# subclasses.
public MCPeerID (TELREVIK.iOS.Native.Internals._IosBaseClass._NewHelper helper) : base (helper) {}

/// Constructor for ObjC subclasses.
public MCPeerID (TELREVIK.iOS.Native.Internals._IosBaseClass._NewHelper helper, string uuid) : base (helper) {
    // This call is needed for ObjC subclasses to complete initialization
    _Init ("MCPeerID", uuid);
}

/// <summary>
/// This uses plain alloc/init, so the peer has no display name set from here.
/// </summary>
public MCPeerID () : base (TELREVIK.iOS.Native.Internals._IosBaseClass._newHelper)
{
    string _ret = TELREVIK.iOS.Native.Internals._IosBaseClass.UP_NSObject_alloc_init ("MCPeerID");
    // A null or empty handle means native alloc/init produced no object. The instance is then left
    // with a null _uuid instead of calling _Init.
    if (_ret != null && _ret.Length > 0) {
        _Init ("MCPeerID", _ret);
    } else { 
        _uuid = null;
    }
} // MCPeerID

public MCPeerID (string myDisplayName) : base (TELREVIK.iOS.Native.Internals._IosBaseClass._newHelper)
{
    string _ret = UP_MCPeerID_alloc_initWithDisplayName_ ("MCPeerID", myDisplayName);
    // This follows the same rule as the parameterless constructor: a failed initWithDisplayName:
    // leaves _uuid null.
    if (_ret != null && _ret.Length > 0) {
        _Init ("MCPeerID", _ret);
    } else { 
        _uuid = null;
    }
} // MCPeerID


static MCPeerID ()
{
	// The empty if reads _MultipeerInit._initialized only for its side effect. Touching that
	// static field makes the runtime run _MultipeerInit's static initialization before any
	// MCPeerID member is used. Removing the read would skip that setup.
	if (TELREVIK.iOS.Native.Internals._MultipeerInit._initialized) {}
} // static MCPeerID
#endregion // Constructors


#region Methods 

/// <summary>
/// Returns true if:
/// 1. This class supports a particular instance method
/// 2. There's no compile-time issue which prevents that instance method from being called, for example, a constant was deprecated or removed in the OS SDK used to build this library.
/// </summary>
/// If false, trying to call that instance method will fail with an exception.<br/>
public static bool InstancesRespondToSelector (string selectorName)
{
    // The query runs against the native class named "MCPeerID", whatever C# subclass calls it.
    return TELREVIK.iOS.Native.Foundation.NSObject.UP_NSObject_instancesRespondToSelector ("MCPeerID", selectorName);
} // InstancesRespondToSelector


/// <summary>
/// Returns true if class is supported by iOS build library. 
/// </summary>
/// If false, use of this class will fail with an exception.<br/>
public static bool ClassExists {
    // The class counts as present when its instances respond to "init".
    get { return InstancesRespondToSelector ("init"); }
}

#endregion // Methods 
} // MCPeerID
} // namespace TELREVIK.iOS.Native.MultipeerConnectivity 


// PRAGMA MARK: - file MCSession 
namespace TELREVIK.iOS.Native.MultipeerConnectivity {
/// <summary>
/// Methods for communicating with other peers.
/// </summary>
public class MCSession : TELREVIK.iOS.Native.Foundation.NSObject 
{
/// <summary>
/// This holds the one wrapper delegate that backs every event of this session. Keeping it in a
/// field keeps it referenced for as long as the session object is.
/// </summary>
_MCSessionDelegate _Delegate;

#region Properties (4 read-only)

/// <summary>
/// The list of currently connected peers. (read-only)
/// </summary>
public virtual object[] connectedPeers {
    // The native string is deserialized, and anything that is not an object[] comes back as null.
    get { return TELREVIK.iOS.Native.Internals._Serializer._Deserialize (UP_MCSession_get_connectedPeers (Uuid)) as object[]; }
}

/// <summary>
/// The delegate object that handles session-related events.
/// </summary>
public virtual MCSessionDelegate Delegate {
    // The getter asks native for the current delegate on every read and wraps the handle through
    // _ObjectCache. If it is not an MCSessionDelegate, the as-cast gives null.
    get { var _res = UP_MCSession_get_delegate (Uuid); return TELREVIK.iOS.Native.Internals._ObjectCache._Create (typeof(MCSessionDelegate), _res) as MCSessionDelegate; }
    // Assigning null sends an empty string to native, the same convention used for other null
    // object arguments in this file.
    set { UP_MCSession_set_delegate (Uuid, value == null ? "" : value.Uuid); }
}

/// <summary>
/// The level of encryption you request for the session. (read-only)
/// </summary>
public virtual MCEncryptionPreference encryptionPreference {
    // Casting an int to an enum in C# does not validate it. A value the native side returns
    // outside MCEncryptionPreference's members passes through unchanged.
    get { int _res = UP_MCSession_get_encryptionPreference (Uuid); return (MCEncryptionPreference)_res; }
}

/// <summary>
/// The peer ID associated with the local app. (read-only)
/// </summary>
public virtual MCPeerID myPeerID {
    // The peer ID handle is wrapped through _ObjectCache on every read.
    get { var _res = UP_MCSession_get_myPeerID (Uuid); return TELREVIK.iOS.Native.Internals._ObjectCache._Create (typeof(MCPeerID), _res) as MCPeerID; }
}

/// <summary>
/// The array containing the local peer’s certificate chain. (read-only)
/// </summary>
public virtual object[] securityIdentity {
    // This follows the same rule as connectedPeers: a non-array result becomes null.
    get { return TELREVIK.iOS.Native.Internals._Serializer._Deserialize (UP_MCSession_get_securityIdentity (Uuid)) as object[]; }
}

#endregion // Properties


#region DLLImports

    [DllImport ("__Internal")] 
    protected static extern string UP_MCSession_get_connectedPeers (string objUuid);

    [DllImport ("__Internal")] 
    protected static extern string UP_MCSession_get_delegate (string objUuid);

    [DllImport ("__Internal")] 
    protected static extern void UP_MCSession_set_delegate (string objUuid, string value);

    [DllImport ("__Internal")] 
    protected static extern int UP_MCSession_get_encryptionPreference (string objUuid);

    [DllImport ("__Internal")] 
    protected static extern string UP_MCSession_get_myPeerID (string objUuid);

    [DllImport ("__Internal")] 
    protected static extern string UP_MCSession_get_securityIdentity (string objUuid);


    [DllImport ("__Internal")] 
    protected static extern void UP_MCSession_cancelConnectPeer_ (string objUuid, string peerID);

    [DllImport ("__Internal")] 
    protected static extern void UP_MCSession_connectPeer_withNearbyConnectionData_ (string objUuid, string peerID, string data);

    [DllImport ("__Internal")] 
    protected static extern void UP_MCSession_disconnect (string objUuid);

    [DllImport ("__Internal")] 
    protected static extern string UP_MCSession_alloc_initWithPeer_ (string className, string myPeerID);

    [DllImport ("__Internal")] 
    protected static extern string UP_MCSession_alloc_initWithPeer_securityIdentity_encryptionPreference_ (string className, string myPeerID, string identity, int encryptionPreference);

    [DllImport ("__Internal")] 
    protected static extern void UP_MCSession_nearbyConnectionDataForPeer_withCompletionHandler_ (string objUuid, string peerID, string completionHandler);

    [DllImport ("__Internal")] 
    protected static extern bool UP_MCSession_sendData_toPeers_withMode_error_ (string objUuid, string data, string peerIDs, int mode, string error);

    [DllImport ("__Internal")] 
    protected static extern string UP_MCSession_sendResourceAtURL_withName_toPeer_withCompletionHandler_ (string objUuid, string resourceURL, string resourceName, string peerID, string completionHandler);



#endregion // DLLImports


#region Constructors
/// Constructor for C# subclasses.
public MCSession (TELREVIK.iOS.Native.Internals._IosBaseClass._NewHelper helper) : base (helper) {}

/// Constructor for ObjC subclasses.
public MCSession (TELREVIK.iOS.Native.Internals._IosBaseClass._NewHelper helper, string uuid) : base (helper) {
    // This call is needed for ObjC subclasses to complete initialization
    _Init ("MCSession", uuid);
}

/// <summary>
/// This uses plain alloc/init with no peer. A failure leaves _uuid null.
/// </summary>
public MCSession () : base (TELREVIK.iOS.Native.Internals._IosBaseClass._newHelper)
{
    string _ret = TELREVIK.iOS.Native.Internals._IosBaseClass.UP_NSObject_alloc_init ("MCSession");
    if (_ret != null && _ret.Length > 0) {
        _Init ("MCSession", _ret);
    } else { 
        _uuid = null;
    }
} // MCSession

public MCSession (MCPeerID myPeerID) : base (TELREVIK.iOS.Native.Internals._IosBaseClass._newHelper)
{
    // A null peer is sent across as an empty string, not as null.
    string _ret = UP_MCSession_alloc_initWithPeer_ ("MCSession", myPeerID == null ? "" : myPeerID.Uuid);
    // A failed initWithPeer: leaves this session with a null _uuid.
    if (_ret != null && _ret.Length > 0) {
        _Init ("MCSession", _ret);
    } else { 
        _uuid = null;
    }
} // MCSession

public MCSession (MCPeerID myPeerID, object[] identity, MCEncryptionPreference encryptionPreference) : base (TELREVIK.iOS.Native.Internals._IosBaseClass._newHelper)
{
    // The identity array goes through _Serializer, and the encryption preference crosses as its
    // underlying int.
    string _ret = UP_MCSession_alloc_initWithPeer_securityIdentity_encryptionPreference_ ("MCSession", myPeerID == null ? "" : myPeerID.Uuid, TELREVIK.iOS.Native.Internals._Serializer._Serialize (identity), (int)encryptionPreference);
    if (_ret != null && _ret.Length > 0) {
        _Init ("MCSession", _ret);
    } else { 
        _uuid = null;
    }
} // MCSession


static MCSession ()
{
	// This reads _MultipeerInit._initialized for the same reason as in MCPeerID. MCSession must
	// not be used before _MultipeerInit's static initialization has run.
	if (TELREVIK.iOS.Native.Internals._MultipeerInit._initialized) {}
} // static MCSession
#endregion // Constructors


#region Events

/// <summary>
/// Provides the URL for the finished resource file.
/// </summary>
public class DidFinishReceivingResourceWithNameEventArgs : System.EventArgs 
{
	public readonly string resourceName;
	public readonly TELREVIK.iOS.Native.MultipeerConnectivity.MCPeerID peerID;
	public readonly TELREVIK.iOS.Native.Foundation.NSURL localURL;
	public readonly TELREVIK.iOS.Native.Foundation.NSError error;
	public DidFinishReceivingResourceWithNameEventArgs (string resourceName, MCPeerID peerID, TELREVIK.iOS.Native.Foundation.NSURL localURL, TELREVIK.iOS.Native.Foundation.NSError error)
	{
		this.resourceName = resourceName;
		this.peerID = peerID;
		this.localURL = localURL;
		this.error = error;
	}
} // DidFinishReceivingResourceWithNameEventArgs

public event System.EventHandler<DidFinishReceivingResourceWithNameEventArgs> DidFinishReceivingResourceWithName {
    add {
        // One _MCSessionDelegate is created lazily and shared by all four events. Each event only
        // adds its own handler list to it.
        if (_Delegate == null) {
            _Delegate = new _MCSessionDelegate ();
        }
        // Subscribing to any event reinstalls the shared wrapper if Delegate currently holds a
        // different object. A delegate assigned by hand is therefore replaced silently by the
        // first later subscription to any of the four events. Each check reads the native delegate
        // again through the getter.
        if (Delegate != _Delegate) {
            Delegate = _Delegate;
        }
        _Delegate._DidFinishReceivingResourceWithNameHandlers += value;
    }
    remove {
        // Removing handlers never clears Delegate or drops _Delegate. The wrapper stays installed
        // even after the last handler is gone, and its callbacks then do nothing. Removing before
        // any add is a no-op.
        if (_Delegate != null) {
            _Delegate._DidFinishReceivingResourceWithNameHandlers -= value;
        }
    }
}


/// <summary>
/// Data from a peer.
/// </summary>
public class DidReceiveEventArgs : System.EventArgs 
{
	public readonly TELREVIK.iOS.Native.Foundation.NSData data;
	public readonly TELREVIK.iOS.Native.MultipeerConnectivity.MCPeerID peerID;
	public DidReceiveEventArgs (TELREVIK.iOS.Native.Foundation.NSData data, MCPeerID peerID)
	{
		this.data = data;
		this.peerID = peerID;
	}
} // DidReceiveEventArgs

public event System.EventHandler<DidReceiveEventArgs> DidReceive {
    add {
        if (_Delegate == null) {
            _Delegate = new _MCSessionDelegate ();
        }
        if (Delegate != _Delegate) {
            Delegate = _Delegate;
        }
        _Delegate._DidReceiveHandlers += value;
    }
    remove {
        if (_Delegate != null) {
            _Delegate._DidReceiveHandlers -= value;
        }
    }
}


/// <summary>
/// Provides the NSProgress object for the resource that is being received.
/// </summary>
public class DidStartReceivingResourceWithNameEventArgs : System.EventArgs 
{
	public readonly string resourceName;
	public readonly TELREVIK.iOS.Native.MultipeerConnectivity.MCPeerID peerID;
	public readonly TELREVIK.iOS.Native.Foundation.NSProgress progress;
	public DidStartReceivingResourceWithNameEventArgs (string resourceName, MCPeerID peerID, TELREVIK.iOS.Native.Foundation.NSProgress progress)
	{
		this.resourceName = resourceName;
		this.peerID = peerID;
		this.progress = progress;
	}
} // DidStartReceivingResourceWithNameEventArgs

public event System.EventHandler<DidStartReceivingResourceWithNameEventArgs> DidStartReceivingResourceWithName {
    add {
        if (_Delegate == null) {
            _Delegate = new _MCSessionDelegate ();
        }
        if (Delegate != _Delegate) {
            Delegate = _Delegate;
        }
        _Delegate._DidStartReceivingResourceWithNameHandlers += value;
    }
    remove {
        if (_Delegate != null) {
            _Delegate._DidStartReceivingResourceWithNameHandlers -= value;
        }
    }
}


/// <summary>
/// Provides the session, peer, and state for the changed session.
/// </summary>
public class DidChangeEventArgs : System.EventArgs 
{
	public readonly TELREVIK.iOS.Native.MultipeerConnectivity.MCPeerID peerID;
	public readonly TELREVIK.iOS.Native.MultipeerConnectivity.MCSessionState state;
	public DidChangeEventArgs (MCPeerID peerID, MCSessionState state)
	{
		this.peerID = peerID;
		this.state = state;
	}
} // DidChangeEventArgs

public event System.EventHandler<DidChangeEventArgs> DidChange {
    add {
        if (_Delegate == null) {
            _Delegate = new _MCSessionDelegate ();
        }
        if (Delegate != _Delegate) {
            Delegate = _Delegate;
        }
        _Delegate._DidChangeHandlers += value;
    }
    remove {
        if (_Delegate != null) {
            _Delegate._DidChangeHandlers -= value;
        }
    }
}

/// <summary>
/// This adapter turns MCSessionDelegate overrides into the C# events on MCSession. Each handler
/// list is filled only through the session's add and remove accessors.
/// </summary>
internal class _MCSessionDelegate : TELREVIK.iOS.Native.MultipeerConnectivity.MCSessionDelegate
{
    internal System.EventHandler<DidFinishReceivingResourceWithNameEventArgs> _DidFinishReceivingResourceWithNameHandlers;
    internal System.EventHandler<DidReceiveEventArgs> _DidReceiveHandlers;
    internal System.EventHandler<DidStartReceivingResourceWithNameEventArgs> _DidStartReceivingResourceWithNameHandlers;
    internal System.EventHandler<DidChangeEventArgs> _DidChangeHandlers;
    public _MCSessionDelegate () {}

    public override void DidFinishReceivingResourceWithName (MCSession session, string resourceName, MCPeerID peerID, TELREVIK.iOS.Native.Foundation.NSURL localURL, TELREVIK.iOS.Native.Foundation.NSError error) {
        // With no subscribers the callback is dropped. The sender is the session passed in by the
        // native callback.
        if (_DidFinishReceivingResourceWithNameHandlers != null)
        {
            _DidFinishReceivingResourceWithNameHandlers (session, new DidFinishReceivingResourceWithNameEventArgs (resourceName, peerID, localURL, error));
        }
    } // public override void DidFinishReceivingResourceWithName (MCSession session, string resourceName, MCPeerID peerID, TELREVIK.iOS.Native.Foundation.NSURL localURL, TELREVIK.iOS.Native.Foundation.NSError error)

    public override void DidReceive (MCSession session, TELREVIK.iOS.Native.Foundation.NSData data, MCPeerID peerID) {
        // The callback is dropped when there are no DidReceive subscribers.
        if (_DidReceiveHandlers != null)
        {
            _DidReceiveHandlers (session, new DidReceiveEventArgs (data, peerID));
        }
    } // public override void DidReceive (MCSession session, TELREVIK.iOS.Native.Foundation.NSData data, MCPeerID peerID)

    public override void DidStartReceivingResourceWithName (MCSession session, string resourceName, MCPeerID peerID, TELREVIK.iOS.Native.Foundation.NSProgress progress) {
        // The callback is dropped when there are no DidStartReceivingResourceWithName subscribers.
        if (_DidStartReceivingResourceWithNameHandlers != null)
        {
            _DidStartReceivingResourceWithNameHandlers (session, new DidStartReceivingResourceWithNameEventArgs (resourceName, peerID, progress));
        }
    } // public override void DidStartReceivingResourceWithName (MCSession session, string resourceName, MCPeerID peerID, TELREVIK.iOS.Native.Foundation.NSProgress progress)

    public override void DidChange (MCSession session, MCPeerID peerID, MCSessionState state) {
        // The callback is dropped when there are no DidChange subscribers.
        if (_DidChangeHandlers != null)
        {
            _DidChangeHandlers (session, new DidChangeEventArgs (peerID, state));
        }
    } // public override void DidChange (MCSession session, MCPeerID peerID, MCSessionState state)
} // _MCSessionDelegate internal


#endregion // Events


#region Methods 

/// <summary>
/// Returns true if:
/// 1. This class supports a particular instance method
/// 2. There's no compile-time issue which prevents that instance method from being called, for example, a constant was deprecated or removed in the OS SDK used to build this library.
/// </summary>
/// If false, trying to call that instance method will fail with an exception.<br/>
public static bool InstancesRespondToSelector (string selectorName)
{
    // The query runs against the native class named "MCSession".
    return TELREVIK.iOS.Native.Foundation.NSObject.UP_NSObject_instancesRespondToSelector ("MCSession", selectorName);
} // InstancesRespondToSelector


/// <summary>
/// Returns true if class is supported by iOS build library. 
/// </summary>
/// If false, use of this class will fail with an exception.<br/>
public static bool ClassExists {
    get { return InstancesRespondToSelector ("init"); }
}

/// <summary>
/// Cancels an attempt to connect to a nearby peer.
/// </summary>
///
/// This method results in a call to the -session:peer:didChangeState: method that your delegate implements.<br/>
///  
/// Cancelling a connection to a nearby peer has completely different semantics than disconnecting from a peer. If you have not yet connected to the peer, cancelling the connection prevents the connection attempt from completing. If you are already connected to the peer, this method cancels the connection, as if the peer had requested disconnection from the session. As such, calling this method when you are already connected to the specified peer effectively “kicks” the peer from the session if they do not reconnect within the time-out period.<br/>
public virtual void CancelConnectPeer (MCPeerID peerID) {
    // A null peer becomes an empty string before the native call.
    UP_MCSession_cancelConnectPeer_ (Uuid, peerID == null ? "" : peerID.Uuid);
} // CancelConnectPeer


/// <summary>
/// Connects a nearby peer after you browse successfully for the peer.
/// </summary>
///
/// This method results in a call to the -session:peer:didChangeState: method after the attempt succeeds or fails.<br/>
public virtual void ConnectPeer (MCPeerID peerID, TELREVIK.iOS.Native.Foundation.NSData data) {
    // A null peer or null data each becomes an empty string.
    UP_MCSession_connectPeer_withNearbyConnectionData_ (Uuid, peerID == null ? "" : peerID.Uuid, data == null ? "" : data.Uuid);
} // ConnectPeer


/// <summary>
/// Disconnects the current user from the session.
/// </summary>
///
/// Calling this method might result in a call to the -session:peer:didChangeState: method, indicating the changed connection state for the peers. When a peer disconnects, all peers with which it was connected receive this notification.<br/>
public virtual void Disconnect () {
    UP_MCSession_disconnect (Uuid);
} // Disconnect


/// <summary>
/// Asynchronously fetches a data blob that the remote peer can use for connecting to the specified peer.
/// </summary>
///
/// The connection data returned can then be sent to the client so that they may connect to the specified peer by calling connectPeer:withNearbyConnectionData:.<br/>
public virtual void NearbyConnectionData (MCPeerID peerID, System.Action<TELREVIK.iOS.Native.Foundation.NSData, TELREVIK.iOS.Native.Foundation.NSError> completionHandler) {
    // A null completion handler is sent as an empty string. Otherwise the handler is stored in
    // _CallbackCache with the static trampoline below and this session, and the returned key
    // crosses to native.
    UP_MCSession_nearbyConnectionDataForPeer_withCompletionHandler_ (Uuid, peerID == null ? "" : peerID.Uuid, completionHandler == null ? "" : TELREVIK.iOS.Native.Internals._CallbackCache._Add (_nearbyConnectionDataForPeer_withCompletionHandler__completionHandler_callback, completionHandler, this));
} // NearbyConnectionData
/// <summary>
/// This is the static trampoline that _CallbackCache invokes when the native completion fires. The
/// keys "connectionData" and "error" must match what the native side sends. A missing key makes the
/// dictionary indexer throw KeyNotFoundException. A value that is present but not a string becomes
/// null before _ObjectCache._Create sees it.
/// </summary>
static object _nearbyConnectionDataForPeer_withCompletionHandler__completionHandler_callback (Delegate _callbackGeneric, Dictionary<string, object> args)
{
    var callback = _callbackGeneric as Action<TELREVIK.iOS.Native.Foundation.NSData, TELREVIK.iOS.Native.Foundation.NSError>;
    var connectionData = TELREVIK.iOS.Native.Internals._ObjectCache._Create (typeof (TELREVIK.iOS.Native.Foundation.NSData), args ["connectionData"] as string) as TELREVIK.iOS.Native.Foundation.NSData;
    var error = TELREVIK.iOS.Native.Internals._ObjectCache._Create (typeof (TELREVIK.iOS.Native.Foundation.NSError), args ["error"] as string) as TELREVIK.iOS.Native.Foundation.NSError;
    callback (connectionData, error);
    // The Action has no result, so the trampoline always returns null.
    return null;
}

/// <summary>
/// Sends data to the specified peers over a reliable channel (guaranteed delivery and order) or an unreliable channel (no guarantees).
/// </summary>
///
/// This is a synchronous call and will block until all bytes have been provided to the underlying hardware. If more bytes are sent than can be delivered over the underlying hardware, or the destination peers are no longer connected, this method may return TRUE indicating that the data will be sent later when the hardware or destination peers are ready.<br/>
///  
/// This method can only be called for connected peers. If a peer is not connected it will be silently ignored and not sent data until connected.<br/>
public virtual bool SendData (TELREVIK.iOS.Native.Foundation.NSData data, object[] peerIDs, MCSessionSendDataMode mode, TELREVIK.iOS.Native.Foundation.NSError error) {
    // peerIDs is serialized as a whole array. The NSError argument is passed by handle, or as an
    // empty string when null. The mode crosses as its underlying int.
    return UP_MCSession_sendData_toPeers_withMode_error_ (Uuid, data == null ? "" : data.Uuid, TELREVIK.iOS.Native.Internals._Serializer._Serialize (peerIDs), (int)mode, error == null ? "" : error.Uuid);
} // SendData


/// <summary>
/// Start sending file resources to remote peers over reliable channels.
/// </summary>
///
/// This is an asynchronous call, returning immediately after the NSProgress object has been returned, reporting zero bytes of progress. The NSProgress object is used to update progress reporting and receive notification of cancelation of the transfer.<br/>
public virtual TELREVIK.iOS.Native.Foundation.NSProgress SendResourceAtURL (TELREVIK.iOS.Native.Foundation.NSURL resourceURL, string resourceName, MCPeerID peerID, System.Action<TELREVIK.iOS.Native.Foundation.NSError> completionHandler) {
    // The completion handler follows the same rule as in NearbyConnectionData: null becomes an
    // empty string, otherwise it is stored in _CallbackCache with its trampoline.
    var _res = UP_MCSession_sendResourceAtURL_withName_toPeer_withCompletionHandler_ (Uuid, resourceURL == null ? "" : resourceURL.Uuid, resourceName, peerID == null ? "" : peerID.Uuid, completionHandler == null ? "" : TELREVIK.iOS.Native.Internals._CallbackCache._Add (_sendResourceAtURL_withName_toPeer_withCompletionHandler__completionHandler_callback, completionHandler, this));
    // The returned native handle is turned into an NSProgress through _ObjectCache. If the result
    // is not an NSProgress, the as-cast gives null.
    return TELREVIK.iOS.Native.Internals._ObjectCache._Create (typeof(TELREVIK.iOS.Native.Foundation.NSProgress), _res) as TELREVIK.iOS.Native.Foundation.NSProgress;
} // SendResourceAtURL
static object _sendResourceAtURL_withName_toPeer_withCompletionHandler__completionHandler_callback (Delegate _callbackGeneric, Dictionary<string, object> args)
{
    var callback = _callbackGeneric as Action<TELREVIK.iOS.Native.Foundation.NSError>;
    var error = TELREVIK.iOS.Native.Internals._ObjectCache._Create (typeof (TELREVIK.iOS.Native.Foundation.NSError), args ["error"] as string) as TELREVIK.iOS.Native.Foundation.NSError;
    callback (error);
    return null;
}

#endregion // Methods 


} // MCSession

} // namespace TELREVIK.iOS.Native.MultipeerConnectivity
