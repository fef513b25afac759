using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CyriTia
{
	[ComVisible(false)]
	public delegate void ISMSServiceEvents_MessageReceivedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string Message);

	/// <summary>
	/// Carries the component's return code when an asynchronous operation ends.
	/// </summary>
	[ComVisible(false)]
	public delegate void ISMSServiceEvents_OperationCompleteEventHandler([In] short RetCode);

	/// <summary>
	/// Dispatch-only source interface of the SMS component; handlers are found by DispId.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("EAD22ABC-A846-4B26-980E-67B28661691A"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface ISMSServiceEvents
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void MessageReceived([In, MarshalAs(UnmanagedType.BStr)] string Message);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void OperationComplete([In] short RetCode);
	}

	/// <summary>
	/// Subscription methods of ISMSServiceEvents, in the add_/remove_ form its event provider
	/// implements.
	/// </summary>
	[ComVisible(false), ComEventInterface(typeof(ISMSServiceEvents), typeof(ISMSServiceEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface ISMSServiceEvents_Event
	{
		void add_MessageReceived(ISMSServiceEvents_MessageReceivedEventHandler handler);

		void remove_MessageReceived(ISMSServiceEvents_MessageReceivedEventHandler handler);

		void add_OperationComplete(ISMSServiceEvents_OperationCompleteEventHandler handler);

		void remove_OperationComplete(ISMSServiceEvents_OperationCompleteEventHandler handler);
	}

	/// <summary>
	/// Connection-point sink: relays each event to the delegate of its subscription, if one is set.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class ISMSServiceEvents_SinkHelper : ISMSServiceEvents
	{
		public ISMSServiceEvents_MessageReceivedEventHandler m_MessageReceivedDelegate;
		public ISMSServiceEvents_OperationCompleteEventHandler m_OperationCompleteDelegate;
		public int m_dwCookie;

		public void MessageReceived(string Message)
		{
			if (m_MessageReceivedDelegate != null)
				m_MessageReceivedDelegate(Message);
		}

		public void OperationComplete(short RetCode)
		{
			if (m_OperationCompleteDelegate != null)
				m_OperationCompleteDelegate(RetCode);
		}

		internal ISMSServiceEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_MessageReceivedDelegate = null;
			m_OperationCompleteDelegate = null;
		}
	}

	internal sealed partial class ISMSServiceEvents_EventProvider
	{
		/// <summary>
		/// Unadvises every sink still connected and releases the connection point; Dispose calls it.
		/// </summary>
		public void Finalize()
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
					return;
				foreach (ISMSServiceEvents_SinkHelper helper in m_aEventSinkHelpers)
					m_ConnectionPoint.Unadvise(helper.m_dwCookie);
				Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
		}
	}
}
