/*
 * Declares the dispatch-only interface the authentication object calls to report completion. Calls
 * arrive through IDispatch and are matched by DispId 1 or 2, so those numbers must stay in step
 * with the COM side.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TorleLor
{

	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("4E2C53A4-D82E-4478-917E-53FC6C37C5D0"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface IAuthServiceEvents
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void LoginCompleted([In] short RetCode);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void LogoutCompleted([In] short RetCode);
	}
}
