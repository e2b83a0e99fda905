/*
 * Lets a managed subclass receive the two advertiser-assistant invitation events from a native
 * delegate object. During _InitImplementedMethods, the instance wraps its two abstract methods in
 * Actions and assigns them to private setter-only properties. Each setter registers its Action in
 * the callback cache and hands the key to native code. When native code fires an event, a static
 * callback turns the "advertiserAssistant" handle from the argument dictionary into a wrapper
 * through the object cache. It then calls the subclass method with that wrapper.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.MultipeerConnectivity
{
	/// <summary>
	/// Subclasses must implement both abstract methods, because both are registered for every
	/// instance.
	/// </summary>
	public abstract class MCAdvertiserAssistantDelegate : _IosBaseDelegate {
		/// <summary>
		/// Keep the delegates built from the abstract methods on the instance next to their
		/// registration.
		/// </summary>
		private Action<MCAdvertiserAssistant> _advertiserAssistantDidDismissInvitation__handler_ref;
		private Action<MCAdvertiserAssistant> _advertiserAssitantWillPresentInvitation__handler_ref;
		
		[DllImport ("__Internal")] protected static extern void UP_MCAdvertiserAssistantDelegate_set__advertiserAssistantDidDismissInvitation__handler(string objUuid, string value);
		[DllImport ("__Internal")] protected static extern void UP_MCAdvertiserAssistantDelegate_set__advertiserAssitantWillPresentInvitation__handler(string objUuid, string value);
		
		/// <summary>
		/// Creates the native delegate object under the class name
		/// UP_MCAdvertiserAssistantDelegate.
		/// </summary>
		public MCAdvertiserAssistantDelegate() : base(_IosBaseClass._newHelper, "UP_MCAdvertiserAssistantDelegate") {
		}
		/// <summary>
		/// Lets a subclass supply its own native class name while sharing the registration logic.
		/// </summary>
		protected MCAdvertiserAssistantDelegate(_IosBaseClass._NewHelper helper, string className) : base (helper, className) {
		}
		
		static MCAdvertiserAssistantDelegate() {
			if (_MultipeerInit._initialized) { }
		}
		protected override void _InitImplementedMethods() {
			// Base registrations run first, then the two handlers of this class.
			base._InitImplementedMethods();
			_advertiserAssistantDidDismissInvitation__handler_ref = new Action<MCAdvertiserAssistant>(DidDismissInvitation);
			_advertiserAssistantDidDismissInvitation__handler = _advertiserAssistantDidDismissInvitation__handler_ref;
			_advertiserAssitantWillPresentInvitation__handler_ref = new Action<MCAdvertiserAssistant>(AssitantWillPresentInvitation);
			_advertiserAssitantWillPresentInvitation__handler = _advertiserAssitantWillPresentInvitation__handler_ref;
		}
		
		private Action<MCAdvertiserAssistant> _advertiserAssistantDidDismissInvitation__handler {
			set { 
				// Null is sent as an empty string instead of a cache key; otherwise the key that
				// _CallbackCache._Add returns for this Action and instance is sent.
				UP_MCAdvertiserAssistantDelegate_set__advertiserAssistantDidDismissInvitation__handler(Uuid, value == null ? "" : _CallbackCache._Add (new _CallbackCache.HelperDelegate(_set__advertiserAssistantDidDismissInvitation__handler_value_callback), value, this));
			}
		}
		private static object _set__advertiserAssistantDidDismissInvitation__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			Action<MCAdvertiserAssistant> _callback = _callbackGeneric as Action<MCAdvertiserAssistant>;
			// The dictionary indexer throws KeyNotFoundException if "advertiserAssistant" is
			// absent; a non-string value becomes null before the cache lookup.
			MCAdvertiserAssistant advertiserAssistant = _ObjectCache._Create(typeof(MCAdvertiserAssistant), args["advertiserAssistant"] as string) as MCAdvertiserAssistant;
			_callback(advertiserAssistant);
			return null;
		}
		
		private Action<MCAdvertiserAssistant> _advertiserAssitantWillPresentInvitation__handler {
			set { 
				UP_MCAdvertiserAssistantDelegate_set__advertiserAssitantWillPresentInvitation__handler(Uuid, value == null ? "" : _CallbackCache._Add (new _CallbackCache.HelperDelegate(_set__advertiserAssitantWillPresentInvitation__handler_value_callback), value, this));
			}
		}
		/// <summary>
		/// Mirrors the dismiss callback, resolving the same argument key before invoking the
		/// will-present Action.
		/// </summary>
		private static object _set__advertiserAssitantWillPresentInvitation__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			Action<MCAdvertiserAssistant> _callback = _callbackGeneric as Action<MCAdvertiserAssistant>;
			MCAdvertiserAssistant advertiserAssistant = _ObjectCache._Create(typeof(MCAdvertiserAssistant), args["advertiserAssistant"] as string) as MCAdvertiserAssistant;
			_callback(advertiserAssistant);
			return null;
		}

		/// <summary>
		/// Invoked through the dismiss registration with the resolved assistant wrapper, which may
		/// be null if the handle did not resolve.
		/// </summary>
		public abstract void DidDismissInvitation(TELREVIK.iOS.Native.MultipeerConnectivity.MCAdvertiserAssistant advertiserAssistant);
		public abstract void AssitantWillPresentInvitation(TELREVIK.iOS.Native.MultipeerConnectivity.MCAdvertiserAssistant advertiserAssistant);
	}
}
