/*
 * Wraps a native multipeer browser view controller that is reached only by a uuid string passed to
 * imported functions. Constructors allocate the native controller from a browser and session, or
 * from a service type and session, and keep the returned uuid. Properties read and write native
 * state through that uuid, and the two Browser overloads pass found-peer and lost-peer notices on
 * to native code. Both events and shouldPresentNearbyHandler share one lazily created managed
 * delegate. It is installed as the native delegate when first needed, and it turns native
 * callbacks into event raises or a filter decision.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

#region iOS_Helpers
using TELREVIK.iOS.Native.Internals;

using Random = System.Random;
#endregion

namespace TELREVIK.iOS.Native.MultipeerConnectivity
{
	public class MCBrowserViewController : TELREVIK.iOS.Native.UIKit.UIViewController {
		[DllImport ("__Internal")] protected static extern string UP_MCBrowserViewController_get_browser(string objUuid);
		[DllImport ("__Internal")] protected static extern string UP_MCBrowserViewController_get_delegate(string objUuid);
		[DllImport ("__Internal")] protected static extern void UP_MCBrowserViewController_set_delegate(string objUuid, string value);
		[DllImport ("__Internal")] protected static extern uint UP_MCBrowserViewController_get_maximumNumberOfPeers(string objUuid);
		[DllImport ("__Internal")] protected static extern void UP_MCBrowserViewController_set_maximumNumberOfPeers(string objUuid, uint value);
		[DllImport ("__Internal")] protected static extern uint UP_MCBrowserViewController_get_minimumNumberOfPeers(string objUuid);
		[DllImport ("__Internal")] protected static extern void UP_MCBrowserViewController_set_minimumNumberOfPeers(string objUuid, uint value);
		[DllImport ("__Internal")] protected static extern string UP_MCBrowserViewController_get_session(string objUuid);
		[DllImport ("__Internal")] protected static extern string UP_MCBrowserViewController_alloc_initWithBrowser_session_(string className, string browser, string session);
		[DllImport ("__Internal")] protected static extern string UP_MCBrowserViewController_alloc_initWithServiceType_session_(string className, string serviceType, string session);
		[DllImport ("__Internal")] protected static extern void UP_MCBrowserViewController_browser_foundPeer_withDiscoveryInfo_(string objUuid, string browser, string peerID, string info);
		[DllImport ("__Internal")] protected static extern void UP_MCBrowserViewController_browser_lostPeer_(string objUuid, string browser, string peerID);
		
		/// <summary>
		/// One managed delegate backs DidFinish, WasCancelled and shouldPresentNearbyHandler; it
		/// stays null until one of them is first set.
		/// </summary>
		private _MCBrowserViewControllerDelegate _Delegate;
		
		public MCBrowserViewController(_IosBaseClass._NewHelper helper) : base(helper) {
		}
		public MCBrowserViewController(_IosBaseClass._NewHelper helper, string uuid) : base (helper) {
			_Init("MCBrowserViewController", uuid);
		}
		public MCBrowserViewController() : base(_IosBaseClass._newHelper) {
			string uuid = _IosBaseClass.UP_NSObject_alloc_init("MCBrowserViewController");
			// A null or empty uuid signals failed native allocation; the wrapper then keeps a null
			// uuid.
			if (uuid != null && uuid.Length > 0) {
				_Init("MCBrowserViewController", uuid);
			} else {
				this._uuid = null;
			}
		}
		public MCBrowserViewController(MCNearbyServiceBrowser browser, MCSession session) : base(_IosBaseClass._newHelper) {
			// A null browser or session is sent as an empty string rather than a uuid.
			string uuid = UP_MCBrowserViewController_alloc_initWithBrowser_session_("MCBrowserViewController", browser == null ? "" : browser.Uuid, session == null ? "" : session.Uuid);
			if (uuid != null && uuid.Length > 0) {
				_Init("MCBrowserViewController", uuid);
			} else {
				this._uuid = null;
			}
		}
		public MCBrowserViewController(string serviceType, MCSession session) : base(_IosBaseClass._newHelper) {
			string uuid = UP_MCBrowserViewController_alloc_initWithServiceType_session_("MCBrowserViewController", serviceType, session == null ? "" : session.Uuid);
			if (uuid != null && uuid.Length > 0) {
				_Init("MCBrowserViewController", uuid);
			} else {
				this._uuid = null;
			}
		}
		
		static MCBrowserViewController() {
			// Reading the flag triggers _MultipeerInit's static initialisation before first use of
			// this class.
			if (_MultipeerInit._initialized) { }
		}
		
		public event EventHandler<EventArgs> DidFinish {
			add {
				if (_Delegate == null) {
					_Delegate = new _MCBrowserViewControllerDelegate();
				}
				
				// The setter runs only when the delegate reported by native code differs from the
				// managed one, so repeated subscriptions don't re-assign it.
				if (this.Delegate != _Delegate) {
					this.Delegate = _Delegate;
				}
				_Delegate._DidFinishHandlers += value;
			}
			remove {
				// Unsubscribing leaves the delegate installed on the native controller.
				if (_Delegate != null) {
					_Delegate._DidFinishHandlers -= value;
				}
			}
		}
		
		public event EventHandler<EventArgs> WasCancelled {
			add {
				if (_Delegate == null) {
					_Delegate = new _MCBrowserViewControllerDelegate();
				}
				
				if (this.Delegate != _Delegate) {
					this.Delegate = _Delegate;
				}
				_Delegate._WasCancelledHandlers += value;
			}
			remove {
				if (_Delegate != null) {
					_Delegate._WasCancelledHandlers -= value;
				}
			}
		}
		
		public Func<MCBrowserViewController, MCPeerID, Dictionary<object, object>, bool> shouldPresentNearbyHandler {
 			get {
				// Reading never creates or installs the delegate; it returns null until a handler
				// or event has been set.
				if (_Delegate == null) {
					return null;
				}
				return _Delegate._ShouldPresentNearbyHandler;
			}
			set {
				if (_Delegate == null) {
					_Delegate = new _MCBrowserViewControllerDelegate();
				}
				
				// Setting the handler to null still installs the delegate, which then approves
				// every nearby peer.
				if (this.Delegate != _Delegate) {
					this.Delegate = _Delegate;
				}
				_Delegate._ShouldPresentNearbyHandler = value;
			}
		}
		
		internal class _MCBrowserViewControllerDelegate : MCBrowserViewControllerDelegate {
			internal Func<MCBrowserViewController, MCPeerID, Dictionary<object, object>, bool> _ShouldPresentNearbyHandler;
			internal EventHandler<EventArgs> _DidFinishHandlers;
			internal EventHandler<EventArgs> _WasCancelledHandlers;

			public _MCBrowserViewControllerDelegate() {}
			
			public override bool ShouldPresentNearby(MCBrowserViewController browserViewController, MCPeerID peerID, Dictionary<object, object> info)
			{
				// If no filter is set, every peer is presented (true); otherwise the filter's
				// answer decides, e.g. a filter returning false for a peer hides that peer.
				return this._ShouldPresentNearbyHandler == null || this._ShouldPresentNearbyHandler(browserViewController, peerID, info);
			}

			public override void DidFinish(MCBrowserViewController browserViewController)
			{
				if (_DidFinishHandlers != null) {
					// With no subscribers the callback is ignored; otherwise handlers get the
					// controller as sender and EventArgs.Empty.
					_DidFinishHandlers(browserViewController, EventArgs.Empty);
				}
			}

			public override void WasCancelled(MCBrowserViewController browserViewController)
			{
				if (_WasCancelledHandlers != null) {
					_WasCancelledHandlers(browserViewController, EventArgs.Empty);
				}
			}
		}
		
		public new static bool InstancesRespondToSelector(string selectorName) {
			return TELREVIK.iOS.Native.Foundation.NSObject.UP_NSObject_instancesRespondToSelector("MCBrowserViewController", selectorName);
		}
		public static bool ClassExists {
			get {
				// Existence is tested by asking whether instances respond to init.
				return InstancesRespondToSelector("init");
			}
		}
		public virtual MCNearbyServiceBrowser browser {
			get {
				string arg_uuid = UP_MCBrowserViewController_get_browser(Uuid);
				return
				_ObjectCache._Create(typeof(MCNearbyServiceBrowser), arg_uuid) as MCNearbyServiceBrowser;
			}
		}
		public virtual MCBrowserViewControllerDelegate Delegate {
			get {
				string arg_uuid = UP_MCBrowserViewController_get_delegate(Uuid);
				// The object cache maps the native uuid to a managed object; the as-cast gives
				// null if it is not an MCBrowserViewControllerDelegate.
				return
				_ObjectCache._Create(typeof(MCBrowserViewControllerDelegate), arg_uuid) as MCBrowserViewControllerDelegate;
			}
			set {
				// Null is sent as an empty uuid, which clears the native delegate.
				UP_MCBrowserViewController_set_delegate(Uuid, value == null ? "" : value.Uuid);
			}
		}
		public virtual uint maximumNumberOfPeers {
			get {
				return UP_MCBrowserViewController_get_maximumNumberOfPeers(Uuid);
			}
			set {
				// The value crosses unchanged as a uint; this setter checks no range against
				// minimumNumberOfPeers.
				UP_MCBrowserViewController_set_maximumNumberOfPeers(Uuid, value);
			}
		}
		public virtual uint minimumNumberOfPeers {
			get {
				return UP_MCBrowserViewController_get_minimumNumberOfPeers(Uuid);
			}
			set {
				UP_MCBrowserViewController_set_minimumNumberOfPeers(Uuid, value);
			}
		}
		public virtual MCSession session {
			get {
				string arg_uuid = UP_MCBrowserViewController_get_session(Uuid);
				// Resolved through the object cache; yields null when the cached object is not an
				// MCSession.
				return
				_ObjectCache._Create(typeof(MCSession), arg_uuid) as MCSession;
			}
		}
		/// <summary>
		/// Found-peer overload: null browser or peer are sent as empty strings, and the discovery
		/// info is serialised before crossing.
		/// </summary>
		public virtual void Browser(MCNearbyServiceBrowser browser, MCPeerID peerID, Dictionary<object, object> info) {
			UP_MCBrowserViewController_browser_foundPeer_withDiscoveryInfo_(Uuid, browser == null ? "" : browser.Uuid, peerID == null ? "" : peerID.Uuid, _Serializer._Serialize(info));
		}
		/// <summary>
		/// Lost-peer overload, told apart from the found-peer one only by its missing info
		/// argument.
		/// </summary>
		public virtual void Browser(MCNearbyServiceBrowser browser, MCPeerID peerID) {
			UP_MCBrowserViewController_browser_lostPeer_(Uuid, browser == null ? "" : browser.Uuid, peerID == null ? "" : peerID.Uuid);
		}
	}
}
