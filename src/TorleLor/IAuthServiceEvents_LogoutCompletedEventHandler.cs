/*
 * Delegate type for LogoutCompleted handlers; it receives the short RetCode that the COM object
 * reports.
 */
using System.Runtime.InteropServices;

namespace TorleLor
{
	[ComVisible(false)]
	public delegate void IAuthServiceEvents_LogoutCompletedEventHandler([In] short RetCode);

}
