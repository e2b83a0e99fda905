using System.Runtime.InteropServices;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>Base of the protocol wrappers: each one owns a native UP_&lt;Protocol&gt; proxy that calls back into it.</summary>
	public class _IosBaseDelegate : _IosBaseClass
	{
		#region calls
		[DllImport ("__Internal")] protected static extern void UP_ProtocolBase_add_optionals (string objUuid, string serializedSelectors);
		#endregion

		protected _IosBaseDelegate (_NewHelper helper, string className) : base (helper)
		{
			_Init (className, UP_NSObject_alloc_init (className));
			_InitImplementedMethods ();
		}

		/// <summary>Registers the handlers of the methods the subclass implements.</summary>
		protected virtual void _InitImplementedMethods () {}
	}
}
