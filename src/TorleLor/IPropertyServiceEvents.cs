/*
 * Declares the dispatch-only interface the property object calls to report results. Calls arrive
 * through IDispatch by DispId, so the DispId values 1 and 2, not the member order, must match the
 * COM side.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TorleLor
{
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("0E2A05F2-2EE7-49A4-A012-AFBC0935B93C"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface IPropertyServiceEvents
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void OperationCompleted([In] short RetCode);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void PropertyPageReceived([In] short RetCode);
	}
}
