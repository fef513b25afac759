/*
 * Lets managed code create the authentication COM object with new and call it directly. The
 * runtime creates the object from the CLSID in the Guid attribute, and the COM object carries out
 * every extern member. The DispIds match those on IAuthService. The two events come from the
 * IAuthServiceEvents source interface and use the same delegate types that
 * IAuthServiceEvents_SinkHelper forwards to.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TorleLor
{
	/// <summary>
	/// ComSourceInterfaces names IAuthServiceEvents as the event source in a null-terminated list.
	/// ClassInterface None means no extra class interface is generated.
	/// </summary>
	[ComImport, Guid("3FB07C75-D708-4E7C-B90E-B7245F2CFE0A"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("TorleLor.IAuthServiceEvents\u0000\u0000")]
	public class AuthServiceClass : IAuthService, AuthService, IAuthServiceEvents_Event
	{
		/// <summary>
		/// The meaning of the returned short depends on AsyncMode being set before this call.
		/// </summary>
		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual short Login([In, MarshalAs(UnmanagedType.BStr)] string Username, [In, MarshalAs(UnmanagedType.BStr)] string Password, [In, MarshalAs(UnmanagedType.BStr)] string ProductID);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual short Logout([In, MarshalAs(UnmanagedType.BStr)] string SerialNo);

		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public extern virtual string GetSerialNo();

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public extern virtual string RetrieveEmailAccounts();

		[DispId(10)]
		public extern virtual short AsyncMode
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		/// <summary>
		/// Adding a handler subscribes to the COM object's IAuthServiceEvents calls; each handler
		/// gets the RetCode it reports.
		/// </summary>
		public extern virtual event IAuthServiceEvents_LoginCompletedEventHandler LoginCompleted;

		public extern virtual event IAuthServiceEvents_LogoutCompletedEventHandler LogoutCompleted;
	}
}
