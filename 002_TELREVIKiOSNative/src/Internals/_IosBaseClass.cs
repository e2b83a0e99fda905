using System.Runtime.InteropServices;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>Root of every wrapper: the native object it stands for, by uuid.</summary>
	public class _IosBaseClass
	{
		#region calls
		[DllImport ("__Internal")] protected internal static extern string UP_NSObject_alloc_init (string className);
		#endregion

		#region helpers
		/// <summary>Marks the constructors that wrap a native object instead of allocating one.</summary>
		public class _NewHelper {}
		protected internal static readonly _NewHelper _newHelper = new _NewHelper ();
		#endregion

		protected string _uuid;
		public string Uuid { get { return _uuid; } }

		protected _IosBaseClass (_NewHelper helper) {}

		protected void _Init (string className, string uuid)
		{
			_uuid = uuid;
			_ObjectCache._Add (uuid, this);
		}
	}
}
