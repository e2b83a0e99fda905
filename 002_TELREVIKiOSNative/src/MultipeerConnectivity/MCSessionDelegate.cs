/*
 * Bridges native multipeer session delegate events to managed code. A subclass implements the four
 * abstract methods. _InitImplementedMethods wraps each one in an Action, keeps it in a _ref field,
 * and assigns it to a write-only property. That property's setter registers a static callback with
 * _CallbackCache and passes the result, with this object's Uuid, to the matching native setter.
 * When the native side fires, the static callback rebuilds the arguments from a string-keyed
 * dictionary and invokes the stored delegate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.MultipeerConnectivity
{
	public abstract class MCSessionDelegate : _IosBaseDelegate
	{
		/// <summary>
		/// Each _ref field holds the Action created in _InitImplementedMethods, so it stays
		/// reachable while this object lives; the write-only properties below store nothing
		/// themselves.
		/// </summary>
		private Action<MCSession, string, MCPeerID, NSURL, NSError> _session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler_ref;
		private Action<MCSession, NSData, MCPeerID> _session_didReceiveData_fromPeer__handler_ref;
		private Action<MCSession, string, MCPeerID, NSProgress> _session_didStartReceivingResourceWithName_fromPeer_withProgress__handler_ref;
		private Action<MCSession, MCPeerID, MCSessionState> _session_peer_didChangeState__handler_ref;
		#region Externs
		[DllImport ("__Internal")]
		extern protected static void UP_MCSessionDelegate_set__session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler (string objUuid, string value);
		
		[DllImport ("__Internal")]
		extern protected static void UP_MCSessionDelegate_set__session_didReceiveData_fromPeer__handler (string objUuid, string value);
		
		[DllImport ("__Internal")]
		extern protected static void UP_MCSessionDelegate_set__session_didStartReceivingResourceWithName_fromPeer_withProgress__handler (string objUuid, string value);
		
		[DllImport ("__Internal")]
		extern protected static void UP_MCSessionDelegate_set__session_peer_didChangeState__handler (string objUuid, string value);
		
		#endregion
		
		#region Delegate methods
		
		/// <summary>
		/// Subclasses must implement all four, and each is registered with the native side in
		/// _InitImplementedMethods.
		/// </summary>
		public abstract void DidFinishReceivingResourceWithName (MCSession session, string resourceName, MCPeerID peerID, NSURL localURL, NSError error);
		public abstract void DidReceive (MCSession session, NSData data, MCPeerID peerID);
		public abstract void DidStartReceivingResourceWithName (MCSession session, string resourceName, MCPeerID peerID, NSProgress progress);
		public abstract void DidChange (MCSession session, MCPeerID peerID, MCSessionState state);
			
		#endregion
		
		#region Constructors
		/// <summary>
		/// Uses the shared helper and the native class name UP_MCSessionDelegate.
		/// </summary>
		public MCSessionDelegate () : base (_IosBaseClass._newHelper, "UP_MCSessionDelegate")
		{
		}
		
		/// <summary>
		/// Lets a subclass pass its own helper and native class name to the base.
		/// </summary>
		protected MCSessionDelegate (_IosBaseClass._NewHelper helper, string className) : base (helper, className)
		{
		}
		#endregion
		
		#region Properties
		private Action<MCSession, string, MCPeerID, NSURL, NSError> _session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler {
			set {
				// A null value sends an empty string to the native setter; otherwise the static
				// callback, the handler and this object go to _CallbackCache._Add, and the string
				// it returns is sent, keyed by Uuid.
				UP_MCSessionDelegate_set__session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler (Uuid, value == null ? "" : _CallbackCache._Add (_set__session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler_value_callback, value, this));
			}
		}
		
		private static object _set__session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler_value_callback (Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			// The as-cast yields null if the stored delegate has another signature, and the call
			// below would then throw NullReferenceException.
			var del = _callbackGeneric as Action<MCSession, string, MCPeerID, NSURL, NSError>;						
			// Each key must be present in args or the indexer throws KeyNotFoundException; the
			// string under it goes to _ObjectCache._Create to get the MCSession wrapper.
			var session = _ObjectCache._Create (typeof(MCSession), args ["session"] as string) as MCSession;
			// The resource name arrives as a plain string and needs no wrapper.
			var resourceName = args ["resourceName"] as string;
			var peerID = _ObjectCache._Create (typeof(MCPeerID), args ["peerID"] as string) as MCPeerID;
			var localURL = _ObjectCache._Create (typeof(NSURL), args ["localURL"] as string) as NSURL;
			var error = _ObjectCache._Create (typeof(NSError), args ["error"] as string) as NSError;
			del (session, resourceName, peerID, localURL, error);
			// Returns null because every handler is an Action with no result to pass back.
			return null;			
		}
		
		private Action<MCSession, NSData, MCPeerID> _session_didReceiveData_fromPeer__handler {
			set {
				// Registers the data handler the same way, sending an empty string when value is
				// null.
				UP_MCSessionDelegate_set__session_didReceiveData_fromPeer__handler (Uuid, value == null ? "" : _CallbackCache._Add (_set__session_didReceiveData_fromPeer__handler_value_callback, value, this));
			}
		}
		
		private static object _set__session_didReceiveData_fromPeer__handler_value_callback (Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			var del = _callbackGeneric as Action<MCSession, NSData, MCPeerID>;						
			var session = _ObjectCache._Create (typeof(MCSession), args ["session"] as string) as MCSession;
			// The payload comes from the string under "data", wrapped through _ObjectCache like
			// the session and peer.
			var data = _ObjectCache._Create (typeof(NSData), args ["data"] as string) as NSData;
			var peerID = _ObjectCache._Create (typeof(MCPeerID), args ["peerID"] as string) as MCPeerID;
			del (session, data, peerID);
			return null;			
		}
		
		private Action<MCSession, string, MCPeerID, NSProgress> _session_didStartReceivingResourceWithName_fromPeer_withProgress__handler {
			set {
				UP_MCSessionDelegate_set__session_didStartReceivingResourceWithName_fromPeer_withProgress__handler (Uuid, value == null ? "" : _CallbackCache._Add (_set__session_didStartReceivingResourceWithName_fromPeer_withProgress__handler_value_callback, value, this));
			}
		}
		
		private static object _set__session_didStartReceivingResourceWithName_fromPeer_withProgress__handler_value_callback (Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			var del = _callbackGeneric as Action<MCSession, string, MCPeerID, NSProgress>;						
			var session = _ObjectCache._Create (typeof(MCSession), args ["session"] as string) as MCSession;
			var resourceName = args ["resourceName"] as string;
			var peerID = _ObjectCache._Create (typeof(MCPeerID), args ["peerID"] as string) as MCPeerID;
			// Progress is wrapped like the other objects, so the handler receives an NSProgress
			// instance.
			var progress = _ObjectCache._Create (typeof(NSProgress), args ["progress"] as string) as NSProgress;
			del (session, resourceName, peerID, progress);
			return null;			
		}
		
		private Action<MCSession, MCPeerID, MCSessionState> _session_peer_didChangeState__handler {
			set {
				UP_MCSessionDelegate_set__session_peer_didChangeState__handler (Uuid, value == null ? "" : _CallbackCache._Add (_set__session_peer_didChangeState__handler_value_callback, value, this));
			}
		}
		
		private static object _set__session_peer_didChangeState__handler_value_callback (Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			var del = _callbackGeneric as Action<MCSession, MCPeerID, MCSessionState>;						
			var session = _ObjectCache._Create (typeof(MCSession), args ["session"] as string) as MCSession;
			var peerID = _ObjectCache._Create (typeof(MCPeerID), args ["peerID"] as string) as MCPeerID;
			// State is not wrapped: Enum.ToObject turns the integral value into MCSessionState, so
			// 2 becomes Connected and 1 Connecting, and a null value throws ArgumentNullException.
			var state = (MCSessionState)Enum.ToObject (typeof(MCSessionState), args ["state"]);
			del (session, peerID, state);
			return null;			
		}
		#endregion
		
		#region Statics
		static MCSessionDelegate ()
		{
			// Reading _initialized forces the _MultipeerInit static constructor to run first, so
			// core and native setup happen before any MCSessionDelegate is used; the read, not the
			// empty body, is what matters.
			if (_MultipeerInit._initialized) {
			}
		}
		
		#endregion
		
		protected override void _InitImplementedMethods ()
		{
			// Calling the base first keeps whatever the base class registers.
			base._InitImplementedMethods ();
			// Each pair stores the Action in its _ref field and then assigns it to the property,
			// which registers it natively; setting only the field would register nothing.
			_session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler_ref = new Action<MCSession, string, MCPeerID, NSURL, NSError> (DidFinishReceivingResourceWithName);
			_session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler = _session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler_ref;
			_session_didReceiveData_fromPeer__handler_ref = new Action<MCSession, NSData, MCPeerID> (DidReceive);
			_session_didReceiveData_fromPeer__handler = _session_didReceiveData_fromPeer__handler_ref;
			_session_didStartReceivingResourceWithName_fromPeer_withProgress__handler_ref = new Action<MCSession, string, MCPeerID, NSProgress> (DidStartReceivingResourceWithName);
			_session_didStartReceivingResourceWithName_fromPeer_withProgress__handler = _session_didStartReceivingResourceWithName_fromPeer_withProgress__handler_ref;
			_session_peer_didChangeState__handler_ref = new Action<MCSession, MCPeerID, MCSessionState> (DidChange);
			_session_peer_didChangeState__handler = _session_peer_didChangeState__handler_ref;
		}
	}
}
