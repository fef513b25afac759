/*
 * Lets managed code create the property COM object with new. The runtime uses the CLSID in the
 * Guid attribute, and the COM object carries out each extern member. Every method returns a short
 * status code, and the DispIds 11 to 17 match IPropertyService. The two events come from the
 * IPropertyServiceEvents source interface and use the delegate types that
 * IPropertyServiceEvents_SinkHelper forwards to.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TorleLor
{
	/// <summary>
	/// ComSourceInterfaces names IPropertyServiceEvents, in a null-terminated list, as the
	/// interface the COM object calls back on.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("06B48F26-D361-492B-BA9A-DC32FE1FF500"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("TorleLor.IPropertyServiceEvents\u0000\u0000")]
	public class PropertyServiceClass : IPropertyService, PropertyService, IPropertyServiceEvents_Event
	{
		/// <summary>
		/// FirstUse is passed straight through as a short.
		/// </summary>
		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual short GetPropertyPage([In] short FirstUse);

		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual short GetNextProperty();

		/// <summary>
		/// Both string arguments are marshaled as BSTRs for the duration of the call.
		/// </summary>
		[DispId(13)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual short SaveValueToFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string InHex);

		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual short ImportPropertyPageFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);

		[DispId(15)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual short ExportPropertyPageFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);

		[DispId(16)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual short StartPolling();

		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual short StopPolling();

		/// <summary>
		/// Adding a handler subscribes to the COM object's OperationCompleted calls.
		/// </summary>
		public extern virtual event IPropertyServiceEvents_OperationCompletedEventHandler OperationCompleted;

		/// <summary>
		/// Adding a handler subscribes to the COM object's PropertyPageReceived calls and passes on
		/// its RetCode.
		/// </summary>
		public extern virtual event IPropertyServiceEvents_PropertyPageReceivedEventHandler PropertyPageReceived;
	}
}
