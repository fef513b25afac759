/*
 * Declares the dual COM interface that managed code uses to call the authentication object, either
 * through the vtable or through IDispatch by DispId. For a ComImport interface the member order
 * here must match the COM vtable, so members must not be reordered or inserted.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TorleLor
{
	[ComImport, Guid("3967251C-4728-4B64-BE86-97167E32C1D3"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IAuthService
	{
		/// <summary>
		/// All three strings are marshaled as BSTRs that the marshaler allocates for the call and
		/// frees afterward.
		/// </summary>
		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		short Login([In, MarshalAs(UnmanagedType.BStr)] string Username, [In, MarshalAs(UnmanagedType.BStr)] string Password, [In, MarshalAs(UnmanagedType.BStr)] string ProductID);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		short Logout([In, MarshalAs(UnmanagedType.BStr)] string SerialNo);

		/// <summary>
		/// The marshaler converts the returned BSTR into a managed string and frees the BSTR.
		/// </summary>
		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSerialNo();

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string RetrieveEmailAccounts();

		/// <summary>
		/// 0 makes Login return the result itself; 1 returns at once and raises LoginCompleted.
		/// </summary>
		[DispId(10)]
		short AsyncMode
		{
			// The value is a short, not a bool, so it must be set to the numeric values the COM
			// side accepts.
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}
	}
}
