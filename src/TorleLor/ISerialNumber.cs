/*
 * Declares a dual COM interface with one method, which passes a serial number string to the COM
 * object and returns its short result.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TorleLor
{
	[ComImport, Guid("9F36E52E-7392-47D9-9976-C9213025E5D0"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface ISerialNumber
	{
		/// <summary>
		/// DispId 4 must match the COM side for late-bound calls.
		/// </summary>
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		short VerifySerialNumber([In, MarshalAs(UnmanagedType.BStr)] string SerialNumber);
	}
}
