/*
 * Delegate type for LoginCompleted handlers; it receives the short RetCode that the COM object
 * reports.
 */
using System.Runtime.InteropServices;

namespace TorleLor
{
	[ComVisible(false)]
	public delegate void IAuthServiceEvents_LoginCompletedEventHandler([In] short RetCode);

}
