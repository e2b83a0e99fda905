/*
 * Wraps a native NSProgress object behind a string handle so managed code can read and change its
 * unit counts, descriptions and pause or cancel state. Each property and method calls straight
 * into an exported native function with the instance's Uuid. No value is kept on the managed side,
 * so every read reflects the native object at that moment. Handler setters register the managed
 * Action in the callback cache and pass the resulting key to native code, which later reaches the
 * matching static callback that runs the Action.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

#region iOS_Helpers
using TELREVIK.iOS.Native.Internals;

using Random = System.Random;
#endregion

namespace TELREVIK.iOS.Native.Foundation
{
	public class NSProgress : NSObject {
		/// <summary>
		/// Native entry points are resolved from the app's own binary; every one except
		/// currentProgress takes the object's handle as its first argument.
		/// </summary>
		[DllImport ("__Internal")] protected static extern string UP_NSProgress_currentProgress();
		[DllImport ("__Internal")] protected static extern long UP_NSProgress_get_totalUnitCount(string objUuid);
		[DllImport ("__Internal")] protected static extern void UP_NSProgress_set_totalUnitCount(string objUuid, long value);
		[DllImport ("__Internal")] protected static extern long UP_NSProgress_get_completedUnitCount(string objUuid);
		[DllImport ("__Internal")] protected static extern void UP_NSProgress_set_completedUnitCount(string objUuid, long value);
		[DllImport ("__Internal")] protected static extern string UP_NSProgress_get_localizedDescription(string objUuid);
		[DllImport ("__Internal")] protected static extern void UP_NSProgress_set_localizedDescription(string objUuid, string value);
		[DllImport ("__Internal")] protected static extern string UP_NSProgress_get_localizedAdditionalDescription(string objUuid);
		[DllImport ("__Internal")] protected static extern void UP_NSProgress_set_localizedAdditionalDescription(string objUuid, string value);
		[DllImport ("__Internal")] protected static extern bool UP_NSProgress_get_pausable(string objUuid);
		[DllImport ("__Internal")] protected static extern void UP_NSProgress_set_pausable(string objUuid, bool value);
		[DllImport ("__Internal")] protected static extern bool UP_NSProgress_get_cancellable(string objUuid);
		[DllImport ("__Internal")] protected static extern void UP_NSProgress_set_cancellable(string objUuid, bool value);
		[DllImport ("__Internal")] protected static extern bool UP_NSProgress_get_cancelled(string objUuid);
		[DllImport ("__Internal")] protected static extern bool UP_NSProgress_get_paused(string objUuid);
		[DllImport ("__Internal")] protected static extern void UP_NSProgress_set_cancellationHandler(string objUuid, string value);
		[DllImport ("__Internal")] protected static extern void UP_NSProgress_set_pausingHandler(string objUuid, string value);
		[DllImport ("__Internal")] protected static extern void UP_NSProgress_cancel(string objUuid);
		[DllImport ("__Internal")] protected static extern void UP_NSProgress_pause(string objUuid);
		
		/// <summary>
		/// Leaves the wrapper unbound: no native object is created or attached here.
		/// </summary>
		public NSProgress(_IosBaseClass._NewHelper helper) : base(helper) {
		}
		/// <summary>
		/// Binds the wrapper to an already existing native object identified by uuid.
		/// </summary>
		public NSProgress(_IosBaseClass._NewHelper helper, string uuid) : base (helper) {
			_Init("NSProgress", uuid);
		}
		public NSProgress() : base(_IosBaseClass._newHelper) {
			// Allocates and initialises a new native NSProgress; a null or empty handle means no
			// object was made, and the wrapper is left with a null _uuid.
			string uuid = _IosBaseClass.UP_NSObject_alloc_init("NSProgress");
			if (uuid != null && uuid.Length > 0) {
				_Init("NSProgress", uuid);
			} else {
				this._uuid = null;
			}
		}
		
		static NSProgress() {
			// Reading this static field makes _MultipeerInit's type initializer run before this
			// class is first used; only that side effect of the read matters, hence the empty
			// body.
			if (_MultipeerInit._initialized) { }
		}
		
		/// <summary>
		/// Asks the native runtime whether NSProgress instances answer the named selector, hiding
		/// the NSObject version so the check is made against this class name.
		/// </summary>
		public new static bool InstancesRespondToSelector(string selectorName) {
			return NSObject.UP_NSObject_instancesRespondToSelector("NSProgress", selectorName);
		}
		public static bool ClassExists {
			get {
				// A native class that exists answers the init selector, so this is false when
				// NSProgress is not available at run time.
				return InstancesRespondToSelector("init");
			}
		}
		
		public static NSProgress CurrentProgress() {
			// The native side returns a handle that _ObjectCache._Create turns into a wrapper; the
			// as-cast yields null if the cache returns anything other than an NSProgress.
			string arg_uuid = UP_NSProgress_currentProgress();
			return
			_ObjectCache._Create(typeof(NSProgress), arg_uuid) as NSProgress;
		}
		/// <summary>
		/// Both accessors cross into native code on each access; setting a value and then reading
		/// it returns what the native object holds, not a managed copy.
		/// </summary>
		public virtual long totalUnitCount {
			get {
				return UP_NSProgress_get_totalUnitCount(Uuid);
			}
			set {
				UP_NSProgress_set_totalUnitCount(Uuid, value);
			}
		}
		public virtual long completedUnitCount {
			get {
				return UP_NSProgress_get_completedUnitCount(Uuid);
			}
			set {
				UP_NSProgress_set_completedUnitCount(Uuid, value);
			}
		}
		public virtual string localizedDescription {
			get {
				return UP_NSProgress_get_localizedDescription(Uuid);
			}
			set {
				UP_NSProgress_set_localizedDescription(Uuid, value);
			}
		}
		public virtual string localizedAdditionalDescription {
			get {
				return UP_NSProgress_get_localizedAdditionalDescription(Uuid);
			}
			set {
				UP_NSProgress_set_localizedAdditionalDescription(Uuid, value);
			}
		}
		public virtual bool pausable {
			get {
				return UP_NSProgress_get_pausable(Uuid);
			}
			set {
				UP_NSProgress_set_pausable(Uuid, value);
			}
		}
		public virtual bool cancellable {
			get {
				return UP_NSProgress_get_cancellable(Uuid);
			}
			set {
				UP_NSProgress_set_cancellable(Uuid, value);
			}
		}
		/// <summary>
		/// Read-only here; the value changes through Cancel, not by assignment.
		/// </summary>
		public virtual bool cancelled {
			get {
				return UP_NSProgress_get_cancelled(Uuid);
			}
		}
		public virtual bool paused {
			get {
				return UP_NSProgress_get_paused(Uuid);
			}
		}
		public virtual Action cancellationHandler {
			set { 
				// Null is sent as an empty string instead of a cache key; otherwise the Action is
				// stored in the callback cache together with this instance, and native code calls
				// back using the returned key.
				UP_NSProgress_set_cancellationHandler(Uuid, value == null ? "" : _CallbackCache._Add (new _CallbackCache.HelperDelegate(_set_cancellationHandler_value_callback), value, this));
			}
		}
		/// <summary>
		/// Runs when native code fires the cancellation handler: the cache hands back the stored
		/// Action, which is cast and invoked. The args are not read, and null is returned because
		/// the handler has no result.
		/// </summary>
		private static object _set_cancellationHandler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			Action _callback = _callbackGeneric as Action;
			_callback();
			return null;
		}
		public virtual Action pausingHandler {
			set { 
				UP_NSProgress_set_pausingHandler(Uuid, value == null ? "" : _CallbackCache._Add (new _CallbackCache.HelperDelegate(_set_pausingHandler_value_callback), value, this));
			}
		}
		/// <summary>
		/// Same path as the cancellation callback, for the Action stored by pausingHandler.
		/// </summary>
		private static object _set_pausingHandler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			Action _callback = _callbackGeneric as Action;
			_callback();
			return null;
		}
		public virtual void Cancel() {
			UP_NSProgress_cancel(Uuid);
		}
		public virtual void Pause() {
			UP_NSProgress_pause(Uuid);
		}
	}
}
