/*
 * Receives IAuthServiceEvents calls from the COM object and forwards each RetCode to the matching
 * delegate held in a public field. Only code in this assembly can create it.
 */
using System.Runtime.InteropServices;

namespace TorleLor
{
	/// <summary>
	/// With ClassInterface None, COM sees only IAuthServiceEvents on this object.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class IAuthServiceEvents_SinkHelper : TorleLor.IAuthServiceEvents
	{
		public TorleLor.IAuthServiceEvents_LogoutCompletedEventHandler m_LogoutCompletedDelegate;
		public TorleLor.IAuthServiceEvents_LoginCompletedEventHandler m_LoginCompletedDelegate;
		/// <summary>
		/// This class sets it to 0 and never reads it.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// If the delegate is null, the event is dropped and nothing is reported back to COM.
		/// </summary>
		public void LogoutCompleted(short RetCode)
		{
			if (m_LogoutCompletedDelegate != null)
			{
				m_LogoutCompletedDelegate(RetCode);
				return;
			}
		}

		public void LoginCompleted(short RetCode)
		{
			if (m_LoginCompletedDelegate != null)
			{
				m_LoginCompletedDelegate(RetCode);
				return;
			}
		}

		/// <summary>
		/// Both delegates start as null, so events are ignored until a delegate is assigned.
		/// </summary>
		internal IAuthServiceEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_LogoutCompletedDelegate = null;
			m_LoginCompletedDelegate = null;
		}

	}
}
