/*
 * Receives IPropertyServiceEvents calls from the COM object and hands each RetCode to the delegate
 * stored for that event. Its constructor is internal, so only this assembly can create it. Any
 * event whose field is still null is ignored.
 */
using System.Runtime.InteropServices;

namespace TorleLor
{
	/// <summary>
	/// ClassInterface None exposes only IPropertyServiceEvents to COM.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class IPropertyServiceEvents_SinkHelper : TorleLor.IPropertyServiceEvents
	{
		public TorleLor.IPropertyServiceEvents_PropertyPageReceivedEventHandler m_PropertyPageReceivedDelegate;
		public TorleLor.IPropertyServiceEvents_OperationCompletedEventHandler m_OperationCompletedDelegate;
		/// <summary>
		/// This class sets it to 0 and never reads it.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// A null delegate makes this a no-op, so the COM caller sees no error.
		/// </summary>
		public void PropertyPageReceived(short RetCode)
		{
			if (m_PropertyPageReceivedDelegate != null)
			{
				m_PropertyPageReceivedDelegate(RetCode);
				return;
			}
		}

		/// <summary>
		/// This works like PropertyPageReceived, but for the OperationCompleted delegate.
		/// </summary>
		public void OperationCompleted(short RetCode)
		{
			if (m_OperationCompletedDelegate != null)
			{
				m_OperationCompletedDelegate(RetCode);
				return;
			}
		}

		/// <summary>
		/// Starts with no delegates attached.
		/// </summary>
		internal IPropertyServiceEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_PropertyPageReceivedDelegate = null;
			m_OperationCompletedDelegate = null;
		}
	}
}
