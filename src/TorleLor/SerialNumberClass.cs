/*
 * Lets managed code create the serial-number COM object with new and call VerifySerialNumber on
 * it. The class names no source interface, so it exposes no events.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TorleLor
{
	[ComImport, Guid("B2F3712A-695D-42B8-8885-DF445090BF46"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
	public class SerialNumberClass : ISerialNumber, SerialNumber
	{
		/// <summary>
		/// The string is sent as a BSTR, and the COM object's short result is returned unchanged.
		/// </summary>
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual short VerifySerialNumber([In, MarshalAs(UnmanagedType.BStr)] string SerialNumber);
	}
}
