/*
 * Declares the dual COM interface of the property object. Every method returns a short status code
 * from the COM object. For a ComImport interface the member order must match the COM vtable, and
 * the DispIds 11 to 17 must match the COM side for late binding.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TorleLor
{
	[ComImport, Guid("E732971D-9B7C-48D4-B82D-800E93A170D0"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IPropertyService
	{
		/// <summary>
		/// FirstUse is a short, not a bool, so callers pass the numeric value the COM side expects.
		/// </summary>
		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		short GetPropertyPage([In] short FirstUse);

		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		short GetNextProperty();

		/// <summary>
		/// FileName and InHex are both passed as BSTRs that the marshaler frees once the call
		/// returns.
		/// </summary>
		[DispId(13)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		short SaveValueToFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string InHex);

		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		short ImportPropertyPageFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);

		[DispId(15)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		short ExportPropertyPageFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);

		/// <summary>
		/// StartPolling and StopPolling each return only a status code.
		/// </summary>
		[DispId(16)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		short StartPolling();

		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		short StopPolling();
	}
}
