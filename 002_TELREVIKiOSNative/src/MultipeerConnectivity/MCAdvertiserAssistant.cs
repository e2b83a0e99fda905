/*
 * Wraps a native multipeer advertiser assistant that lives on the iOS side and is reached only
 * through a uuid string handed to the imported functions. Constructors ask native code to allocate
 * the object and keep the uuid it returns. Property getters, Start and Stop each pass that uuid to
 * the matching native call. Both events share one lazily created managed delegate. It is installed
 * as the native delegate when a handler is first added, and it relays native callbacks to the
 * subscribed handlers.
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
	public class MCAdvertiserAssistant : TELREVIK.iOS.Native.Foundation.NSObject {
		[DllImport ("__Internal")] protected static extern string UP_MCAdvertiserAssistant_get_delegate(string objUuid);
		[DllImport ("__Internal")] protected static extern void UP_MCAdvertiserAssistant_set_delegate(string objUuid, string value);
		[DllImport ("__Internal")] protected static extern string UP_MCAdvertiserAssistant_get_discoveryInfo(string objUuid);
		[DllImport ("__Internal")] protected static extern string UP_MCAdvertiserAssistant_get_serviceType(string objUuid);
		[DllImport ("__Internal")] protected static extern string UP_MCAdvertiserAssistant_get_session(string objUuid);
		[DllImport ("__Internal")] protected static extern string UP_MCAdvertiserAssistant_alloc_initWithServiceType_discoveryInfo_session_(string className, string serviceType, string info, string session);
		[DllImport ("__Internal")] protected static extern void UP_MCAdvertiserAssistant_start(string objUuid);
		[DllImport ("__Internal")] protected static extern void UP_MCAdvertiserAssistant_stop(string objUuid);
		
		/// <summary>
		/// One managed delegate serves both events and stays null until a handler is first added.
		/// </summary>
		private MCAdvertiserAssistant._MCAdvertiserAssistantDelegate _Delegate;
		
		public MCAdvertiserAssistant(_IosBaseClass._NewHelper helper) : base(helper) {
		}
		/// <summary>
		/// Wraps a native object whose uuid is already known, without allocating a new one.
		/// </summary>
		public MCAdvertiserAssistant(_IosBaseClass._NewHelper helper, string uuid) : base (helper) {
			_Init("MCAdvertiserAssistant", uuid);
		}
		public MCAdvertiserAssistant() : base(_IosBaseClass._newHelper) {
			string uuid = _IosBaseClass.UP_NSObject_alloc_init("MCAdvertiserAssistant");
			// A null or empty uuid means native allocation failed, so the instance is left with a
			// null uuid instead of being initialised.
			if (uuid != null && uuid.Length > 0) {
				_Init("MCAdvertiserAssistant", uuid);
			} else {
				this._uuid = null;
			}
		}
		public MCAdvertiserAssistant(string serviceType, Dictionary<object, object> info, MCSession session) : base(_IosBaseClass._newHelper) {
			// A null session crosses as an empty string, and the discovery dictionary is
			// serialised to a string before the native call.
			string uuid = UP_MCAdvertiserAssistant_alloc_initWithServiceType_discoveryInfo_session_("MCAdvertiserAssistant", serviceType, _Serializer._Serialize (info), session == null ? "" : session.Uuid);
			if (uuid != null && uuid.Length > 0) {
				_Init("MCAdvertiserAssistant", uuid);
			} else {
				this._uuid = null;
			}
		}
		
		static MCAdvertiserAssistant() {
			// Reading the flag forces _MultipeerInit's static initialisation before this class is
			// first used; nothing else is needed here.
			if (_MultipeerInit._initialized) { }
		}
		
		internal class _MCAdvertiserAssistantDelegate : MCAdvertiserAssistantDelegate {
			internal EventHandler<EventArgs> _DidDismissInvitationHandlers;
			internal EventHandler<EventArgs> _AssitantWillPresentInvitationHandlers;

			public _MCAdvertiserAssistantDelegate() {}
			
			public override void DidDismissInvitation(MCAdvertiserAssistant advertiserAssistant)
			{
				// With no subscribers the native callback is simply dropped; otherwise every
				// handler receives the assistant as sender and EventArgs.Empty.
				if (_DidDismissInvitationHandlers != null) {
					_DidDismissInvitationHandlers(advertiserAssistant, EventArgs.Empty);
				}
			}

			public override void AssitantWillPresentInvitation(MCAdvertiserAssistant advertiserAssistant)
			{
				if (_AssitantWillPresentInvitationHandlers != null) {
					_AssitantWillPresentInvitationHandlers(advertiserAssistant, EventArgs.Empty);
				}
			}
		}
		
		public event EventHandler<EventArgs> DidDismissInvitation {
			add {
				if (_Delegate == null) {
					_Delegate = new _MCAdvertiserAssistantDelegate();
				}
				
				// The getter rebuilds the delegate from its native uuid, so the setter runs only
				// when the native side reports a different delegate, as on first subscription.
				if (this.Delegate != _Delegate) {
					this.Delegate = _Delegate;
				}
				_Delegate._DidDismissInvitationHandlers += value;
			}
			remove {
				// Removing a handler never uninstalls the delegate; it stays set on the native
				// object even when no handlers remain.
				if (_Delegate != null) {
					_Delegate._DidDismissInvitationHandlers -= value;
				}
			}
		}
		
		public event EventHandler<EventArgs> AssitantWillPresentInvitation {
			add {
				if (_Delegate == null) {
					_Delegate = new _MCAdvertiserAssistantDelegate();
				}
				
				if (this.Delegate != _Delegate) {
					this.Delegate = _Delegate;
				}
				_Delegate._AssitantWillPresentInvitationHandlers += value;
			}
			remove {
				if (_Delegate != null) {
					_Delegate._AssitantWillPresentInvitationHandlers -= value;
				}
			}
		}
		
		public new static bool InstancesRespondToSelector(string selectorName) {
			return TELREVIK.iOS.Native.Foundation.NSObject.UP_NSObject_instancesRespondToSelector("MCAdvertiserAssistant", selectorName);
		}
		public static bool ClassExists {
			get {
				// Probes the class through its init selector instead of looking it up by name.
				return InstancesRespondToSelector("init");
			}
		}
		public virtual MCAdvertiserAssistantDelegate Delegate {
			get {
				string arg_uuid = UP_MCAdvertiserAssistant_get_delegate(Uuid);
				// The native uuid is mapped back to a managed object through the object cache; the
				// as-cast yields null if that object is not an MCAdvertiserAssistantDelegate.
				return
				_ObjectCache._Create(typeof(MCAdvertiserAssistantDelegate), arg_uuid) as MCAdvertiserAssistantDelegate;
			}
			set {
				// Assigning null clears the native delegate by sending an empty uuid.
				UP_MCAdvertiserAssistant_set_delegate(Uuid, value == null ? "" : value.Uuid);
			}
		}
		public virtual Dictionary<object, object> discoveryInfo {
			get {
				// The native string is deserialised, and the as-cast yields null when the result
				// is not a Dictionary<object, object>.
				return _Serializer._Deserialize(UP_MCAdvertiserAssistant_get_discoveryInfo(Uuid)) as Dictionary<object, object>;
			}
		}
		public virtual string serviceType {
			get {
				return UP_MCAdvertiserAssistant_get_serviceType(Uuid);
			}
		}
		public virtual MCSession session {
			get {
				string arg_uuid = UP_MCAdvertiserAssistant_get_session(Uuid);
				return
				_ObjectCache._Create(typeof(MCSession), arg_uuid) as MCSession;
			}
		}
		public virtual void Start() {
			UP_MCAdvertiserAssistant_start(Uuid);
		}
		public virtual void Stop() {
			UP_MCAdvertiserAssistant_stop(Uuid);
		}
	}
}
